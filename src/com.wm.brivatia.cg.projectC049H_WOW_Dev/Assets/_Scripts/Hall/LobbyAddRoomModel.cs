/*
 * Holds one lobby room together with a command byte.
 */
using UnityEngine;

public class LobbyAddRoomModel
{
    public LobbyRoom roomInfo { get; set; }
    public byte command { get; set; }
}
