/*
 * Runs the startup network sequence: GetServerList fetches the API base URL and realtime servers,
 * then GETPB sends build, platform and cp to a version check whose handler shows a forced or
 * optional update or moves to login, and then fetches local push schedules and contact info. The
 * constructor subscribes to the shared dialog events so the update prompts can open linkUpdate or
 * continue to login. OnEventHandler reacts to realtime connection and login events, loading the
 * Hall scene after a successful login.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MVC.entrance.gate;
public class SplashManager : ManagerSingleton<SplashManager>, IDisposable, IRoom
{

    private static CallBackResponse eventForGetPB;
    private static CallBackResponse sendLogInfoGame;
    private static CallBackDownloadImage onGetVongQuay;

    /// <summary>
    /// Download link from the version response; either update confirmation opens it, and it is
    /// skipped while empty.
    /// </summary>
    public string linkUpdate = string.Empty;

    public SplashManager()
    {
        ManagerSingleton<EventDispatcher>.Instance.EventDialogConfirm += OnConfirmMessage;
        ManagerSingleton<EventDispatcher>.Instance.EventDialogCancel += OnCancelConfirm;
    }

    public List<IPlayer> playersInRoom
    {
        get
        {
            return null;
        }
    }

    /// <summary>
    /// Declining the optional update continues to login; declining any other dialog does nothing
    /// here.
    /// </summary>
    void OnCancelConfirm(eDialogSureType type)
    {
        if (type == eDialogSureType.eUpdate)
        {
            Gate.instance.sendNotification(NotifyConst.NOTIFY_SHOW_VIEW_LOGIN);
        }
    }

    /// <summary>
    /// Both the forced and the optional update confirmations open the download link when one was
    /// received.
    /// </summary>
    void OnConfirmMessage(eDialogSureType type)
    {
        if (type == eDialogSureType.eMustUpdate || type == eDialogSureType.eUpdate)
        {
            if (!string.IsNullOrEmpty(linkUpdate))
            {
                Application.OpenURL(linkUpdate);
            }
        }
    }

    public void GetServerList()
    {
        Utility.ShowErrorLog("Get server list");

            ServerWeb.HttpSimpleAuthentication(ServerWeb.URL_GET_SERVER_LIST, null, delegate (Boolean isDone, WWW response, IDictionary json)
            {
                if (isDone)
                {
                    // Only status "1" counts as success; any other status, or a failed request,
                    // shows the restart message and ends the sequence.
                    if (json[ServerWeb.STATUS].ToString() == "1")
                    {
                        Hashtable data = json[ServerWeb.DATA] as Hashtable;
                        Hashtable hsApiSV = data["api_sv"] as Hashtable;
                        string url = hsApiSV["url"].ToString();

                        // An empty url keeps the current base URL.
                        if (!string.IsNullOrEmpty(url))
                        {
                            ServerWeb.setUrlBase(url);
                        }

                        ArrayList svList = data["realtime"] as ArrayList;

                        // Each realtime entry becomes a ServerGameModel appended to
                        // GameManager.serverList.
                        for (int i = 0; i < svList.Count; i++)
                        {
                            Hashtable sv = svList[i] as Hashtable;
                            Singleton<GameManager>.Instance.serverList.Add(new ServerGameModel(sv));
                        }

                        // The version check runs only after the server list succeeded and the base
                        // URL was set.
                        GETPB();
                    }
                    else
                    {
                        UIManager.Instance.ShowMessage("Có lỗi xảy ra. Vui lòng tắt app và khởi động lại!");
                    }
                }
                else
                {

                    UIManager.Instance.ShowMessage("Có lỗi xảy ra. Vui lòng tắt app và khởi động lại!");
                }
            });
        
    }

    public void GetDataUserInfoInWebGL()
    {
    }

    public void OnLoginRealtime()
    {
    }

    public void GetServerListWebGL()
    {
    }

    /// <summary>
    /// Schedules one local notification per time value of each push entry, passing the value times
    /// 60, so 30 becomes 1800; a failed request or a status other than "1" schedules nothing.
    /// </summary>
    public void GetLocalPush()
    {

        ServerWeb.HttpSimpleAuthentication(ServerWeb.URL_GET_LOCAL_PUSH, null, delegate (Boolean isDone, WWW response, IDictionary json)
        {
            if (isDone)
            {
                if (json[ServerWeb.STATUS].ToString() == "1")
                {
                    ArrayList data = json[ServerWeb.DATA] as ArrayList;

                    foreach (object item in data)
                    {
                        Hashtable hashtable = item as Hashtable;
                        LocalPushModel locarPush = new LocalPushModel(hashtable);

                        foreach (int time in locarPush.times)
                        {
                            SA_Singleton<UM_NotificationController>.Instance.ScheduleLocalNotification(locarPush.subject, locarPush.image, time * 60);
                        }
                    }
                }
            }

        });

    }

    public void GetContact()
    {
        // Replaces GameManager.contact with a fresh model only when DATA is a Hashtable; otherwise
        // the previous contact stays.
        ServerWeb.HttpSimpleAuthentication(ServerWeb.URL_GET_CONTACT_INFO, null, delegate (Boolean isDone, WWW response, IDictionary json)
        {
            if (isDone && json[ServerWeb.DATA] is Hashtable)
            {
                Hashtable data = json[ServerWeb.DATA] as Hashtable;

                Singleton<GameManager>.Instance.contact = new ContactModel();
                Singleton<GameManager>.Instance.contact.address = data["address"].ToString();
                Singleton<GameManager>.Instance.contact.mobile = data["mobile"].ToString();
                Singleton<GameManager>.Instance.contact.email = data["email"].ToString();
                Singleton<GameManager>.Instance.contact.fb_page = data["fb_page"].ToString();
            }
        }, null);
    }

    /// <summary>
    /// Sends cp, platform and version_code from settings; the reply is handled by OnGETPhienBan.
    /// </summary>
    public void GETPB()
    {
        String buildVersion = Singleton<GameManager>.Instance.stt.buildVersion;
        String cp = Singleton<GameManager>.Instance.stt.cp;
        Hashtable data = new Hashtable();
        data.Add("cp", cp);
        data.Add("platform", IPSetting.Instance.GetPlatform);
        data.Add("version_code", buildVersion);

        ServerWeb.HttpSimpleAuthentication(ServerWeb.URL_GET_PB, null, OnGETPhienBan, data);
    }

    public void OnJoinZoom(Sfs2X.Entities.Room room)
    {
        Singleton<GameManager>.Instance.LoadLevel(ESceneName.Hall);
    }

    /// <summary>
    /// Connection success or a resumed connection calls OnLoginRealtime, a failed connection closes
    /// the waiting indicator with an error, a login carrying a user enables lag monitoring, sets
    /// fromLogin and loads Hall, and a login error shows the server's errorMessage.
    /// </summary>
    public void OnEventHandler(Sfs2X.Core.BaseEvent evt)
    {
        Utility.ShowDebugLog(" OnEventHandler - " + evt.ToString());

        if (evt.Type == Sfs2X.Core.SFSEvent.CONNECTION)
        {
            if ((bool)evt.Params["success"])
            {
                OnLoginRealtime();
            }
            else
            {
                UIManager.Instance.closeWaitting();
                UIManager.Instance.ShowMessage("Kết nối tới máy chủ thất bại!");
            }
        }

        if (evt.Type == Sfs2X.Core.SFSEvent.CONNECTION_RESUME)
        {
            OnLoginRealtime();
        }

        if (evt.Type == Sfs2X.Core.SFSEvent.LOGIN && evt.Params.Contains(Fields.SFSItem.USER))
        {
            Sfs2X.Entities.User user = (Sfs2X.Entities.User)evt.Params[Fields.SFSItem.USER];

            UserInfo userInfo = new UserInfo();
            userInfo.acc_id = user.Id;
            userInfo.username = user.Name;
            Singleton<NetworkEngine>.Instance.sfs.EnableLagMonitor(true);

            Singleton<GameManager>.Instance.fromLogin = true;

            Singleton<GameManager>.Instance.LoadLevel(ESceneName.Hall);
        }

        if (evt.Type == Sfs2X.Core.SFSEvent.LOGIN_ERROR)
        {
            UIManager.Instance.closeWaitting();
            UIManager.Instance.ShowMessage((string)evt.Params["errorMessage"]);
        }

    }

    public void Dispose()
    {
    }

    /// <summary>
    /// With DATA present, applies the currency unit and starts loading its icon, then branches on
    /// force_update: 1 opens the must-update window, 2 asks to update, any other value or a missing
    /// field goes to login. Local push and contact info are fetched in every such branch; a null
    /// DATA does neither, and a failed request asks the player to check the connection.
    /// </summary>
    void OnGETPhienBan(Boolean isDone, WWW response, IDictionary json)
    {
        if (isDone)
        {
            if (json[ServerWeb.DATA] != null)
            {
                Hashtable data = json[ServerWeb.DATA] as Hashtable;
                if (data.Contains("currency_unit"))
                {
                    Singleton<GameManager>.Instance.currency.currency_unit = data["currency_unit"].ToString();
                    ServerWeb.GetImageFromUrl(data["currency_icon"].ToString(), null, delegate (Texture texture)
                    {
                        Singleton<GameManager>.Instance.currency.currency_icon = (Texture2D)texture;
                    });
                }
                if (data.Contains("force_update") && data["force_update"] != null)
                {
                    linkUpdate = data["download_link"].ToString();
                    if (Int32.Parse(data["force_update"].ToString()) == 1)
                    {
                        UIManager.Instance.openWindow("ui_must_update");
                    }
                    else if (Int32.Parse(data["force_update"].ToString()) == 2)
                    {
                        UIManager.Instance.ShowConfirm(eDialogSureType.eUpdate, "Có phiên bản mới với nhiều cải tiến.\n Bạn có muốn cập nhật?");
                    }
                    else
                    {
                        Gate.instance.sendNotification(NotifyConst.NOTIFY_SHOW_VIEW_LOGIN);
                    }
                }
                else
                {
                    Gate.instance.sendNotification(NotifyConst.NOTIFY_SHOW_VIEW_LOGIN);
                }

                GetLocalPush();
                GetContact();
            }

        }
        else
        {
            UIManager.Instance.ShowMessage("Vui lòng kiểm tra lại đường truyền!");
        }
    }
}
