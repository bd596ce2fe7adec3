/*
 * Holds the client's shared session state (server list, user info, joined rooms, current scene and
 * game) and routes every SmartFox base event that NetworkEngine forwards through OnBaseEventPatch.
 * Room joins are sorted by group id: mini-game groups go to their own managers, and the rest
 * replace the shared room field. Extension responses go either to MainMiniGameManager or to the
 * active IRoom, and money updates are then applied to userInfo and broadcast through Gate
 * notifications. LoadLevel switches scenes by disposing the active IRoom, resetting state for the
 * target scene, picking the next IRoom handler and loading the scene by its enum name.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.IO;

using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Util;
using Sfs2X.Logging;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;

using Newtonsoft.Json;
using Facebook.Unity;
using MVC.entrance.gate;

public class GameManager : Singleton<GameManager>
{
    public bool isShowW;
    public string btnWN = string.Empty;
    public string btnWU = string.Empty;
    public bool inReview; 
    public long checkViewItemLobby = 100;
    public byte bettingtype;
    public long moneyAutoBuyPoker;
    public bool isRegisOut;
    public bool isGetCreateTable;
    public string moneyVip;
    public string moneyThuong;
    public bool fromLogin;

    public ContactModel contact;
    public bool ammg;
    public bool arms;
    public bool adps;
    public bool at;
    public bool agc;
    public bool afb;
    public bool adt;
    public bool aitx;
    public bool asoi;
    public bool alm;
    public bool ahe;
    public bool adc;
    public bool ads;
    public bool adi;
    public string lstEF;
    public ApiServerModel apiServerCurrent;
    public HallRoomModel hallScenceSelect { get; set; }
    public SystemModel stt { get; set; }
    public List<ServerGameModel> serverList { get; private set; }
    public List<HallRoomModel> hallRooms = new List<HallRoomModel>();
    public List<HallRoomModel> lstMiniGame = new List<HallRoomModel>();
    public BannerModel banner = new BannerModel();
    public CurrencyModel currency = new CurrencyModel();
    public List<int> lstOpenGameID = new List<int>();
    
    public int battaryLevel { get; private set; }
    public int lagValue { get; private set; }

    /// <summary>
    /// Returns the first server flagged isCurrent, or null when none is flagged.
    /// NetworkEngine.Connect reads its fields directly, so a server must be marked current (see
    /// ChangeServer) before connecting.
    /// </summary>
    public ServerGameModel serverCurrent
    {
        get{
            return serverList.Find(x => x.isCurrent == true);
        }
    }
    
    public UserInfo userInfo { get; set; }
    /// <summary>
    /// Static shortcut through Instance. _currentScene is only assigned in LoadLevel, so this
    /// reports the last scene requested there.
    /// </summary>
    public static ESceneName CurrentScene { get { return Instance._currentScene; } }
    public static ConfigClient configClient { get; set; }

    public string carrerName = string.Empty;
    public string myReferenName = string.Empty;
    public string deviceToken { get; private set; }
    public string deviceId { get; private set; }
    private ESceneName _currentScene;
    public IRoom currentRoom;
    public Room room { get; private set; }
    public Room currentLobbyRoom;
    public Room currentHallRoom;
    public Room roomMiniGame { get; set; }
    private ErrorEventHandler errorHandler;
    public bool isSolo;
    public EGame GAME = EGame.TLMN;
    public EGame MINIGAME = EGame.TaiXiu;
    public bool isReceiveEvent;
    public long betRoom { get; set; }
    /// <summary>
    /// Largest UserCount seen in any USER_ENTER_ROOM event. It only grows and is never reset in
    /// this class.
    /// </summary>
    private int highestUser;
    /// <summary>
    /// battaryLevel starts at 100 and keeps that value until the native side replies through
    /// BatteryLevelGet.
    /// </summary>
    private void Awake()
    {
        battaryLevel = 100;
        GetBatteryLevel();
        deviceId = SystemInfo.deviceUniqueIdentifier;
        deviceToken = string.Empty;
        serverList = new List<ServerGameModel>();
        errorHandler = ErrorEventHandler.Instance;
        StartCoroutine(readSystemInfo());

    }
   
    IEnumerator readSystemInfo()
    {
        string prefFile = "congnghe.txt";
        var url = prefFile;
        // prefFile is a fixed name with no scheme, so this branch always runs.
        if (prefFile.IndexOf("://") == -1)
        {
            var dataPath = Application.streamingAssetsPath;
            if (dataPath == string.Empty)
            {
                dataPath = Application.dataPath + "/EditFolder/";
            }
            url = Path.Combine(dataPath, prefFile);
        }
        if (Application.platform != RuntimePlatform.OSXWebPlayer && Application.platform != RuntimePlatform.WindowsWebPlayer && !url.Contains("://"))
        {
            url = "file://" + url;
        }
        WWW www = new WWW(url);
        yield return www;
        if (!string.IsNullOrEmpty (www.error))
        {
            Utility.ShowErrorLog(www.error);
        }else
        {
            stt = SFSDataModelFactory.CreateDataModel<SystemModel>(www.text);
        }
    }
    /// <summary>
    /// Registers attribution tracking and asks the native side for simulator, carrier and referrer
    /// data. loadConversionData names this object and the didReceiveConversionData handlers below
    /// as its callback targets.
    /// </summary>
    public void Init()
    {
        AppsFlyer.setAppsFlyerKey("YOUR_APPSFLYER_DEV_KEY");
        AndroidNative.CheckSimulator();
        AndroidNative.GetCarrierName();
		AndroidNative.GetRefererName();
        AppsFlyer.setAppID("YOUR_APP_ID");
        AppsFlyer.createValidateInAppListener("AppsFlyerTrackerCallbacks", "onInAppBillingSuccess", "onInAppBillingFailure");
        AppsFlyer.loadConversionData("GameManager", "didReceiveConversionData", "didReceiveConversionDataWithError");
        AppsFlyer.trackAppLaunch();
    }
    /// <summary>
    /// The listener is attached before RetrieveDevicePushId so that the result is not missed.
    /// Screen sleep is disabled for the whole session.
    /// </summary>
    private void Start()
    {
        UM_NotificationController.Instance.CancelAllLocalNotifications();
        UM_NotificationController.OnPushIdLoadResult +=OnDeviceTokenLoaded;
        UM_NotificationController.Instance.RetrieveDevicePushId();

        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        FB.Init(null, null, null);
    }

    public void GetBatteryLevel()
    {
        AndroidNative.GetBatteryLevel();
    }

    /// <summary>
    /// int.Parse throws on text that is not an integer, and the previous level is then kept.
    /// </summary>
    public void BatteryLevelGet(string level)
    { 
        battaryLevel = int.Parse(level);
    }
    /// <summary>
    /// Matches by address and port rather than by reference, so a copy of a list entry works.
    /// Example: with entries A and B where A is current, passing B's address and port clears A and
    /// flags B. If nothing matches, every flag is left as it was.
    /// </summary>
    public void ChangeServer(ServerGameModel model)
    {
        ServerGameModel server = serverList.Find(x=>x.serverAddress == model.serverAddress && x.port == model.port);
        if (server != null)
        {
            foreach (var item in serverList)
            {
                item.isCurrent = false;
            }
            server.isCurrent = true;
        }
       
    }
    /// <summary>
    /// Removes the static push-id subscription so that the static event stops holding and calling
    /// this destroyed instance.
    /// </summary>
    public override void OnDestroy ()
    {
        UM_NotificationController.OnPushIdLoadResult -= OnDeviceTokenLoaded;
        base.OnDestroy ();
    }
    /// <summary>
    /// On failure deviceToken stays the empty string set in Awake.
    /// </summary>
    void OnDeviceTokenLoaded(UM_PushRegistrationResult res) {
        if (res.IsSucceeded) {
            deviceToken = res.deviceId;
            Utility.ShowDebugLog("Device token:" + res.deviceId);
        } else {
            Utility.ShowDebugLog("Error while get deviceToken");
        }
    }
    void OnMessageLoaded(string msg)
    {
        if (!string.IsNullOrEmpty(msg))
        {
            UIManager.Instance.ShowMessage(msg);
        }
    }
   
    /// <summary>
    /// Events whose branch returns are not passed to currentRoom at the end. USER_EXIT_ROOM and
    /// USER_ENTER_ROOM only log or record a count and then fall through to the final
    /// currentRoom.OnEventHandler call.
    /// </summary>
    public void OnBaseEventPatch(BaseEvent evt)
    {
        if (evt.Type == SFSEvent.USER_EXIT_ROOM)
        {
            Room curRoom = (Room)evt.Params[Fields.SFSItem.ROOM];
            User user = (User)evt.Params[Fields.SFSItem.USER];
            Utility.ShowErrorLog(user.Name +" out room    " + curRoom.UserCount);
        }
        if (evt.Type == SFSEvent.USER_ENTER_ROOM)
        {
            Room curRoom = (Room)evt.Params[Fields.SFSItem.ROOM];
            User user = (User)evt.Params[Fields.SFSItem.USER];
            highestUser = curRoom.UserCount > highestUser ? curRoom.UserCount : highestUser;
        }
       
        // The joined room's group id decides which field receives it. Login-group rooms are kept
        // as currentHallRoom and Hall-group rooms as currentLobbyRoom. A null room skips the
        // switch, so OnJoinZoom receives whatever room was stored before.
        if (evt.Type == SFSEvent.ROOM_JOIN)
        {
            Room curRoom = (Room)evt.Params[Fields.SFSItem.ROOM];
            if (curRoom != null)
            {
                switch (curRoom.GroupId)
                {
                    case "Login":
                        room = curRoom;
                        currentHallRoom = room;
                        break;
                    case "Hall":
                        room = curRoom;
                        currentLobbyRoom = room;
                        break;			
                    case "Lobby":
                        room = curRoom;
                        
                        break;
                    case "13":
                    case "16":
                    case "23":
                    case "1":
                    case "2":
                    case "4":
                    case "5":
                    case "19":
                    case "3":
                    case "18":
                    case "21":
                        // Entering a table group first leaves the lobby room. currentLobbyRoom
                        // still holds that reference until LoadLevel clears it for the Hall or
                        // Login scene.
                        if (currentLobbyRoom != null)
                        {
                            NetworkEngine.SendMessage(new LeaveRoomRequest(currentLobbyRoom));
                        }
                        room = curRoom;
                    break;
                    case "6":
                        room = curRoom;
                        break;
                    // Mini-game groups 7, 8, 9 and 11 only set the matching manager's room and
                    // return, so the shared room field and currentRoom are left untouched.
                    case "7": //mini
                        GamePlayBase<MiniGameTaiXiuManager>.Instance.room = (Room)evt.Params[Fields.SFSItem.ROOM];
                        return;
                    case "8": //Poker
                        GamePlayBase<MiniPokerManager>.Instance.room = (Room)evt.Params[Fields.SFSItem.ROOM];
                        return;
                    case "9":
                        GamePlayBase<VongQuayManager>.Instance.room = (Room)evt.Params[Fields.SFSItem.ROOM];
                        return;
                    case "11":
                        GamePlayBase<MiniGameTaiXiuManager>.Instance.room = (Room)evt.Params[Fields.SFSItem.ROOM];
                        return;
                    default:
                        room = curRoom;
                        break;
                }
            }
            if (currentRoom != null)
            {
                currentRoom.OnJoinZoom(room);
            }
            return;
        }
        // The ui_wifi window opened on retry is closed first. The idle reason always shows its own
        // message. Any other reason shows the generic message only when nothing is subscribed to
        // the disconnect event and the scene is not Login. Afterwards NetworkEngine replaces its
        // SmartFox client.
        if (evt.Type == SFSEvent.CONNECTION_LOST)
        {
            UIManager.Instance.closeWindow("ui_wifi", true);
            string reason_Sfs = (string)evt.Params["reason"];
            if (reason_Sfs == ClientDisconnectionReason.IDLE)
            {
                UIManager.Instance.ShowMessage("Bạn đã bị mất kết nối tới máy chủ \ndo quá lâu không tương tác!");
            }
            else if (ManagerSingleton<EventDispatcher>.Instance.IsDisconnectEventNull() && CurrentScene != ESceneName.Login)
            {
                UIManager.Instance.ShowMessage("Bạn đã bị mất kết nối tới máy chủ!");
            }
            
            // LoadLevel to Login also disconnects and clears the user and room state.
            if (CurrentScene != ESceneName.Login)
            {
                LoadLevel(ESceneName.Login);
            }

            ManagerSingleton<EventDispatcher>.Instance.OnDisconnect();
            return; 
        }
        // The window stays open until CONNECTION_RESUME or CONNECTION_LOST closes it.
        if (evt.Type == SFSEvent.CONNECTION_RETRY)
        {
            Utility.ShowErrorLog("Retrying connection.......");
            UIManager.Instance.openWindow("ui_wifi");
            return;
        }
        if (evt.Type == SFSEvent.SOCKET_ERROR)
        {
            Utility.ShowErrorLog("SOCKET_ERROR dispatched when a low level socket error is detected, for example bad/inconsistent data.");
            return;
        }
        if (evt.Type == SFSEvent.CONNECTION_RESUME)
        {
            UIManager.Instance.closeWindow("ui_wifi", true);
            Utility.ShowErrorLog("CONNECTION_RESUME Unfreeze the GUI and let the player continue with the game.");
            return;
        }
        // TaiXiu, MiniPoker, Wheel and XoSo responses go only to MainMiniGameManager. The one
        // exception is UPDATE_MONEY, which falls through to the shared money handling below.
        if (evt.Type == SFSEvent.EXTENSION_RESPONSE)
        {
            string cmd = (string)evt.Params["cmd"];  
            ISFSObject data = (SFSObject)evt.Params["params"];          
            Utility.ShowDebugLog(SFSDataModelFactory.GetSfsObjectString(data));
            switch (cmd)
            {
                case "TaiXiu":
                case "MiniPoker":
                case "Wheel":
                case "XoSo":
                    // Leaving this branch empty lets UPDATE_MONEY reach the break and continue
                    // below.
                    if (data.ContainsKey("command") && data.GetByte("command") == (byte)PluginResponse.UPDATE_MONEY)
                    {
                    }
                    else 
                    {
                        ManagerSingleton<MainMiniGameManager>.Instance.OnEventHandler(evt);

                        return;
                    }
                    break;
                default:
                    break;
            }

            // Every other response is given to the active room first and is then also checked here
            // for the money and lobby commands.
            if (currentRoom != null)
            {
                currentRoom.OnEventHandler(evt);
            }

            if (data.ContainsKey("command"))
            {
                byte cmdC = data.GetByte("command");
                if (cmdC == (byte)PluginResponse.UPDATE_MONEY)
                {
                    // Full form: when field is "money", the local user's balance is updated, with
                    // currency "XU" going to xu and any other currency to money. The Gate
                    // notification is sent for every user name, not only the local user.
                    if (data.ContainsKey("userName") && data.ContainsKey("value") && data.ContainsKey("field") && data.ContainsKey("currency")) {
                        if ("money".Equals(data.GetUtfString("field")))
                        {
                            if (userInfo != null && userInfo.username.Equals(data.GetUtfString("userName")) && data.ContainsKey("currency"))
                            {
                                if (data.GetUtfString("currency").Equals("XU"))
                                {
                                    userInfo.xu = data.GetLong("value");
                                }
                                else
                                {
                                    userInfo.money = data.GetLong("value");
                                }
                            }
                            Gate.instance.sendNotification((uint)MainMiniGameManager.Notify.UPDATEMONEY, new object[] { data.GetUtfString("userName"), data.GetLong("value")+"", null, data.GetUtfString("currency") });
                        }
                    }
                    else
                    {
                        // Short form: currency "IP" updates money and any other currency updates
                        // xu, which is the reverse default of the full form above.
                        if (userInfo != null && data.ContainsKey("money") && data.ContainsKey("currency"))
                        {
                            Utility.ShowErrorLog("view money");
                            if(data.GetUtfString("currency")=="IP") userInfo.money = data.GetLong("money");
                            else userInfo.xu = data.GetLong("money");
                            Gate.instance.sendNotification((uint)PluginResponse.UPDATE_MONEY_CACHE);
                        }
                    }                    
                }
                if (cmdC == (byte)PluginResponse.UPDATE_MONEY_REQUEST && userInfo != null && data.GetUtfString("userName") == Singleton<GameManager>.Instance.userInfo.username)
                {
                    UIManager.Instance.ShowMessage(data.GetUtfString("msg"));
                }
                // For TaiXiu the first listed room is stored and joined. For any other game, each
                // listed room is broadcast as a VIEWUSERINFO notification. An empty room list does
                // nothing.
                if (cmdC == (byte)PluginResponse.SEND_CURRENT_LOBBY_ROOM)
                {
                    LobbyModel lobyModel = SFSDataModelFactory.CreateDataModel<LobbyModel>(data);
                    if (lobyModel != null)
                    {
                        EGame game = (EGame)lobyModel.gameId;
                        switch (game)
                        {
                            case EGame.TaiXiu:
                                if (lobyModel.rooms.Length > 0)
                                {
                                    GamePlayBase<MiniGameTaiXiuManager>.Instance.roomID = lobyModel.rooms[0].id;
                                    NetworkEngine.SendExtentionRequest(new SendJoinRoom(lobyModel.gameId, GamePlayBase<MiniGameTaiXiuManager>.Instance.roomID, ""));
                                }
                                break;

                            default:
                                if (lobyModel.rooms.Length > 0)
                                {
                                    foreach (LobbyRoom item in lobyModel.rooms)
                                    {
                                        Gate.instance.sendNotification((uint)MainMiniGameManager.Notify.VIEWUSERINFO, item);
                                    }
                                }
                                break;
                        }
                    }
                }
               
            }
            return;
        }
        // Stores the round-trip lag that SmartFox reports with each ping-pong event.
        if (evt.Type == SFSEvent.PING_PONG)
        {
            lagValue = (int)evt.Params["lagValue"];
            return;
        }
        // Clears the saved login type so the Login scene does not reuse it, then returns to Login.
        if (evt.Type == SFSEvent.LOGOUT)
        {
            if(FB.IsLoggedIn) FB.LogOut();
            ClearCacheLogin();
            Singleton<GameManager>.Instance.LoadLevel(ESceneName.Login);
            return;
        }
        // Fallback: any event not consumed above goes to the active room.
        if (currentRoom != null)
        {
            currentRoom.OnEventHandler(evt);
        }
       
    }
    void Update()
    {
       
    }
    void ClearCacheLogin()
    {
        PlayerPrefs.DeleteKey(Fields.Cache.SAVE_LOGIN_TYPE);
    }
    /// <summary>
    /// Runs on this object's coroutine, so the callback is dropped if GameManager is destroyed
    /// first. WaitForSeconds counts scaled time, so a timeScale of 0 postpones the callback
    /// indefinitely.
    /// </summary>
    public void FunctionDelay(Action callback, float delay)
    {
        StartCoroutine(_FunctionDelay(callback, delay));
    }

    IEnumerator _FunctionDelay(Action callback, float delay)
    {
        yield return new WaitForSeconds(delay);
        callback.Invoke();
    }

    /// <summary>
    /// The current IRoom is disposed before being replaced. The Login case wipes the user and every
    /// room reference and disconnects. The Hall case clears the lobby room and replays cached
    /// purchases. GameplayChan only sets GAME, so the disposed room stays current. The default case
    /// loads the scene without changing currentRoom. The scene name passed to Application.LoadLevel
    /// must match the enum name exactly.
    /// </summary>
    public void LoadLevel(ESceneName scene)
    {
        Singleton<AudioManager>.Instance.PlayBGSound(true);
        if (currentRoom != null)
        {
            currentRoom.Dispose();
        }
        switch (scene)
        {
            case ESceneName.Login:
                GAME = EGame.None;
                userInfo = null;
                currentLobbyRoom = room = currentHallRoom = null;
                currentRoom = LoginManager.Instance;
                if(FB.IsLoggedIn) FB.LogOut();
                if (NetworkEngine.IsConnect)
                {
                    NetworkEngine.Instance.Disconnect();
                }
                Singleton<AudioManager>.Instance.StopAllSound();
                break;
            case ESceneName.Hall:
                GAME = EGame.None;
                currentLobbyRoom = null;
                currentRoom = HallManager.Instance;
                Singleton<AudioManager>.Instance.StopAllSound();
                CheckIAPCache();
                break;
            case ESceneName.Lobby:
                GAME = EGame.None;
                currentRoom = LobbyManager.Instance;
                Singleton<AudioManager>.Instance.StopAllSound();
                break;
            case ESceneName.GameplayChan:
                GAME = EGame.Chan;
                break;
            case ESceneName.GameplayTLMN:
                GAME = EGame.TLMN;
                currentRoom = GamePlayBase<GamePlayTLMNManager>.Instance;
                break;
            case ESceneName.GameplayPhom:
                GAME = EGame.Phom;
                currentRoom = GamePlayBase<GamePlayPhomManager>.Instance;
                break;
            case ESceneName.GameplayXocDia:
                GAME = EGame.XocDia;
                currentRoom = GamePlayBase<GamePlayXocDiaManager>.Instance;
                break;
            // BauCua and Roulette share the XocDia manager, just as Sam and Poker share the TLMN
            // manager.
            case ESceneName.GameplayBauCua:
                GAME = EGame.BauCua;
                currentRoom = GamePlayBase<GamePlayXocDiaManager>.Instance;
                break;
            case ESceneName.GameplayRoulette:
                GAME = EGame.Roulette;
                currentRoom = GamePlayBase<GamePlayXocDiaManager>.Instance;
                break;
            case ESceneName.GameplayBaCay:
                GAME = EGame.BaCay;
                currentRoom = GamePlayBase<GamePlayBaCayManager>.Instance;
                break;
            case ESceneName.GameplayChickenFeed:
                GAME = EGame.ChickenFeed;
                currentRoom = GamePlayBase<GamePlayNuoiGaManager>.Instance;
                break;
            case ESceneName.GameplaySam:
                GAME = EGame.Sam;
                currentRoom = GamePlayBase<GamePlayTLMNManager>.Instance;
                break;
            case ESceneName.GameplayMauBinh:
                GAME = EGame.MauBinh;
                currentRoom = GamePlayBase<GamePlayMauBinhManager>.Instance;
                break;
            case ESceneName.GameplayXiTo:
                GAME = EGame.XiTo;
                currentRoom = GamePlayBase<GamePlayXitoManager>.Instance;
                break;
            case ESceneName.GameplayLieng:
                GAME = EGame.Lieng;
                currentRoom = GamePlayBase<GamePlayLiengManager>.Instance;
                break;
            case ESceneName.GameplayPoker:
                GAME = EGame.Poker;
                currentRoom = GamePlayBase<GamePlayTLMNManager>.Instance;
                break;
			// The "Ao" variants are remapped to the Sam and TLMN scenes, and _currentScene records
			// the remapped value.
			case ESceneName.GameplaySamAo:
                scene = ESceneName.GameplaySam;
                GAME = EGame.Sam;
                currentRoom = GamePlayBase<GamePlayTLMNManager>.Instance;
                break;
            case ESceneName.GameplayTLMNAo:
                scene = ESceneName.GameplayTLMN;
                GAME = EGame.TLMN;
                currentRoom = GamePlayBase<GamePlayTLMNManager>.Instance;
                break;
            default:
                break;
        }
        _currentScene = scene;
        Application.LoadLevel(scene.ToString());
    }
    #region Test
    /// <summary>
    /// Each byte is reduced modulo 52. The remainder modulo 4 picks the suit and the quotient
    /// divided by 4, plus 1, gives the value from 1 to 13. Example: 57 becomes 5, which is suit 1
    /// (♣) and value 2, giving "2♣ ". A byte of 0 gives "1♠ ".
    /// </summary>
    public void TestShowValueCard(byte[] lstCard)
    {
        string scards = "";
        foreach (var item in lstCard)
        {
            int card = item % 52;
            int type = card % 4;
            int value = card / 4 + 1;
            scards += value;
            if (type == 0) scards += "♠ ";
            else if (type == 1) scards += "♣ ";
            else if (type == 2) scards += "♦ ";
            else if (type == 3) scards += "♥ ";
        }
        Utility.ShowErrorLog("List Card : " + scards);
    }
    #endregion
    /// <summary>
    /// Reads a JSON string-to-string map from PlayerPrefs and, on Android only, asks
    /// RechargeManager to re-request billing for each value. Entries are not removed here, so each
    /// Hall load repeats them.
    /// </summary>
    public void CheckIAPCache()
    {
        Utility.ShowErrorLog("call check IAPCache");
        if (PlayerPrefs.HasKey(Fields.Cache.IAP_CHECK_LIST))
        {
            Dictionary<string, string>  cachedictionary = JsonConvert.DeserializeObject<Dictionary<string, string>>(PlayerPrefs.GetString(Fields.Cache.IAP_CHECK_LIST));
            foreach(var item in cachedictionary)
            {
                if (Application.platform == RuntimePlatform.Android)
                {
                    Utility.ShowErrorLog("call check IAPCache" + item.Value);
                    RechargeManager.Instance.ReRequestBillingAndroid(item.Value);
                }
            }
        }
    }
    #region Event Handler Client
    /// <summary>
    /// Only the exact text "1" counts as a simulator.
    /// </summary>
    public void IsSimulator(string value)
    {
        ManagerSingleton<EventDispatcher>.Instance.OnCheckSimulator(value == "1");
    }
    public void CarrierName(string value)
    {
        carrerName = value;
        ManagerSingleton<EventDispatcher>.Instance.OnGetCarrierName(value);
    }
    public void RefererName(string value)
    {
        myReferenName = value;
        ManagerSingleton<EventDispatcher>.Instance.OnRefererName(value);
    }
    /// <summary>
    /// Attribution callbacks from here to the end of the class only log what they receive.
    /// </summary>
    public void didReceiveConversionData(string conversionData) {
		Utility.ShowDebugLog ("AppsFlyerTrackerCallbacks:: got conversion data = " + conversionData);
	}
	
	public void didReceiveConversionDataWithError(string error) {
		Utility.ShowDebugLog ("AppsFlyerTrackerCallbacks:: got conversion data error = " + error);
	}

	public void didFinishValidateReceipt(string validateResult) {
		Utility.ShowDebugLog ("AppsFlyerTrackerCallbacks:: got didFinishValidateReceipt  = " + validateResult);
	}
	
	public void didFinishValidateReceiptWithError(string error) {
		Utility.ShowDebugLog ("AppsFlyerTrackerCallbacks:: got idFinishValidateReceiptWithError error = " + error);
	}

	public void onAppOpenAttribution(string validateResult) {
		Utility.ShowDebugLog ("AppsFlyerTrackerCallbacks:: got onAppOpenAttribution  = " + validateResult);
	}
	
	public void onAppOpenAttributionFailure(string error) {
		Utility.ShowDebugLog ("AppsFlyerTrackerCallbacks:: got onAppOpenAttributionFailure error = " + error);
	}

	public void onInAppBillingSuccess() {
		Utility.ShowDebugLog ("AppsFlyerTrackerCallbacks:: got onInAppBillingSuccess succcess");
	}
	
	public void onInAppBillingFailure(string error) {
		Utility.ShowDebugLog ("AppsFlyerTrackerCallbacks:: got onInAppBillingFailure error = " + error);
	}

    #endregion
}
