/*
 * Routes SmartFoxServer extension responses to the mini-game manager that matches the response's
 * command name, and sends the request that creates a mini-game room for a given id. It is reached
 * as a ManagerSingleton and implements IRoom without a player list of its own, so playersInRoom
 * yields null. Dispose and OnJoinZoom do nothing.
 */
using UnityEngine;
using System;
using Sfs2X.Core;
using Sfs2X.Entities.Data;

public class MainMiniGameManager : ManagerSingleton<MainMiniGameManager>, IDisposable, IRoom
{
    /// <summary>
    /// Id thông báo GameManager gửi cho các mini game
    /// </summary>
    public enum Notify : uint
    {
        // {user, value, null, currency}: cùng id với NotifyConst.UPDATEUI_EEVENT_ID
        UPDATEMONEY = NotifyConst.UPDATEUI_EEVENT_ID,
        VIEWUSERINFO = 487
    }

    public MainMiniGameManager() : base()
    {

    }

    #region Implement Interface IRoom
    public System.Collections.Generic.List<IPlayer> playersInRoom
    {
        get { return null; }
    }

    #endregion

    #region Implement from IDisposable
    public void Dispose()
    {
    }
    #endregion

    /// <summary>
    /// Only extension responses are handled. The command string picks the target: "TaiXiu",
    /// "MiniPoker" and "Wheel" forward the whole event to that game's singleton, and any other
    /// command is ignored.
    /// </summary>
    public void OnEventHandler(BaseEvent evt)
    {
        if (evt.Type == SFSEvent.EXTENSION_RESPONSE)
        {
            // A params value that is not an SFSObject makes this cast throw.
            SFSObject objSFS = (SFSObject)evt.Params["params"];

            LobbyModel data = SFSDataModelFactory.CreateDataModel<LobbyModel>(objSFS);
            switch ((string)evt.Params["cmd"])
            {
                case "TaiXiu":
                    GamePlayBase<MiniGameTaiXiuManager>.Instance.OnEventHandler(evt);
                    break;
                case "MiniPoker":
                    GamePlayBase<MiniPokerManager>.Instance.OnEventHandler(evt);
                    break;
                case "Wheel":
                    GamePlayBase<VongQuayManager>.Instance.OnEventHandler(evt);
                    break;
                default:
                    break;
            }
        }
    }

    public void OnJoinZoom(Sfs2X.Entities.Room room)
    {
        
    }

    /// <summary>
    /// The id goes unchanged into a CreatNuoiGaRoomRequest sent through NetworkEngine. No reply is
    /// awaited here.
    /// </summary>
    public void CreateMiniGameRoom(int _id)
    {
        NetworkEngine.SendExtentionRequest(new CreatNuoiGaRoomRequest(_id));
    }
}
