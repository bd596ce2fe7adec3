/*
 * Fetches the event list over HTTP. On success with a data array in the reply, it broadcasts that
 * array as notification 221, which EventMediator forwards to EventView.SetEvent; on failure it
 * shows an error message.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MVC.interfaces;
using MVC.entrance.gate;
using System;

public class EventManager : ManagerSingleton<EventManager>
{
    public void GetEvent()
    {
        ServerWeb.HttpSimpleAuthentication(ServerWeb.URL_EVENT, null, new CallBackResponse(OnGetEvent), null);
    }

    void OnGetEvent(bool isDone, WWW response, IDictionary json)
    {
        if (isDone)
        {
            if (json.Contains(ServerWeb.DATA))
            {
                Gate.instance.sendNotification(221, json[ServerWeb.DATA] as ArrayList);
            }
        }
        else
        {
            UIManager.Instance.ShowMessage("Có lỗi xảy ra. Vui lòng thử lại sau!");
        }
    }
}
