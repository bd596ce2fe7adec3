/*
 * Runs account login in two stages: an HTTP form post (username and password, a Facebook or Google
 * token, or a new registration) returns user data with an access token, then a realtime
 * LoginRequest carries that token, and a realtime LOGIN event with a user loads the Hall scene.
 * The chosen login method is kept in PlayerPrefs so the constructor can replay it. The cache is
 * written before each HTTP request and cleared on failed replies. The hash field is shared scratch
 * space for the custom JSON form field and is cleared before each use.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Sfs2X.Core;
using Sfs2X.Entities.Data;
using Sfs2X.Entities;
using Sfs2X.Requests;
using Sfs2X.Requests.MMO;
using Sfs2X.Entities.Variables;
using SimpleJSON;

/// <summary>
/// Class handle login action and response
/// </summary>
public class LoginManager : ManagerSingleton<LoginManager>, IDisposable, IRoom {

    private string passRegister = null;

    /// <summary>
    /// Opened by OnConfirmMessage for update dialogs; while it stays empty, confirming an update
    /// dialog opens nothing.
    /// </summary>
    private string linkUpdate = string.Empty;

    /// <summary>
    /// One table reused by the register and social logins to build the custom JSON field; each user
    /// clears it first, so keys from an earlier request are not sent again.
    /// </summary>
    Hashtable hash = new Hashtable();

    /// <summary>
    /// Creating the manager at once replays any cached login, so it can start network requests as
    /// soon as it is constructed.
    /// </summary>
    public LoginManager()
    {
        LoginCache();
    }

    #region Implement Interface

    /// <summary>
    /// The login stage has no room players; this returns null, not an empty list.
    /// </summary>
    public List<IPlayer> playersInRoom
    {
        get { return null; }
    }
    #endregion

    /// <summary>
    /// Reads GameManager.Instance.userInfo, so it needs a successful HTTP login to have filled it
    /// first. The callback is null, so the server reply is ignored. With an empty device token it
    /// only logs and sends nothing.
    /// </summary>
    public void SendRegistrationId()
    {
        if (!string.IsNullOrEmpty(GameManager.Instance.deviceToken))
        {
            Utility.ShowDebugLog("Send registration Id:" + GameManager.Instance.deviceToken);
            WWWForm form = new WWWForm();
            form.AddField("username", GameManager.Instance.userInfo.username);
            form.AddField("accesstoken", GameManager.Instance.userInfo.accessToken);
            form.AddField("devtoken", GameManager.Instance.deviceId);
            form.AddField("reg_id", GameManager.Instance.deviceToken);
            form.AddField("game", "SYVITIA");
            ServerWeb.HttpSimpleAuthentication(ServerWeb.URL_PUSH_REGISTRATION_ID, form, null);
        }
        else
        {
            Utility.ShowDebugLog("Device token empty");
        }
    }

    /// <summary>
    /// Call if last time login success with cache
    /// </summary>
    public void LoginCache()
    {
        // A password login is replayed only when the username and password are both cached and the
        // cached type is "normal". A Facebook login keeps an older username cached, but because
        // the type is then "facebook" this branch is skipped.
        if (!string.IsNullOrEmpty(PlayerPrefs.GetString(Fields.Cache.SAVE_USERNAME))
            && !string.IsNullOrEmpty(PlayerPrefs.GetString(Fields.Cache.SAVE_PASSWORD))
            && PlayerPrefs.GetString(Fields.Cache.SAVE_LOGIN_TYPE, string.Empty) == "normal")
        {
            OnLoginHttp(PlayerPrefs.GetString(Fields.Cache.SAVE_USERNAME), PlayerPrefs.GetString(Fields.Cache.SAVE_PASSWORD));
        }

        // The three checks are independent, but one type value can match only one branch, so at
        // most one login starts here.
        if (PlayerPrefs.GetString(Fields.Cache.SAVE_LOGIN_TYPE, string.Empty) == "google")
        {
            OnLoginGoogle();
        }

        // The Facebook check runs only after the SDK is ready. If it is already initialised,
        // OnInitFacebook runs at once instead of from the Init callback.
        if (!Facebook.Unity.FB.IsInitialized)
        {
            // Initialize the Facebook SDK
            Facebook.Unity.FB.Init(OnInitFacebook);
        }
        else
        {
            OnInitFacebook();
        }
    }

    void OnInitFacebook()
    {
        if (PlayerPrefs.GetString(Fields.Cache.SAVE_LOGIN_TYPE) == "facebook")
        {
            OnLoginFacebook();
        }
    }

    /// <summary>
    /// Only eMustUpdate and eUpdate confirmations open linkUpdate; every other dialog type is
    /// ignored here.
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

    /// <summary>
    /// Login http
    /// </summary>
    /// <param name="userName"></param>
    /// <param name="password"></param>
    public void OnLoginHttp(string userName, string password)
    {
        // The waiting overlay stays up until a later step closes it: a failed HTTP reply, a failed
        // connection, or a realtime LOGIN or LOGIN_ERROR event.
        UIManager.Instance.showWaitting("Đang đăng nhập");
        WWWForm form = new WWWForm();
        form.AddField("username", userName);
        form.AddField("password", password);
        form.AddField("game", "SYVITIA");
        form.AddField("cp", GameManager.Instance.stt.cp);
        form.AddField("devtoken", GameManager.Instance.deviceId);
        // The device id is sent both raw and as its SHA256 hash.
        form.AddField("hash_devtoken", Utility.Convert.SHA256(GameManager.Instance.deviceId));
        form.AddField("platform", IPSetting.Instance.GetPlatform);
		// The credentials are cached before the reply arrives. OnAuthentication deletes them again
		// on failure, so only a login the server accepted stays for LoginCache to replay.
		SaveLoginCache(
            username: userName, 
            password: password,
            loginType: "normal"
        );
        Utility.ShowDebugLog("devtoken " + GameManager.Instance.deviceId);
        ServerWeb.HttpSimpleAuthentication(ServerWeb.URL_LOGIN, form, OnAuthentication);
    }

    /// <summary>
    /// Login with facebook
    /// </summary>
    public void OnLoginFacebook()
    {
        UIManager.Instance.showWaitting("Đang đăng nhập");
        // The HTTP step waits until the SocialManager callback reports a token. Facebook and
        // Google both post to the quick register endpoint and share OnAuthentication.
        Singleton<SocialManager>.Instance.Login(SocialType.Facebook, (success, accessToken) => {
            if (success)
            {
                WWWForm form = new WWWForm();
                form.AddField("game", "SYVITIA");
                form.AddField("cp", GameManager.Instance.stt.cp);
                form.AddField("devtoken", GameManager.Instance.deviceId);
                form.AddField("platform", IPSetting.Instance.GetPlatform);
                form.AddField("socialname", "FACEBOOK");
                form.AddField("accesstoken", accessToken);
                form.AddField("hash_devtoken", Utility.Convert.SHA256(GameManager.Instance.deviceId).ToString());
                hash.Clear();
                hash.Add("partner_referer", GameManager.Instance.myReferenName);
                form.AddField("custom", JSON.JsonEncode(hash));
                // Only the login type is written. SaveLoginCache skips null arguments, so any
                // cached username and password stay and still fill the login form.
                SaveLoginCache(
                    loginType: "facebook"
                );
                ServerWeb.HttpSimpleAuthentication(ServerWeb.URl_QUICK_REGISTER, form, OnAuthentication);
            }
            else
            {
                // A failed Facebook sign-in clears the whole cache, so the next start does not try
                // Facebook again.
                ClearCacheLogin();
                UIManager.Instance.ShowMessage("Đăng nhập thất bại.");
                UIManager.Instance.closeWaitting();
            }
        });
    }

    /// <summary>
    /// Login with google
    /// </summary>
    public void OnLoginGoogle()
    {
        UIManager.Instance.showWaitting("Đang đăng nhập");
        Singleton<SocialManager>.Instance.Login(SocialType.Google, (success, accessToken) => {
            if (success)
            {
                Utility.ShowDebugLog("Call login google....");
                WWWForm form = new WWWForm();
                form.AddField("game", "SYVITIA");
                form.AddField("cp", GameManager.Instance.stt.cp);
                form.AddField("devtoken", GameManager.Instance.deviceId);
                form.AddField("platform", IPSetting.Instance.GetPlatform);
                form.AddField("socialname", "GOOGLE");
                form.AddField("accesstoken", accessToken);
                form.AddField("hash_devtoken", Utility.Convert.SHA256(GameManager.Instance.deviceId));
                hash.Clear();
                hash.Add("partner_referer", GameManager.Instance.myReferenName);
                form.AddField("custom", JSON.JsonEncode(hash));
                SaveLoginCache(
                    loginType: "google"
                );
                ServerWeb.HttpSimpleAuthentication(ServerWeb.URl_QUICK_REGISTER, form, OnAuthentication);
            }
            else {
                // This branch closes the overlay and shows a message but leaves the cached
                // "google" type in place, so LoginCache will try Google again on the next start.
                UIManager.Instance.ShowMessage("Đăng nhập không thành công!");
                UIManager.Instance.closeWaitting();
            }
        });
    }


    /// <summary>
    /// Login realtime
    /// </summary>
    public void OnLoginRealtime()
    {
        // The realtime login sends the username, an empty password and an empty zone. The access
        // token from the HTTP reply goes in the extra parameters object, so OnAuthentication or
        // OnRegisterSuccsess must have set userInfo before this call.
        Dictionary<string, object> signUpData = new Dictionary<string, object>();
        signUpData.Add("accessToken", GameManager.Instance.userInfo.accessToken);
        NetworkEngine.SendMessage(new LoginRequest(GameManager.Instance.userInfo.username, string.Empty, string.Empty, Utility.Convert.ToSFSObject(signUpData)));
        Utility.ShowDebugLog("Calling login realtime........");
        Utility.ShowDebugLog("Is connect:" + NetworkEngine.IsConnect);
    }

    /// <summary>
    /// Register account new
    /// </summary>
    /// <param name="username"></param>
    /// <param name="password"></param>
    /// <param name="repassword"></param>
    /// <param name="email"></param>
    public void OnRegister(string username, string password, string repassword, string email)
    {
        // Checks run in this order and stop at the first failure: any empty field, then a password
        // mismatch, then an invalid email. Nothing is cached or sent until all three pass.
        if (string.IsNullOrEmpty(username) || string.IsNullOrEmpty(password) || string.IsNullOrEmpty(repassword) || string.IsNullOrEmpty(email))
        {
            UIManager.Instance.ShowMessage("Các trường dữ liệu không được để trống.");
            return;
        }

        if (!password.Equals(repassword))
        {
            UIManager.Instance.ShowMessage("Hai mật khẩu không trùng nhau. Vui lòng kiểm tra lại!");
            return;
        }

        if (!Utility.Input.IsEmail(email))
        {
            UIManager.Instance.ShowMessage("Email nhập không đúng");
            return;
            
        }

        Utility.ShowErrorLog(GameManager.Instance.myReferenName + " ReferenName");
        UIManager.Instance.showWaitting("Đang đăng ký");
        WWWForm form = new WWWForm();
        form.AddField("username", username);
        form.AddField("password", password);
        form.AddField("email", email);
        form.AddField("game", "SYVITIA");
        form.AddField("cp", GameManager.Instance.stt.cp);
        form.AddField("platform", IPSetting.Instance.GetPlatform);
        form.AddField("devtoken", GameManager.Instance.deviceId);
        form.AddField("hash_devtoken", Utility.Convert.SHA256(GameManager.Instance.deviceId));
        hash.Clear();
        hash.Add("partner_referer", GameManager.Instance.myReferenName);
        form.AddField("custom", JSON.JsonEncode(hash));
        // Cached as a "normal" login, so after registration the next start logs in with these
        // credentials through OnLoginHttp.
        SaveLoginCache(
            username: username,
            password: password,
            loginType: "normal"
        );
        passRegister = password;

        ServerWeb.HttpSimpleAuthentication(ServerWeb.URL_REGISTER, form, OnRegisterSuccsess);
    }

    /// <summary>
    /// The first call stores the current device id under "dvId" and returns true. Later calls
    /// return true only if the id is unchanged; for example, a stored "A" with a current id "B"
    /// returns false.
    /// </summary>
    bool CheckDeviceId()
    {
        if (PlayerPrefs.GetString("dvId") == string.Empty)
        {
            PlayerPrefs.SetString("dvId", GameManager.Instance.deviceId);
            return true;
        }
        else if (GameManager.Instance.deviceId == PlayerPrefs.GetString("dvId"))
        {
            return true;
        }
        else
            return false;
    }

    /// <summary>
    /// Handles the register reply the same way OnAuthentication handles a login reply, so a new
    /// account goes straight on to the realtime login.
    /// </summary>
    void OnRegisterSuccsess(bool isDone, WWW response, IDictionary json)
    {
        if (isDone)
        {
            // If the reply has no status key, nothing more happens here and the waiting overlay
            // stays open.
            if (json.Contains(ServerWeb.STATUS))
            {
                if (int.Parse(json[ServerWeb.STATUS].ToString()) == 1)
                {
                    Hashtable data = json[ServerWeb.DATA] as Hashtable;
                    UserInfo userInfo = new UserInfo(data);
                    GameManager.Instance.userInfo = userInfo;
                    if (NetworkEngine.Instance.sfs.IsConnected)
                    {
                        OnLoginRealtime();
                    }
                    else
                    {
                        NetworkEngine.Instance.Reconnect();
                    }
                }
                else
                {
                    UIManager.Instance.closeWaitting();
                    string message = "Không thành công";
                    if (json.Contains(ServerWeb.MSG))
                    {
                        message = json[ServerWeb.MSG].ToString();
                    }
                    UIManager.Instance.ShowMessage(message);
                    Utility.ShowDebugLog("Error authen:" + message);
                    ClearCacheLogin();
                }
            }
        }
        else
        {
            UIManager.Instance.closeWaitting();
            ClearCacheLogin();
            UIManager.Instance.ShowMessage("Kết nối tới máy chủ thất bại!");
        }
    }

    /// <summary>
    /// Call back from http auth
    /// </summary>
    /// <param name="isDone"></param>
    /// <param name="response"></param>
    /// <param name="json"></param>
    void OnAuthentication(bool isDone, WWW response, IDictionary json)
    {
        // A status of 1 counts as success. Any other value closes the overlay, shows the server
        // MSG (or a default text) and clears the cache. A failed request does the same with a
        // connection message.
        if (isDone)
        {
            if (json.Contains(ServerWeb.STATUS))
            {
                // The status is read through ToString and int.Parse, so both the number 1 and the
                // string "1" count as success.
                if (int.Parse(json[ServerWeb.STATUS].ToString()) == 1)
                {
                    Hashtable data = json[ServerWeb.DATA] as Hashtable;
                    UserInfo userInfo = new UserInfo(data);
                    GameManager.Instance.userInfo = userInfo;
                    Utility.ShowDebugLog(" ---- accesstoke received");
                    // When the realtime socket is already connected, the login is sent now.
                    // Otherwise Reconnect is called, and the CONNECTION event in OnEventHandler
                    // sends the login once the connection succeeds.
                    if (NetworkEngine.Instance.sfs.IsConnected)
                    {
                        OnLoginRealtime();
                    }
                    else
                    {
                        NetworkEngine.Instance.Reconnect();
                    }
                }
                else
                {
                    UIManager.Instance.closeWaitting();
                    string message = "Không thành công";
                    if (json.Contains(ServerWeb.MSG))
                    {
                        message = json[ServerWeb.MSG].ToString();
                    }
                    UIManager.Instance.ShowMessage(message);
                    Utility.ShowDebugLog("Error authen:" + message);
                    ClearCacheLogin();
                }
            }
        }
        else
        {
            UIManager.Instance.closeWaitting();
            ClearCacheLogin();
            UIManager.Instance.ShowMessage("Kết nối tới máy chủ thất bại!");
        }
        
    }

    /// <summary>
    /// Handle event connect, login.
    /// </summary>
    /// <param name="evt"></param>
    public void OnEventHandler(BaseEvent evt)
    {
        // Each if is checked separately, so one event passes through only the branch that matches
        // its type.
        Utility.ShowDebugLog(" ----" + evt.ToString());
        if (evt.Type == SFSEvent.CONNECTION)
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

        // After a resumed connection the realtime login is sent again.
        if(evt.Type == SFSEvent.CONNECTION_RESUME)
        {
            OnLoginRealtime();
        }
        if (evt.Type == SFSEvent.LOGIN)
        {
            // A LOGIN event counts as success only if it carries a user. Then the overlay closes,
            // the Hall scene loads, lag monitoring starts and fromLogin is set for later code to
            // read.
            if (evt.Params.Contains(Fields.SFSItem.USER))
            {
                UIManager.Instance.closeWaitting();
                User user = (User)evt.Params[Fields.SFSItem.USER];
                UserInfo userInfo = new UserInfo();
                userInfo.acc_id = user.Id;
                userInfo.username = user.Name;

                GameManager.Instance.LoadLevel(ESceneName.Hall);
                
                NetworkEngine.Instance.sfs.EnableLagMonitor(true);
                GameManager.Instance.fromLogin = true;
            }
            else
            {
                UIManager.Instance.closeWaitting();
                UIManager.Instance.ShowMessage("Đăng nhập không thành công!");
            }
        }

        if (evt.Type == SFSEvent.LOGIN_ERROR)
        {
            UIManager.Instance.closeWaitting();
            // The server's errorMessage is shown as it arrives.
            UIManager.Instance.ShowMessage((string)evt.Params["errorMessage"]);
        }
    }

    public void OnJoinZoom(Room room)
    {
        GameManager.Instance.LoadLevel(ESceneName.Hall);
    }

    /// <summary>
    /// Each argument is written only when it is non-empty, so a call leaves the other keys as they
    /// were. For example, passing only loginType "facebook" changes the type and keeps a cached
    /// username.
    /// </summary>
    void SaveLoginCache(string username = null, string password = null, string loginType = null)
    {
        if (!string.IsNullOrEmpty(username))
        {
            PlayerPrefs.SetString(Fields.Cache.SAVE_USERNAME, username);
        }

        if (!string.IsNullOrEmpty(password))
        {
            PlayerPrefs.SetString(Fields.Cache.SAVE_PASSWORD, password);
        }

        if (!string.IsNullOrEmpty(loginType))
        {
            PlayerPrefs.SetString(Fields.Cache.SAVE_LOGIN_TYPE, loginType);
        }
    }

    /// <summary>
    /// Deletes all three keys, so no login of any type is replayed by LoginCache afterwards.
    /// </summary>
    void ClearCacheLogin()
    {
        PlayerPrefs.DeleteKey(Fields.Cache.SAVE_LOGIN_TYPE);
        PlayerPrefs.DeleteKey(Fields.Cache.SAVE_USERNAME);
        PlayerPrefs.DeleteKey(Fields.Cache.SAVE_PASSWORD);
    }

    #region Implement from IDisposable
    public void Dispose()
    {
    } 
    #endregion
}
