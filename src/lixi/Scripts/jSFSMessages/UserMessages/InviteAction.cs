/*
 * Builds an invite request naming users, stamped at construction with the selected hall game id
 * and the current room's id, so GameManager.room must be set beforehand.
 */
using UnityEngine;
using Newtonsoft.Json;
using Sfs2X.Entities.Data;


public class InviteAction : ActionBase {

    public InviteAction(string[] _userName)
    {
        this.command = Fields.REQUEST.INVITE_USERS;
        this.gameId = Singleton<GameManager>.Instance.hallScenceSelect.gameId;
        this.roomId = Singleton<GameManager>.Instance.room.Id;
        this.invitedUsers = _userName;
    }
    public string[] invitedUsers { get; set; }
    public int gameId{get;set;}
    public int roomId{get;set;}
}
