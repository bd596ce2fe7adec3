/*
 * Talks to the friends web service for the signed-in player. Each public method builds a request
 * that carries the username and access token from GameManager, and a private callback handles the
 * reply. The send and confirm calls post a form and show the server's message. The two list calls
 * pass the credentials as an extra Hashtable argument and forward the returned data through the
 * Gate as a notification. A failed list request is dropped without any message.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MVC.entrance;
using MVC.entrance.gate;


public class BuddyManager : ManagerSingleton<BuddyManager> {

	#region UI
	public void SendRequestFriend(string userName)
    {
        WWWForm form = new WWWForm();
        form.AddField("username", Singleton<GameManager>.Instance.userInfo.username);
        form.AddField("accesstoken", Singleton<GameManager>.Instance.userInfo.accessToken);
        form.AddField("friend", userName);
        ServerWeb.HttpSimpleAuthentication(ServerWeb.URL_ADD_FRIEND, form, OnGetResultRequest);
    }

    /// <summary>
    /// Shows the server's MSG text only when the request completed and the reply holds that key. A
    /// completed reply without MSG shows nothing, and a failed request shows a fixed error message.
    /// </summary>
    void OnGetResultRequest(bool isDone, WWW response, IDictionary json)
    {
        if (isDone)
        {
            if (json.Contains(ServerWeb.MSG))
            {
                var msg = json[ServerWeb.MSG] as string;
                UIManager.Instance.ShowMessage(msg);
            }
        }else
        {
            UIManager.Instance.ShowMessage("Có lỗi xảy ra. Vui lòng thử lại sau!");
        }
    }

	public void GetListRequestFriend()
	{ 
		Hashtable hashtable = new Hashtable();
		hashtable.Add("username", Singleton<GameManager>.Instance.userInfo.username);
		hashtable.Add("accesstoken", Singleton<GameManager>.Instance.userInfo.accessToken);
		ServerWeb.HttpSimpleAuthentication(ServerWeb.URL_REQUEST_FRIEND_LIST, null, SetListRequestFriend, new object[] { hashtable });
	}

	/// <summary>
	/// Notifies GET_RESULT_REQUEST only when the reply has a DATA entry. The 'as' cast gives null
	/// if that entry is not an ArrayList, and the notification is still sent, carrying null.
	/// </summary>
	void SetListRequestFriend(bool isDone, WWW response, IDictionary json)
    {
        if (isDone)
        {
			if (json.Contains (ServerWeb.DATA)) {
				ArrayList array = json [ServerWeb.DATA] as ArrayList;
				Gate.instance.sendNotification ((uint)DataState.GET_RESULT_REQUEST, array);
			}
        }
    }

	public void GetListFriend()
	{ 
		Hashtable hashtable = new Hashtable();
		hashtable.Add("username", Singleton<GameManager>.Instance.userInfo.username);
		hashtable.Add("accesstoken", Singleton<GameManager>.Instance.userInfo.accessToken);
		ServerWeb.HttpSimpleAuthentication(ServerWeb.URL_FRIEND_LIST, null, SetListFriend, new object[] { hashtable });
	}

	void SetListFriend(bool isDone, WWW response, IDictionary json)
	{
		if (isDone)
		{
			if (json.Contains (ServerWeb.DATA)) {
				ArrayList array = json [ServerWeb.DATA] as ArrayList;
				Gate.instance.sendNotification ((uint)DataState.GET_FRIEND_LIST, array);
			}
		}
	}

	/// <summary>
	/// isAccept is sent unchanged as the confirm field, so the caller supplies the exact string
	/// value.
	/// </summary>
	public void ConfirmRequest(string username,string isAccept)
	{
		WWWForm form = new WWWForm();
		form.AddField("username", Singleton<GameManager>.Instance.userInfo.username);
		form.AddField("accesstoken", Singleton<GameManager>.Instance.userInfo.accessToken);
		form.AddField("friend", username);
		form.AddField("confirm",isAccept);
		ServerWeb.HttpSimpleAuthentication(ServerWeb.URL_CONFIRM_REQUEST_FRIEND, form, OnGetResultConfirm);
	}

	void OnGetResultConfirm(bool isDone, WWW response, IDictionary json)
	{
		if (isDone)
		{
			if (json.Contains(ServerWeb.MSG))
			{
				var msg = json[ServerWeb.MSG] as string;
				UIManager.Instance.ShowMessage(msg);
				// The confirm-success notification goes out only together with a server message,
				// so listeners are not told when a completed reply lacks MSG.
				Gate.instance.sendNotification ((uint)DataState.CONFIRM_FRIEND_LIST_SUCCESS);
			}
		}else
		{
			UIManager.Instance.ShowMessage("Có lỗi xảy ra. Vui lòng thử lại sau!");
		}
	}
	#endregion
}
