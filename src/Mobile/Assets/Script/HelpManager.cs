/*
 * Requests the help topic list from the server. On success it forwards the response's DATA array
 * as a RESPONSE_HELP_NAME notification, and on failure it shows an error message.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using MVC.entrance.gate;

public class HelpManager : ManagerSingleton<HelpManager>
{
    public void GetHelp()
    {
        ServerWeb.HttpSimpleAuthentication(ServerWeb.URL_HELP, null, new CallBackResponse(OnGetHelp));
    }

    private void OnGetHelp(bool isDone, WWW response, System.Collections.IDictionary json)
    {
        // The wait indicator is closed for both outcomes.
        UIManager.Instance.closeWaitting();
        if (isDone)
        {
            if (json.Contains(ServerWeb.DATA))
            {
                ArrayList arrayList = json[ServerWeb.DATA] as ArrayList;
                Gate.instance.sendNotification(NotificationList.RESPONSE_HELP_NAME, arrayList);
            }
        }
        else
            UIManager.Instance.ShowMessage("Có lỗi xảy ra. Vui lòng thử lại sau!");
    }
}
