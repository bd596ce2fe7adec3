/*
 * Handles Facebook, SMS and email invitations, Facebook sharing and invite codes for the logged-in
 * user. Each public Facebook action runs directly when FB reports a login; otherwise it logs in
 * through SocialManager first. GetInviteContent fills in the SMS, Facebook and email texts from
 * the server. InviteSMS and InviteEmail do nothing until that has happened, and OnInviteFriend
 * sends whatever facebookInvite holds. Server calls carry the username and access token from
 * GameManager, and a STATUS of "1" is read as success. The invite code is fetched once, kept in
 * inviteCode, and reused after that.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using Facebook.Unity;
using MVC.entrance.gate;

public partial class InviteFriendManager : ManagerSingleton<InviteFriendManager>
{
    public InviteFriendManager()
    {
        // Initializes the Facebook SDK when the singleton is constructed, unless it is already
        // initialized.
        if (!Facebook.Unity.FB.IsInitialized)
        {
            Facebook.Unity.FB.Init();
        }
    }

    /// <summary>
    /// These three texts are filled by GetInviteContent and stay empty until then.
    /// </summary>
    private string msgInvite = string.Empty;
    private string emailInvite = string.Empty;
    private string facebookInvite = string.Empty;
    /// <summary>
    /// Holds the invite code once fetched; an empty value means it has not been fetched yet.
    /// </summary>
    public string inviteCode = string.Empty;

    public void InviteFacebook()
    {
        if (Facebook.Unity.FB.IsLoggedIn)
        {
            OnInviteFriend();
        }
        else
        {
            // After a successful login the callback repeats the action; a failed login only shows
            // a message.
            Singleton<SocialManager>.Instance.Login(SocialType.Facebook, (bool isSuccess, string accesstoken) =>
            {
                if (isSuccess)
                {
                    OnInviteFriend();
                }
                else
                {
                    UIManager.Instance.ShowMessage("Đăng nhập facebook không thành công!");
                }
            });
        }
    }
    public void LikeFacebook()
    {
        if (Facebook.Unity.FB.IsLoggedIn)
        {
            OnLikeFacebook();
        }
        else
        {
            Singleton<SocialManager>.Instance.Login(SocialType.Facebook, (bool isSuccess, string accesstoken) =>
            {
                if (isSuccess)
                {
                    OnLikeFacebook();
                }
                else
                {
                    UIManager.Instance.ShowMessage("Đăng nhập facebook không thành công!");
                }
            });
        }
    }
    public void ShareFacebook()
    {
        if (Facebook.Unity.FB.IsLoggedIn)
        {
            OnShareFacebook();
        }
        else
        {
            Singleton<SocialManager>.Instance.Login(SocialType.Facebook, (bool isSuccess, string accesstoken) =>
            {
                if (isSuccess)
                {
                    OnShareFacebook();
                }
                else
                {
                    UIManager.Instance.ShowMessage("Đăng nhập facebook không thành công!");
                }
            });
        }
    }

    private void OnInviteFriend()
    {
        // No preset recipients, filters or exclusions, at most 100 recipients, empty data, and a
        // fixed dialog title.
        FB.AppRequest(
        facebookInvite,
        null,
        null,
        null,
        100,
        string.Empty,
        "Syvitia",
        appRequestCallback
        );
    }

    void appRequestCallback(IAppRequestResult result)
    {
        string to = string.Empty;
        // Joins recipient ids with commas, so ids 11 and 22 give "11,22". A null To counts as no
        // recipients.
        foreach (string item in result.To ?? new string[0])
        {
            if (string.IsNullOrEmpty(to))
            {
                to += item;
            }
            else
            {
                to += ',' + item;
            }
        }
        // Nothing is reported to the server when no recipient was chosen.
        if (!string.IsNullOrEmpty(to))
        {
            Utility.ShowDebugLog("To:" + to);
            WWWForm form = new WWWForm();
            form.AddField("username", Singleton<GameManager>.Instance.userInfo.username);
            form.AddField("accesstoken", Singleton<GameManager>.Instance.userInfo.accessToken);
            form.AddField("request_id", result.RequestID);
            form.AddField("recipient_ids", to);
            ServerWeb.HttpSimpleAuthentication(ServerWeb.URL_INVITE_FACEBOOK,
                form,
               delegate(bool isDone, WWW response, IDictionary json)
               {
                   if (isDone)
                   {
                       // Only a success status shows a confirmation; any other status is silent.
                       if (json[ServerWeb.STATUS].ToString() == "1")
                       {
                           UIManager.Instance.ShowMessage("Gửi yêu cầu thành công!");
                       }
                   }
                   else
                   {
                       UIManager.Instance.ShowMessage("Có lỗi xảy ra!");
                   }
               }
            );
        }
    }

    public void InviteSMS()
    {
        // Does nothing until GetInviteContent has supplied the SMS text.
        if (!string.IsNullOrEmpty(msgInvite))
        {
            Utility.ShowDebugLog("Calling send sms:" + msgInvite);
            SA_Singleton<UM_Composer>.Instance.showSMSComposer(msgInvite, new string[] { " " });
        }
    }

    public void InviteEmail()
    {
        Utility.ShowDebugLog("email CONTENT:" + emailInvite);
        // Does nothing until GetInviteContent has supplied the email text.
        if (!string.IsNullOrEmpty(emailInvite))
        {
            Utility.ShowDebugLog("Calling send email:" + emailInvite);
            SA_Singleton<UM_Composer>.Instance.showEmailComposer(string.Empty, string.Empty, emailInvite);
        }
    }

    public void GetInviteCode()
    {
        if (string.IsNullOrEmpty(this.inviteCode))
        {
            Hashtable htData = new Hashtable
            {
                {"username", Singleton<GameManager>.Instance.userInfo.username},
                {"accesstoken", Singleton<GameManager>.Instance.userInfo.accessToken},
            };
            // No form is sent here; the username and token travel in the trailing htData argument
            // instead.
            ServerWeb.HttpSimpleAuthentication(ServerWeb.URL_GET_INVITECODE, null,
                delegate(bool isDone, WWW response, IDictionary json)
                {
                    if (isDone)
                    {
                        if (json[ServerWeb.STATUS].ToString() == "1")
                        {
                            // Stored so that later calls answer from memory through the else
                            // branch without a request.
                            this.inviteCode = json[ServerWeb.DATA].ToString();
                            Gate.instance.sendNotification(NotificationList.RESPONSE_INVITE_CODE, this.inviteCode);
                        }
                    }
                    else
                    {
                        UIManager.Instance.ShowMessage("Có lỗi xảy ra!");
                    }
                }, htData);
        }
        else
        {
            // A cached code is still delivered as a notification, so listeners receive the same
            // message either way.
            Gate.instance.sendNotification(NotificationList.RESPONSE_INVITE_CODE, this.inviteCode);
        }
    }

    public void ConfirmInviteCode(string code)
    {
        // Empty codes are ignored without a request. A successful confirmation is silent.
        if (!string.IsNullOrEmpty(code))
        {
            WWWForm form = new WWWForm();
            form.AddField("username", Singleton<GameManager>.Instance.userInfo.username);
            form.AddField("accesstoken", Singleton<GameManager>.Instance.userInfo.accessToken);
            form.AddField("invite_code", code);
            ServerWeb.HttpSimpleAuthentication(ServerWeb.URL_CONFIRM_INVITE_CODE, form,
               delegate(bool isDone, WWW response, IDictionary json)
               {
                   if (!isDone)
                   {
                       UIManager.Instance.ShowMessage("Có lỗi xảy ra!");
                   }
                   else if (json[ServerWeb.STATUS].ToString() != "1")
                   {
                       // A status other than "1" shows the server's MSG text.
                       UIManager.Instance.ShowMessage(json[ServerWeb.MSG].ToString());
                   }
               });
        }
    }

    public void GetInviteContent()
    {
        // Refetches while either the SMS or the email text is missing; the Facebook text is not
        // checked.
        if (string.IsNullOrEmpty(msgInvite) || string.IsNullOrEmpty(emailInvite))
        {
            ServerWeb.HttpSimpleAuthentication(ServerWeb.URL_GET_INVITE_CONTENT, null, delegate(bool isDone, WWW response, System.Collections.IDictionary json)
            {
                // A failed request or a missing DATA array leaves nothing to loop over, so the
                // fields keep their previous values.
                ArrayList arrayData = isDone ? json[ServerWeb.DATA] as ArrayList : null;
                foreach (System.Object data in arrayData ?? new ArrayList())
                {
                    // Each element may carry any subset of the three keys, and later elements
                    // overwrite earlier ones.
                    Hashtable hashData = data as Hashtable;
                    if (hashData.ContainsKey("invite_friend_content_sms"))
                    {
                        msgInvite = hashData["invite_friend_content_sms"].ToString();
                    }
                    if (hashData.ContainsKey("invite_friend_content_facebook"))
                    {
                        facebookInvite = hashData["invite_friend_content_facebook"].ToString();
                    }
                    if (hashData.ContainsKey("invite_friend_content_email"))
                    {
                        emailInvite = hashData["invite_friend_content_email"].ToString();
                    }
                }
            });
        }
    }

    private void OnShareFacebook()
    {
        // Fetches the share parameters without a form. The same URL is later posted to with
        // credentials by sendShareFacebookSuccessToServer.
        ServerWeb.HttpSimpleAuthentication(ServerWeb.URL_FACEBOOK_SHARE, null, delegate(bool isDone, WWW response, IDictionary json)
        {
            if (isDone)
            {
                if (json[ServerWeb.STATUS].ToString() == "1")
                {
                    Hashtable hashFacebookShare = json[ServerWeb.DATA] as Hashtable;
                    if (hashFacebookShare != null)
                    {

                        System.Uri imageLink = null;
                        System.Uri shareLink = null;
                        string comment = string.Empty;
                        string title = string.Empty;
                        // A missing or empty link stays null and no Uri is built. A non-empty link
                        // that is malformed makes the Uri constructor throw.
                        if (hashFacebookShare.ContainsKey("image_link") && !string.IsNullOrEmpty(hashFacebookShare["image_link"].ToString()))
                        {
                            imageLink = new System.Uri(hashFacebookShare["image_link"].ToString());
                        }
                        if (hashFacebookShare.ContainsKey("share_link") && !string.IsNullOrEmpty(hashFacebookShare["share_link"].ToString()))
                        {
                            shareLink = new System.Uri(hashFacebookShare["share_link"].ToString());
                        }
                        if (hashFacebookShare.ContainsKey("comment"))
                        {
                            comment = hashFacebookShare["comment"].ToString();
                        }
                        if (hashFacebookShare.ContainsKey("title"))
                        {
                            title = hashFacebookShare["title"].ToString();
                        }
                        // Passes an empty recipient id, uses the title for both link name and
                        // caption, the comment as the description and the image as the picture,
                        // with no media source.
                        FB.FeedShare(
                            string.Empty,
                            shareLink,
                            title,
                            title,
                            comment,
                            imageLink,
                            string.Empty,
                            shareFacebookCallback
                        );
                    }
                }
                else if (json[ServerWeb.STATUS].ToString() != "0")
                {
                    if (json.Contains(ServerWeb.MSG))
                    {
                        UIManager.Instance.ShowMessage(json[ServerWeb.MSG].ToString());
                    }
                }
                else
                {
                    UIManager.Instance.ShowMessage("Có lỗi xảy ra vui lòng thử lại!");
                }
            }
            else
            {
                UIManager.Instance.ShowMessage("Có lỗi xảy ra vui lòng thử lại!");
            }
        });
    }

    void shareFacebookCallback(IShareResult result)
    {
        // A cancelled or failed share shows an error. Any other result, with or without a post id,
        // is reported to the server.
        if (result.Cancelled
            || !string.IsNullOrEmpty(result.Error))
        {
            UIManager.Instance.ShowMessage("Có lỗi xảy ra vui lòng thử lại!");
        }
        else if (!string.IsNullOrEmpty(result.PostId))
        {
            sendShareFacebookSuccessToServer();
        }
        else
        {
            sendShareFacebookSuccessToServer();
        }
    }

    /// <summary>
    /// Reports a completed share by posting credentials to the share URL. Only failures produce a
    /// message.
    /// </summary>
    private void sendShareFacebookSuccessToServer()
    {
        WWWForm form = new WWWForm();
        form.AddField("username", Singleton<GameManager>.Instance.userInfo.username);
        form.AddField("accesstoken", Singleton<GameManager>.Instance.userInfo.accessToken);
        ServerWeb.HttpSimpleAuthentication(ServerWeb.URL_FACEBOOK_SHARE, form, delegate(bool isDone, WWW response, IDictionary json)
        {
            if (isDone)
            {
                if (json[ServerWeb.STATUS].ToString() != "1")
                {
                    UIManager.Instance.ShowMessage(json[ServerWeb.MSG].ToString());
                }
            }
            else
            {
                UIManager.Instance.ShowMessage("Có lỗi xảy ra vui lòng thử lại!");
            }
        });
    }

    private void sendShareFacebookSuccessToServerInWeb(System.Uri linkShare)
    {
        WWWForm form = new WWWForm();
        form.AddField("username", Singleton<GameManager>.Instance.userInfo.username);
        form.AddField("accesstoken", Singleton<GameManager>.Instance.userInfo.accessToken);
        ServerWeb.HttpSimpleAuthentication(ServerWeb.URL_FACEBOOK_SHARE, form, delegate(bool isDone, WWW response, IDictionary json)
        {
            if (isDone)
            {
                if (json[ServerWeb.STATUS].ToString() != "1")
                {
                    UIManager.Instance.ShowMessage(json[ServerWeb.MSG].ToString());
                }
            }
            else
            {
                UIManager.Instance.ShowMessage("Có lỗi xảy ra vui lòng thử lại!");
            }
        });
    }

    void likeFacebookCallback(IAppRequestResult result)
    {
        Utility.ShowDebugLog("Like okkkkkkkkkkkkkkkkkk");
    }
}
