/*
 * Holds a game's allowed bet amounts and its maximum player count.
 */
using UnityEngine;
using Newtonsoft.Json;

public class RoomConfigs
{
    public long[] bettingValues { get; set; }
    public int maxPlayers { get; set; }
    public int gameId { get; set; }
}
