/*
 * Runs the client side of one room game: it turns server extension commands into view
 * notifications and sends the player's own actions back to the server. RegisterCommandHandler maps
 * each command byte to a handler, and each handler parses the SFSObject, usually into a data
 * model, then broadcasts it through Gate.instance so the mediator can pass it to the view. Every
 * registered handler ends by clearing currentCommand. Player actions (bets, opening a box) go out
 * as extension requests, and two HTTP lookups feed the same notification path. Leaving the room
 * sends a leave request, loads the Hall scene and clears _instance.
 */
#region

using System;
using System.Collections;
using System.Collections.Generic;
using MVC.entrance.gate;
using Sfs2X.Entities.Data;
using UnityEngine;

#endregion

public class GamePlayNuoiGaManager : GamePlayBase<GamePlayNuoiGaManager>, IDisposable, IRoom {
    #region Additional member variables

    /// <summary>
    /// Exposes the inherited playersInRoom list through the IRoom interface explicitly, so the
    /// interface member and the base field stay one list.
    /// </summary>
    List<IPlayer> IRoom.playersInRoom {
        get {
            return playersInRoom;
        }
    }

    #endregion

    #region Override 
    /// <summary>
    /// Keys are command bytes, so registering the same ERequestClient value twice would make the
    /// underlying Add fail.
    /// </summary>
    public override void RegisterCommandHandler() {
        registerCommandProcess.Add((byte)ERequestClient.WARNING, OnMessageWarning);
        registerCommandProcess.Add((byte)(ERequestClient.UPDATE_GAME), OnUpdateGame);
        registerCommandProcess.Add((byte)(ERequestClient.TURN), OnTurn);
        registerCommandProcess.Add((byte)ERequestClient.FINISH, OnFinish);
        registerCommandProcess.Add((byte)ERequestClient.KICK_ROOM, OnKichUser);
    }

    public override void OnRefreshGame(SFSObject model) {
        currentCommand = null;
    }
    #endregion

    #region Custom Methods
    /// <summary>
    /// Shows the server's message to everyone who gets the kick command. Only the user whose name
    /// matches the local username leaves the room; other clients just close the "ui_player_info"
    /// window.
    /// </summary>
    public void OnKichUser(SFSObject sfsObj) {
        UIManager.Instance.ShowMessage(sfsObj.GetUtfString("msg"));
        if (sfsObj.GetUtfString("userName") == GameManager.Instance.userInfo.username)
            OnQuitRoom();
        else UIManager.Instance.closeWindow("ui_player_info");
        currentCommand = null;
    }

    public void OnFinish(SFSObject sfsobj) {
        ItemsInforModel model = SFSDataModelFactory.CreateDataModel<ItemsInforModel>(sfsobj);
        Gate.instance.sendNotification((uint)ENotifyProxy.SHOW_ITEM_REWARD, model);
        currentCommand = null;
    }

    /// <summary>
    /// Dispatch is on the "action" byte. Action 5 is further split by "gameState", 0 places a bet
    /// and 2 opens a box; any other action only clears currentCommand.
    /// </summary>
    public void OnTurn(SFSObject sfsobj) {
        if (sfsobj.GetByte("action") == 5) { // ACTION_CURRENT_GAME
            if (sfsobj.GetByte("gameState") == 0) { // Giai doan dat cuoc

            }
            else if (sfsobj.GetByte("gameState") == 1) {// Giai doan tra thuong
                // The result is sent only when the key is present. Its bytes are widened to an int
                // array, which the mediator wraps in a List<int> for the spin.
                if (sfsobj.ContainsKey("result")) {
                    Gate.instance.sendNotification((uint)ENotifyProxy.SHOW_RESULT_REWARD, Utility.GetIntArrayFromByteArray(sfsobj.GetByteArray("result").Bytes));
                }
            }
            else if (sfsobj.GetByte("gameState") == 4) { // Thong tin het thoi gian
                // The "time" long is forwarded as is and becomes the view's timeCoffer.
                Gate.instance.sendNotification((uint)(ENotifyProxy.BEGIN_BETING), sfsobj.GetLong("time"));
            }
        }
        else if (sfsobj.GetByte("action") == 0) {
            ReceiveBet(sfsobj);
        }
        else if (sfsobj.GetByte("action") == 2) {
            ReceiveOpentCoffer(sfsobj);
        }
        currentCommand = null;
    }

    private void ReceiveOpentCoffer(SFSObject sfsobj) {
        OpentCofferModel data = SFSDataModelFactory.CreateDataModel<OpentCofferModel>(sfsobj);
        Gate.instance.sendNotification((uint)ENotifyProxy.OPENT_COFFER, data);
    }

    private void ReceiveBet(SFSObject sfsObj) {
        PotInforModel model = SFSDataModelFactory.CreateDataModel<PotInforModel>(sfsObj);
        Gate.instance.sendNotification((uint)ENotifyProxy.UPDATE_COMMITION_PLAYER, model);
    }

