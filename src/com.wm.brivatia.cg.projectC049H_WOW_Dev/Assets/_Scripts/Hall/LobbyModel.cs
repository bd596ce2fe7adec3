/*
 * Holds a command byte, the lobby's rooms and a game id.
 */
using UnityEngine;

public class LobbyModel
{
    public byte command { get; set; }
    public LobbyRoom[] rooms { get; set; }
    public int gameId { get; set; }
}
