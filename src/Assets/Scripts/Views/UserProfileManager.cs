/*
 * Holds the profile currently being viewed and sends requests about it: a Gate notification
 * carrying that user, a game-play extension request built from its username, and an add-friend
 * HTTP form posted with the local player's username and access token. SetData has to run first,
 * since every other method reads user.
 */
using System.Collections;
using System.Collections.Generic;
using MVC.entrance.gate;
using UnityEngine;

public class UserProfileManager : ManagerSingleton<UserProfileManager>
{
    public UserInfo user
    {
        get;
        set;
    }

    public void SetData(UserInfo _user)
    {
        this.user = _user;

    }

    public void GetDataUser()
    {
        Gate.instance.sendNotification(47u, user);
    }

    public void OnClickUser()
    {
        NetworkEngine.SendGamePlayExtensionRequest(new KichUser(this.user.username));
    }

    public void OnClickAddFriend()
    {
        WWWForm request = new WWWForm();
        request.AddField("username", GameManager.Instance.userInfo.username);
        request.AddField("accesstoken", GameManager.Instance.userInfo.accessToken);
        request.AddField("friend", this.user.username);

        Utility.ShowDebugLog(GameManager.Instance.userInfo.username + " & " + user.username);

        // The reply goes to OnAuthentication, which only logs on success and does nothing when the
        // request fails.
        ServerWeb.HttpSimpleAuthentication(ServerWeb.URL_ADD_FRIEND, request, OnAuthentication);
    }

    public void OnAuthentication(bool isDone, WWW response, IDictionary json)
    {
        if (isDone)
        {
            Utility.ShowDebugLog("Send add friend");
        }
    }
}
