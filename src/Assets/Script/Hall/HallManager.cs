/*
 * Reacts to socket server events for the hall and sends the matching requests. OnEventHandler is
 * the entry point: extension responses fill the hall and mini-game lists in GameManager without
 * duplicates, report failed room creation and show system notifications, while a LOGOUT event
 * signs out of Facebook, clears the saved login type and loads the Login scene. OnJoinRoom stores
 * the chosen room before sending the join request, and OnJoinZoom later copies that choice into
 * GameManager and picks the scene. Push registration and the banner list go over HTTP through
 * ServerWeb instead of the socket.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Sfs2X.Requests;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using Sfs2X.Core;
using Sfs2X.Util;
using System;
using Newtonsoft.Json.Linq;
using Facebook.Unity;
using MVC.Layer.Notications;

/// <summary>
/// Controls respone from server Socket( admin, user will response to client with broadcast)
/// </summary>
public class HallManager : ManagerSingleton<HallManager>, IDisposable, IRoom
{

    public HallManager()
    {
        // Every confirm dialog raises this event; OnConfirmDialog filters by dialog type.
        ManagerSingleton<EventDispatcher>.Instance.EventDialogConfirm += OnConfirmDialog;

        // The in-app purchase manager is only initialised when a purchase check list has been
        // cached.
        if (PlayerPrefs.HasKey(Fields.Cache.IAP_CHECK_LIST))
        {
            SA_Singleton<UM_InAppPurchaseManager>.Instance.Init();
        }

    }

    /// <summary>
    /// Set by OnJoinRoom and copied into GameManager by OnJoinZoom; joining through OnJoinGame
    /// leaves it unchanged.
    /// </summary>
    public HallRoomModel currrentSelect { get; private set; }

    public List<IPlayer> playersInRoom { get { return null; } }

    /// <summary>
    /// Only a confirmed logout acts: the LogoutRequest leads to the LOGOUT event handled in
    /// OnEventHandler.
    /// </summary>
    private void OnConfirmDialog(eDialogSureType eType)
    {
        if (eType == eDialogSureType.eLogout)
        {
            NetworkEngine.SendMessage(new LogoutRequest());
        }
    }

    public void OnJoinRoom(HallRoomModel room)
    {
        // Stored before the request is sent so that OnJoinZoom, which runs after the join, can
        // hand the selection on.
        currrentSelect = room;
        NetworkEngine.SendMessage(new JoinRoomRequest(room.id, null, -1));
    }


    /// <summary>
    /// Extension responses pass through two independent checks on the same "command" byte: the
    /// first switch handles hall lists and room creation, the second handles notifications. Other
    /// event types are ignored.
    /// </summary>
    public void OnEventHandler(global::Sfs2X.Core.BaseEvent evt)
    {
        if (evt.Type == SFSEvent.EXTENSION_RESPONSE)
        {

            Utility.ShowErrorLog((string)evt.Params["cmd"]);
            SFSObject dataObj = (SFSObject)evt.Params["params"];
            Utility.ShowDebugLog(SFSDataModelFactory.GetSfsObjectString(dataObj));

            // Responses without a "command" key are skipped.
            if (dataObj.ContainsKey("command"))
            {
                switch (dataObj.GetByte("command"))
                {
                    case (byte)ELobbyCommand.LOBBY_GET_HALL:
                        HallModel model =
                            SFSDataModelFactory.CreateDataModel<HallModel>((ISFSObject)evt.Params["params"]);
                        if (model != null)
                        {
                            // Rooms are deduplicated by gameId, including within one response: if
                            // hallRooms holds gameId 3 and the response lists 3, 5, 5, only the
                            // first 5 is announced with ADD_GAME_SCREEN and added.
                            foreach (var item in model.rooms)
                            {
                                if (!Singleton<GameManager>.Instance.hallRooms.Exists(x => x.gameId == item.gameId))
                                {
                                    MVC.entrance.gate.Gate.instance.sendNotification((uint)HallNotication.ADD_GAME_SCREEN, item);
                                    Singleton<GameManager>.Instance.hallRooms.Add(item);
                                }
                            }
                        }

                        break;
                    case (byte)(ELobbyCommand.LOBBY_GET_HALL_NEW):
                        HallModel miniGameModel =
                            SFSDataModelFactory.CreateDataModel<HallModel>((ISFSObject)evt.Params["params"]);
                        if (miniGameModel != null)
                        {
                            foreach (var item in miniGameModel.rooms)
                            {
                                // Same deduplication as the hall list, but no notification is sent
                                // per item.
                                if (!Singleton<GameManager>.Instance.lstMiniGame.Exists(x => x.gameId == item.gameId))
                                {
                                    Singleton<GameManager>.Instance.lstMiniGame.Add(item);
                                }
                            }
                        }

                        // Sent even when the model is null or nothing new was added.
                        MVC.entrance.gate.Gate.instance.sendNotification((uint)HallNotication.SHOW_MINIGAME);
                        break;
                    case (byte)(ELobbyCommand.LOBBY_CREATE_ROOM):
                        // A missing "result" key counts as success, so nothing is shown; only a
                        // present value other than 1 reports failure.
                        if (dataObj.ContainsKey("result") && dataObj.GetInt("result") != 1)
                        {
                            string message = "Tạo phòng không thành công!";
                            if (dataObj.ContainsKey("message"))
                            {
                                // The server's message, when given, replaces the default text.
                                message = dataObj.GetUtfString("message");
                            }
                            UIManager.Instance.ShowMessage(message);
                            UIManager.Instance.closeWaitting();
                        }

                        break;
                }
            }
        }
        else if(evt.Type == SFSEvent.LOGOUT)
        {
            // Facebook logout only runs if logged in; cache clearing and the scene change happen
            // either way.
            if (FB.IsLoggedIn)
            {
                FB.LogOut();
            }
            ClearCacheLogin();
            GameManager.Instance.LoadLevel(ESceneName.Login);
        }

        // nhận thông báo hệ thống
        if (evt.Type == SFSEvent.EXTENSION_RESPONSE)
        {
            // Runs for every extension response, regardless of what the first switch did.
            SFSObject dataObject = (SFSObject)evt.Params["params"];

            if (dataObject.ContainsKey("command"))
            {
                switch (dataObject.GetByte("command"))
                {
                    case (byte)ELobbyCommand.LOBBY_NOTIFICATION:
                        // "displayType" picks one of three presentations; any other value is
                        // ignored.
                        if (dataObject.GetByte("displayType") == (byte)SETTING.NOTIFICATION_TYPE.Notification_Horizontal)
                        {                           
                            RunningMessageModel scrollingData = new RunningMessageModel();                            
                            scrollingData.content = dataObject.GetUtfString("content");
                            scrollingData.target = dataObject.GetUtfString("target");
                            scrollingData.targetId = dataObject.GetUtfString("targetId");
                            scrollingData.number = dataObject.GetInt("times");
							scrollingData.isIngame = dataObject.GetBool("isIngame");
                            // A running message with empty or null content is dropped.
                            if (!string.IsNullOrEmpty(scrollingData.content))
                            {
                                MVC.entrance.gate.Gate.instance.sendNotification((int)HallNotication.RUNNING_MESSAGE, scrollingData);
                            }
                        }
                        else if (dataObject.GetByte("displayType") == (int)SETTING.NOTIFICATION_TYPE.Notification_System)
                        {
                            UIManager.Instance.ShowMessage(dataObject.GetUtfString("content"));
                        }
                        else if (dataObject.GetByte("displayType") == (int)SETTING.NOTIFICATION_TYPE.Notification_VQMM)
                        {
                            // JObject.Parse throws on content that is not valid JSON, and the
                            // exception leaves this handler. Missing keys become empty strings.
                            JObject obj = JObject.Parse(dataObject.GetUtfString("content"));//ch ,wb, tn
                            string name = obj["ch"] != null ? obj["ch"].ToString() : string.Empty;
                            string id = obj["tn"] != null ? obj["tn"].ToString() : string.Empty;
                            if (obj["wb"] != null)
                            {
                                // Missing "label" or "url" entries leave the stored values empty,
                                // since the Hashtable indexer returns null for absent keys.
                                System.Collections.Hashtable webInfo = obj["wb"].ToObject<System.Collections.Hashtable>();
                                if (webInfo != null)
                                {
                                    GameManager.Instance.btnWN =webInfo["label"] != null ? webInfo["label"].ToString() : string.Empty;
                                    GameManager.Instance.btnWU = webInfo["url"] != null ? webInfo["url"].ToString() : string.Empty;
                                }
                            }

                            // The id is stored and the notification sent only when the name and id
                            // pass CheckSum; btnWN and btnWU are updated before this check, even
                            // when it fails.
                            if (Utility.Convert.CheckSum(name,id))
                            {
                                GameManager.Instance.lstEF =  id;
                                MVC.entrance.gate.Gate.instance.sendNotification((int)HallNotication.SHOW_VONG_QUAY_EF);
                            }
                            

                            // ef vong quay
                        }
                        break;
                }
            }
            
        }        
    }

    void ClearCacheLogin()
    {
        // Only the saved login type is removed; other cached keys stay.
        PlayerPrefs.DeleteKey(Fields.Cache.SAVE_LOGIN_TYPE);
    }
    public void OnJoinGame(int roomId)
    {
        NetworkEngine.SendMessage(new JoinRoomRequest(roomId, null, -1));
    }

    public void OnJoinZoom(Room room)
    {
        GameManager.Instance.hallScenceSelect = currrentSelect;
        if (room.IsGame)
        {
            Utility.ShowErrorLog(room.Name + "  " + room.Id + " " + room.GroupId);
            // The scene is the ESceneName whose numeric value equals the room's GroupId, e.g.
            // GroupId "4" loads value 4; a non-numeric GroupId makes Convert.ToInt32 throw.
            GameManager.Instance.LoadLevel((ESceneName)Convert.ToInt32(room.GroupId));
        }
        else
        {
            GameManager.Instance.LoadLevel(ESceneName.Lobby);
        }

    }

    public void SendRegistrationId() {
        
        // Registration is skipped when no push token has been received.
        if (!string.IsNullOrEmpty(GameManager.Instance.deviceToken))
        {
            Utility.ShowDebugLog("Send registration Id:" + GameManager.Instance.deviceToken);
            WWWForm form = new WWWForm();
            form.AddField("username", GameManager.Instance.userInfo.username);
            form.AddField("accesstoken", GameManager.Instance.userInfo.accessToken);
            form.AddField("devtoken", GameManager.Instance.deviceId); // device token == device unique id
            form.AddField("reg_id", GameManager.Instance.deviceToken);

            // The game name is a fixed value, and no response callback is passed.
            form.AddField("game", "IPLAY");

            ServerWeb.HttpSimpleAuthentication(ServerWeb.URL_PUSH_REGISTRATION_ID, form);

        }
        else
        {
            Utility.ShowDebugLog("Device token empty");

        }
    }


    /**
     * 
     * Show confirm dialog before LogOut
     * 
     **/
    public void OnLogout()
    {
        // Only shows the dialog; the logout request is sent from OnConfirmDialog once the user
        // confirms.
        UIManager.Instance.ShowConfirm(eDialogSureType.eLogout, "Bạn có chắc chắn muốn thoát?");

    }

    public void Dispose()
    {

    }

    public void GetListBanners()
    {
        // No form is posted; the result arrives in OnGetListBanners.
        ServerWeb.HttpSimpleAuthentication(ServerWeb.URL_GET_LIST_BANNER, null, OnGetListBanners);
    }

    /// <summary>
    /// Handles get banner response.
    /// </summary>
    /// <param name="isDone">If set to <c>true</c> is done.</param>
    /// <param name="response">Response.</param>
    /// <param name="json">Json.</param>
    void OnGetListBanners(bool isDone, WWW response, System.Collections.IDictionary json)
    {
        if (isDone)
        {
            // A response without DATA does nothing; if DATA is not an ArrayList, the cast yields
            // null and null is forwarded.
            if (json.Contains(ServerWeb.DATA))
            {
                var data = json[ServerWeb.DATA] as ArrayList;
                MVC.entrance.gate.Gate.instance.sendNotification((uint)MVC.Layer.Notications.PopupNotication.SET_LIST_BANNER, data);
            }
        }
        else
        {
            // Any failed request shows the same generic error message.
            UIManager.Instance.ShowMessage("Có lỗi xảy ra. Vui lòng thử lại sau!");
        }
    }
}
