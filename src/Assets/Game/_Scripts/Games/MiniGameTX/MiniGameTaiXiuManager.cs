/*
 * Receives Tai Xiu server events, turns each payload into a data model and forwards it as a
 * notification for the Tai Xiu view's mediator. OnEventHandler reads the command number from the
 * event's "params" object and sends it to the sync, start, end or message handler. GetTop
 * separately requests the daily top lists over HTTP, stores the win and loss lists for two asset
 * sections, and then notifies the view to show them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sfs2X.Entities.Data;
using Sfs2X.Entities;
using System.Collections;
using UnityEngine;
using MVC.entrance.gate;
public class MiniGameTaiXiuManager : GamePlayBase<MiniGameTaiXiuManager>, IDisposable, IRoom
{

	//TàiXiu
	public List<string[]> results = new List<string[]>();
	public int roomID; // phong loai xien, vip , ....

    /// <summary>
    /// topWin and topLose hold the IP section of the daily top, and the Xu fields hold the XU
    /// section; each is replaced by GetTop.
    /// </summary>
    public ArrayList topWin;
    public ArrayList topLose;

    public ArrayList topWinXu;
    public ArrayList topLoseXu;
	#region IRoom implementation

	#region IDisposable implementation

	void IDisposable.Dispose() {
	}

	#endregion

    void IRoom.OnJoinZoom(Sfs2X.Entities.Room room)
    {
    }

	public override void OnRefreshGame (SFSObject obj)
	{
	}

	List<IPlayer> IRoom.playersInRoom {
		get {
			return null;
		}
	}

	#endregion


	public override void RegisterCommandHandler() {
	}

    /// <summary>
    /// Clearing currentCommand frees the shared command slot used by the game base.
    /// </summary>
    private void OnBet(SFSObject sfs)
    {
        currentCommand = null;
    }


    /// <summary>
    /// Opening the window comes first so the view exists before the notifications that follow.
    /// </summary>
    private void OnUpdatateGame(SFSObject sfs) // res action = 25 va 36
	{
        // An open window is closed and then reopened, so every sync rebuilds the window from the
        // new data.
        if (UIManager.Instance.isWindowOpen("ui_MiniGame_TaiXiu"))
        {
            UIManager.Instance.closeWindow("ui_MiniGame_TaiXiu", true);
		}

		UIManager.Instance.openWindow("ui_MiniGame_TaiXiu");
		var model = SFSDataModelFactory.CreateDataModel<UpdateGameTaiXiuModel> (sfs);
        Gate.instance.sendNotification((uint)NotifyConst.NOTIFY_MINIGAME_UPDATEBET_TAIXIU,model.potsList.IP);
        if (model.bettingValues != null)
        {
            Gate.instance.sendNotification((uint)NotifyConst.NOTIFY_MINIGAME_UPDATECONDITIONS_TAIXIU, model.bettingValues);
        }
			
        // Time and game state are sent together as one object array, and only for a positive time.
        if (model.time > 0)
        {
            Gate.instance.sendNotification((uint)NotifyConst.NOTIFY_MINIGAME_UPDACETIME_TAIXIU, new object[]{model.time,model.gameState}); 
        }

        //thoi gian cho van nao cung auto vo
        Gate.instance.sendNotification((uint)NotifyConst.TIME_NEXT_TURN_TAIXIU, model.idleTime);

    }

    private void GamePlay(SFSObject sfs) // res action = 20
    {
        // A payload that has "gameState" is handled as a state change even if it also holds
        // "action".
        if (sfs.ContainsKey("gameState"))
        {
            GameStateModel model = SFSDataModelFactory.CreateDataModel<GameStateModel>(sfs);
            Gate.instance.sendNotification((uint)NotifyConst.NOTIFY_MINIGAME_UPDATE_STATUS_TAIXIU, model);
        }
        else if (sfs.ContainsKey("action")) // tung xuc xac , co player bet
        {
            PlayerBetTaiXiuModel model = SFSDataModelFactory.CreateDataModel<PlayerBetTaiXiuModel>(sfs);
            // A new session sends the IP and XU pots separately through the same notification,
            // each only when present.
            if (model.action == 9) // phien choi moi
            {
                if (model.potsList.IP != null)
                    Gate.instance.sendNotification((uint)NotifyConst.NOTIFY_MINIGAME_UPDATEBET_TAIXIU, model.potsList.IP);
                if (model.potsList.XU != null)
                    Gate.instance.sendNotification((uint)NotifyConst.NOTIFY_MINIGAME_UPDATEBET_TAIXIU, model.potsList.XU);
            }
            if (model.action == 1) // tung xuc xac
            {
               

                Gate.instance.sendNotification((uint)NotifyConst.NOTIFY_MINIGAME_PLAYERBET_TAIXIU, model);
            }

        }
    }


    private void OnFinishGame(SFSObject sfs) //res action =30
    {
        FinishTaiXiuModel model = SFSDataModelFactory.CreateDataModel<FinishTaiXiuModel>(sfs);
        Gate.instance.sendNotification((uint)NotifyConst.NOTIFY_MINIGAME_FINISH_TAIXIU, model);
    }


    public void ShowMessage(SFSObject sfsObject) // res action = 7
    {
        if(sfsObject.ContainsKey("content"))
            UIManager.Instance.ShowMessage(sfsObject.GetUtfString("content"));
    }

    /// <summary>
    /// Commands 25 and 36 share one handler; any other command is ignored.
    /// </summary>
    public void OnEventHandler(Sfs2X.Core.BaseEvent evt)
    {
        // The payload must be an SFSObject under "params", or the cast throws.
        ISFSObject dataObj = (SFSObject)evt.Params["params"];

        var lobbyModel = SFSDataModelFactory.CreateDataModel<LobbyModel>(dataObj);
        switch (lobbyModel.command)
        {   
            case (int)Command.M2P_SYNC_GAME: // 25
                OnUpdatateGame((SFSObject)dataObj);
                break;
            case (int)Command.M2P_START_GAME: //20
				GamePlay((SFSObject)dataObj);
                break;
            case (int)Command.M2P_END_GAME: // 30
                OnFinishGame((SFSObject)dataObj);
                break;
            case (int)Command.M2P_CHEAT_ALERT: //7
                ShowMessage((SFSObject)dataObj);
                break;
            case (int)Command.M2P_DAEMON_REQ_SYNC: // 36
                OnUpdatateGame((SFSObject)dataObj);
                break;
            default:
                break;
        }
    }

    #region
    public void GetTop(DateTime date)
    {
        Hashtable requestBody = new Hashtable();
        // The day is sent as year-month-day text, such as "2023-01-05" for that date.
        requestBody.Add("date", date.ToString ("yyyy-MM-dd"));

        ServerWeb.HttpSimpleAuthentication(ServerWeb.URL_GET_TAIXIU_DAILYTOP, null, delegate(bool isDone, WWW response, IDictionary json) {
            if (isDone) 
            {
                // A finished call whose status is not "1" leaves all four lists as they were, but
                // the completion notification is still sent below.
                if (json[ServerWeb.STATUS].ToString() == "1" && json.Contains(ServerWeb.DATA))
                {

                    Hashtable result = json[ServerWeb.DATA] as Hashtable;

                    if (result != null)
                    {
                        Hashtable ipResult = result["IP"] as Hashtable;
                        // A missing or empty section gives empty lists instead of null, so the
                        // view can read them directly.
                        if (ipResult != null && ipResult.Count > 0)
                        {
                            topWin = ipResult["top_win_users"] as ArrayList;
                            topLose = ipResult["top_lost_users"] as ArrayList;
                        }
                        else
                        {
                            topWin = new ArrayList();
                            topLose = new ArrayList();
                        }

                        Hashtable xuResult = result["XU"] as Hashtable;
                        if (xuResult != null && xuResult.Count > 0)
                        {
                            topWinXu = xuResult["top_win_users"] as ArrayList;
                            topLoseXu = xuResult["top_lost_users"] as ArrayList;
                        }
                        else
                        {
                            topWinXu = new ArrayList();
                            topLoseXu = new ArrayList();
                        }
                    }
                    else
                    {
                        topWin = new ArrayList();
                        topLose = new ArrayList();
                        topWinXu = new ArrayList();
                        topLoseXu = new ArrayList();
                    }
                }
            }
            else {
                // A failed request empties all four lists.
                topWin = new ArrayList();
                topLose = new ArrayList();
                topWinXu = new ArrayList();
                topLoseXu = new ArrayList();
            }
            Gate.instance.sendNotification((uint)NotifyConst.NOTIFY_MINIGAME_RESPON_TOP_TAIXIU);
        }, requestBody);

    }

    #endregion
}
