/*
 * Holds the list of players carried by an invite.
 */
using UnityEngine;

public class InviteModel
{
    public PlayerModel[] users { get; set; }
}
