/*
 * Fetches the DaiLy list over HTTP and, when the request succeeds and the reply has a DATA entry,
 * forwards it as an ArrayList through a SHOW_LIST_DAILY notification.
 */
using MVC.entrance.gate;
using MVC.interfaces;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DaiLyManager : ManagerSingleton<DaiLyManager> {
    
    public void GetListDaiLy()
    {
        ServerWeb.HttpSimpleAuthentication(ServerWeb.URL_GET_DS_DAILY, null, SetListDaiLy);
    }
    void SetListDaiLy(bool isDone,WWW response, IDictionary json)
    {
        // The waiting indicator is closed before the result is checked, so it also clears when the
        // request fails.
        UIManager.Instance.closeWaitting();
        if(isDone)
        {
            if (json.Contains(ServerWeb.DATA))
            {
                ArrayList arrDaiLy = json[ServerWeb.DATA] as ArrayList;
                Gate.instance.sendNotification(NotifyConst.SHOW_LIST_DAILY, arrDaiLy);
            }
        }
    }

}
