/*
 * Owns the SmartFox client and delivers its events on Unity's main thread through ProcessEvents in
 * Update. Base events go to GameManager.OnBaseEventPatch and buddy events to BuddyListenerEvent
 * subscribers. The static Send helpers stamp lastRequestTime, and every incoming base event stamps
 * lastResponseTime. Update uses the two stamps to send a keep-alive ping and to force a return to
 * Login. After a lost connection the client object is rebuilt so that the next Connect starts
 * fresh.
 */
using UnityEngine;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;
using Sfs2X;
using Sfs2X.Core;
using System;
using System.Reflection;
using Sfs2X.Util;
using Sfs2X.Logging;

using Sfs2X.Protocol;
using Sfs2X.Protocol.Serialization;
using Sfs2X.Protocol.Serialization.DefaultSerializer;
using Sfs2X.Entities;
using Sfs2X.Entities.Variables;
using Newtonsoft.Json;
using Sfs2X.Requests.Buddylist;

public class NetworkEngine : Singleton<NetworkEngine>
{
    public event Action<BaseEvent> BaseListenerEvent;
    public event Action<BaseEvent> BuddyListenerEvent;
    public SmartFox sfs { get; private set; }
    public static bool IsConnect { get { return Instance.sfs.IsConnected; } }
    private DateTime lastRequestTime = DateTime.Now;
    private DateTime lastResponseTime = DateTime.Now;
    void Awake()
    {
        InitServer();
    }
    void InitServer()
    {
        sfs = new SmartFox();
        // With ThreadSafeMode on, events are queued until ProcessEvents runs in Update.
        sfs.ThreadSafeMode = true;
        RegisterAllEventHander();
    }
    /// <summary>
    /// Reflection makes every public static field of SFSEvent and SFSBuddyEvent an event type, with
    /// the field's value as the type string. Each type gets one of the two dispatch handlers.
    /// </summary>
    void RegisterAllEventHander()
    {
        BindingFlags eventFlags = BindingFlags.Static | BindingFlags.Public;
        FieldInfo[] eventFields = Utility.GetFieldInfo(typeof(SFSEvent), eventFlags);
        foreach (FieldInfo f in eventFields)
        {
            sfs.AddEventListener(f.GetValue(null).ToString(), ProcessBaseEventHandler);
        }
        BindingFlags buddyEventFlags = BindingFlags.Static | BindingFlags.Public;
        FieldInfo[] buddyEventFields = Utility.GetFieldInfo(typeof(SFSBuddyEvent), buddyEventFlags);
        foreach (FieldInfo f in buddyEventFields)
        {
            sfs.AddEventListener(f.GetValue(null).ToString(), ProcessBuddyEventHandler);
        }
    }
    /// <summary>
    /// GameManager handles the event before the client is replaced, so its CONNECTION_LOST logic,
    /// including LoadLevel to Login, runs against the old instance.
    /// </summary>
    void ProcessBaseEventHandler(BaseEvent evt)
    {
        lastResponseTime = DateTime.Now;
        Singleton<GameManager>.Instance.OnBaseEventPatch(evt);
        if(evt.Type ==SFSEvent.CONNECTION_LOST)
        {
            sfs.RemoveAllEventListeners();
            sfs = new SmartFox();
            sfs.ThreadSafeMode = true;
            RegisterAllEventHander();
        }
		if(evt.Type ==SFSEvent.CONNECTION_RESUME){
			Utility.ShowErrorLog("CONNECTION_RESUME..........");
		}
    }
    void ProcessBuddyEventHandler(BaseEvent evt)
    {
        if (BuddyListenerEvent != null)
        {
            BuddyListenerEvent(evt);
        }
    }
    /// <summary>
    /// The port is fixed at 9933, while the host and zone come from GameManager.serverCurrent,
    /// which must not be null.
    /// </summary>
    public void Connect()
    {
        ConfigData config = new ConfigData();
        config.Host = Singleton<GameManager>.Instance.serverCurrent.serverAddress;
        config.Port = 9933;
        config.Zone = Singleton<GameManager>.Instance.serverCurrent.serverZone;
        sfs.Connect(config); 
    }
    public void Reconnect()
    {
        InitServer();
        Connect();
    }
    /// <summary>
    /// Does nothing unless connected. Otherwise it marks the new server current, disconnects and
    /// waits for DisconnectRealtime. The one-shot OnDisConnect then unsubscribes itself and calls
    /// LoginManager.LoginCache.
    /// </summary>
    public void ChangeServer(ServerGameModel serverModel)
    {
        if(sfs.IsConnected)
        {
            ManagerSingleton<EventDispatcher>.Instance.DisconnectRealtime += OnDisConnect;
            Singleton<GameManager>.Instance.ChangeServer(serverModel);
            sfs.Disconnect();
        }
    }
    void OnDisConnect()
    {
        ManagerSingleton<EventDispatcher>.Instance.DisconnectRealtime -= OnDisConnect;
        ManagerSingleton<LoginManager>.Instance.LoginCache();
    }
    public void Disconnect()
    {
        if (sfs.IsConnected)
        {
            sfs.Disconnect();
        }
    }
    public override void OnDestroy()
    {
        Utility.ShowDebugLog("Network Engine Destroy");
        sfs.RemoveAllEventListeners();
        sfs.Disconnect();
        base.OnDestroy();
    }
    /// <summary>
    /// Example: if the last request was at t=0, a ping goes out on the first frame after 50 s, and
    /// SendMessage restamps the time so only one ping is sent. The 70 s check runs whether or not
    /// the client is connected and stops once the scene is Login.
    /// </summary>
    void Update()
    {
        if(sfs!=null)
        sfs.ProcessEvents();
        if (sfs != null && sfs.IsConnected)
        {
            if ((DateTime.Now - lastRequestTime).TotalSeconds >= 50) //seconds
            {
                SendExtentionRequest(new CommandRequest((byte)PluginRequest.PING_PONG));
            }
        }
        if(GameManager.CurrentScene != ESceneName.Login)
        {
            if ((DateTime.Now - lastResponseTime).TotalSeconds >= 70) //seconds
            {
                Utility.ShowErrorLog("Calling force disconnect......");
                UIManager.Instance.ShowMessage("Bạn đã bị mất kết nối tới máy chủ!");
                Singleton<GameManager>.Instance.LoadLevel(ESceneName.Login);
            }
        }
    }
    /// <summary>
    /// The time is stamped before sending, so a request that throws still delays the next ping.
    /// </summary>
    public static void SendMessage(IRequest request)
    {
        Utility.ShowDebugLog("Calling request " + request);
        if (NetworkEngine.Instance != null)
        {
            NetworkEngine.Instance.lastRequestTime = DateTime.Now;
            NetworkEngine.Instance.sfs.Send(request);
        }
    }
    /// <summary>
    /// Non-gameplay commands go to the zone-level extension named "pluginRequest" with no target
    /// room.
    /// </summary>
    public static void SendExtentionRequest(IClientRequest request)
    {
        Utility.ShowDebugLog("SendExtentionRequest:" + SFSDataModelFactory.GetSfsObjectString(request.getSFSObject()));
        NetworkEngine.SendMessage(new ExtensionRequest("pluginRequest", request.getSFSObject()));
    }
    /// <summary>
    /// The extension name is the GAME enum name and the target is GameManager.room, so both must
    /// already be set by LoadLevel and ROOM_JOIN.
    /// </summary>
    public static void SendGamePlayExtensionRequest(IClientRequest request)
    {
        Utility.ShowDebugLog(Singleton<GameManager>.Instance.room + " SendGamePlayExtensionRequest:" + SFSDataModelFactory.GetSfsObjectString(request.getSFSObject()));
        NetworkEngine.SendMessage(new ExtensionRequest(Singleton<GameManager>.Instance.GAME.ToString(), request.getSFSObject(), Singleton<GameManager>.Instance.room));
    }
    /// <summary>
    /// The log shows roomMiniGame, but the request goes to the room passed in.
    /// </summary>
    public static void SendMiniGameExtensionRequest(string name,IClientRequest request, Room room)
    {
        Utility.ShowDebugLog(Singleton<GameManager>.Instance.roomMiniGame + " SendMiniGameExtensionRequest:" + SFSDataModelFactory.GetSfsObjectString(request.getSFSObject()));
        NetworkEngine.SendMessage(new ExtensionRequest(name, request.getSFSObject(), room));
    }
    public Room getCurrentRoom()
    {
        return null;
    }
    private void OnApplicationQuit()
    {
        if (sfs.IsConnected)
        {
            sfs.Disconnect();
        }
    }
}
