/*
 * Describes one lobby room, its occupancy and play state. ConfigGame holds the bet amount that
 * LobbyItem displays.
 */
using UnityEngine;

public class LobbyRoom
{
    public string name { get; set; }
    public int id { get; set; }
    public bool locked { get; set; }
    public int maxPlayers { get; set; }
    public bool gamePlaying { get; set; }
    public int numPlayers { get; set; }
    public ConfigGame gameConfigs { get; set; }
}

public class ConfigGame
{
    public long betting { get; set; }
}