    /// <summary>
    /// The model is built first so its currency can be stored whatever action follows. A null
    /// currency keeps the previous value.
    /// </summary>
    public void OnUpdateGame(SFSObject sfsObject) {
        UpdateGameNuoiGaModel model = SFSDataModelFactory.CreateDataModel<UpdateGameNuoiGaModel>(sfsObject);
        if (model.currency != null) {
            currency = model.currency;
        }
        // With no "action" key the whole model goes to the view. With action 6 only a one-entry
        // Hashtable is sent, such as currency string mapped to money, on the same notification
        // that GetChickenRar uses. Other actions only update currency.
        if (!sfsObject.ContainsKey("action")) { // Tin nguoi choi vao phong
            Gate.instance.sendNotification((uint)(ENotifyProxy.UPDATE_GAME), model);
        }
        else if (sfsObject.GetByte("action") == 6) { // action cap nhat tien thuong cho nguoi choi
            Hashtable data = new Hashtable();
            data[sfsObject.GetUtfString("currency")] = sfsObject.GetLong("money");
            Gate.instance.sendNotification((uint)(ENotifyProxy.UPDATE_CHICKEN_FUND), data);
        }
        currentCommand = null;
    }

    public void OnJoinZoom(Sfs2X.Entities.Room room) {
        // A room whose GroupId is none of the four listed strings sends the client back to the
        // Hall and clears the instance; a matching room changes nothing.
        if (room.GroupId != "7" && room.GroupId != "8" && room.GroupId != "9" && room.GroupId != "11")
        {
            Singleton<GameManager>.Instance.LoadLevel(ESceneName.Hall);
            _instance = null;
        }
    }

    public void Dispose() {
    }

    #endregion

    /// <summary>
    /// The pot list is copied to an array because the request model takes byte[].
    /// </summary>
    public void RequestStartGame(long betting, List<byte> pots, string currency) {
        Utility.ShowDebugLog(currency);
        NetworkEngine.SendGamePlayExtensionRequest(new StartGPNuoiGaModel(betting, pots.ToArray(), currency));
    }

    public void SendOpentCoffer(byte id) {
        NetworkEngine.SendGamePlayExtensionRequest(new ActionSendOpentCoffer(id));
    }

    private void OnMessageWarning(SFSObject obj) {
        UIManager.Instance.ShowWarning(obj.GetUtfString("content"));
        currentCommand = null;
    }

    public void GetChickenRar() {
        Hashtable rarList = new Hashtable();
        // Sends an empty parameter table. On success the "data" entry, cast to Hashtable (null if
        // it is another type), is broadcast as the fund update; on failure nothing is sent.
        ServerWeb.HttpSimpleAuthentication(ServerWeb.URL_CHICKEN_FUND, null, (bool isDone, WWW response, IDictionary json) => {
            if (isDone) {
                Hashtable data = json[ServerWeb.DATA] as Hashtable;
                Gate.instance.sendNotification((uint)(ENotifyProxy.UPDATE_CHICKEN_FUND),data);
            }
        }, rarList);
    }

    public void GetChickenCode() {
        // Builds seven "yyyy-MM-dd" dates, today first and each one a day earlier, joined by
        // commas with no leading or trailing comma.
        string listDate = string.Empty;
        for (int i = 0; i < 7; i++) {
            if (listDate.Length > 0) {
                listDate += "," + DateTime.Now.AddDays(-i).Date.ToString("yyyy-MM-dd");
            }
            else
                listDate += DateTime.Now.AddDays(-i).Date.ToString("yyyy-MM-dd");
        }
        Hashtable hashSend = new Hashtable();
        hashSend.Add("username", GameManager.Instance.userInfo.username);
        hashSend.Add("date_list", listDate);
        ServerWeb.HttpSimpleAuthentication(ServerWeb.URL_CHICKEN_CODE, null, (bool isDone, WWW response, IDictionary json) => {
            if (isDone) {
                // The callback forwards only when the request succeeded and the JSON has a data
                // entry. The mediator casts that body to Hashtable.
                if (json.Contains(ServerWeb.DATA)) {
                    Gate.instance.sendNotification((uint)(ENotifyProxy.SEND_NUOI_CHICKEN_CODE), json[ServerWeb.DATA]);
                }
            }
        }, hashSend);
    }

    public void OnQuitRoomConfirm() {
        UIManager.Instance.ShowConfirm(eDialogSureType.eQuitRoom, "Bạn thoát phòng khi đang chơi sẽ bị xử thua.\nBạn có chắc chắn muốn thoát");
    }

    /// <summary>
    /// The leave request is sent before the scene change, so the server is told the player left
    /// before the scene holding this room is replaced.
    /// </summary>
    public void OnQuitRoom() {
        NetworkEngine.SendMessage(new Sfs2X.Requests.LeaveRoomRequest(GameManager.Instance.room));
        Singleton<GameManager>.Instance.LoadLevel(ESceneName.Hall);
        _instance = null;
    }
}
