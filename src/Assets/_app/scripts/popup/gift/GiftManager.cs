/*
 * Sends the gift-screen web requests through ServerWeb.HttpSimpleAuthentication and turns the
 * replies into Gate notifications or messages. The card list, item list and exchange history
 * follow one pattern: on success the DATA array is sent as ListCard, ListItem or ExchangeHistory,
 * and on failure a generic error message is shown. GetMobileCard posts the user's credentials with
 * the chosen card type and amount and shows a waiting indicator. OnGetMobileCard closes that
 * indicator and shows either the redeemed card's details or the server's message.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using UnityEngine;

public class GiftManager : ManagerSingleton<GiftManager>
{
    public void GetListCard()
    {
        ServerWeb.HttpSimpleAuthentication(ServerWeb.URL_LIST_MOBILE_CARD, null, OnGetListMobileCard);
    }
    void OnGetListMobileCard(bool isDone, WWW response, IDictionary json)
    {

        if (isDone)
        {
            // If the reply has no DATA key, nothing is sent and no message is shown. A DATA value
            // that is not an ArrayList is sent as null.
            if (json.Contains(ServerWeb.DATA))
            {
                ArrayList array = json[ServerWeb.DATA] as ArrayList;
                MVC.entrance.gate.Gate.instance.sendNotification(NotifyConst.ListCard, array);
            }
        }
        else
        {
            UIManager.Instance.ShowMessage("Có lỗi xảy ra. Vui lòng thử lại sau!");
        }

    }

    public void GetListItem()
    {
        ServerWeb.HttpSimpleAuthentication(ServerWeb.URL_LIST_ITEM_INFO, null, OnGetListItem);
    }
    void OnGetListItem(bool isDone, WWW response, IDictionary json)
    {
        if (isDone)
        {
            if (json.Contains(ServerWeb.DATA))
            {
                ArrayList array = json[ServerWeb.DATA] as ArrayList;
                MVC.entrance.gate.Gate.instance.sendNotification(NotifyConst.ListItem, array);
            }
        }
        else
        {
            UIManager.Instance.ShowMessage("Có lỗi xảy ra. Vui lòng thử lại sau!");
        }
    }

    public void GetMobileCard(string card_type,string amount)
    {
        WWWForm form = new WWWForm();
        // The username and accesstoken come from GameManager's userInfo, and cp comes from its
        // stt, all read at call time.
        form.AddField("username", Singleton<GameManager>.Instance.userInfo.username);
        form.AddField("card_type", card_type);
        form.AddField("amount", amount);
        form.AddField("accesstoken", Singleton<GameManager>.Instance.userInfo.accessToken);
        form.AddField("cp", Singleton<GameManager>.Instance.stt.cp);
        // OnGetMobileCard closes this indicator before anything else, whether or not the request
        // succeeded.
        UIManager.Instance.showWaitting(string.Empty, null);
        ServerWeb.HttpSimpleAuthentication(ServerWeb.URL_MOBILE_CARD, form, OnGetMobileCard, new object[0]);
        
    }
    void OnGetMobileCard(bool isDone, WWW response, IDictionary json)
    {
        Utility.ShowDebugLog(json.ToString());
        UIManager.Instance.closeWaitting();
        // When isDone is false, the only effect is the closed indicator, because no error message
        // is shown here.
        if (isDone)
        {
            if (json.Contains(ServerWeb.DATA))
            {
                Hashtable info = json[ServerWeb.DATA] as Hashtable;
                // If DATA is not a Hashtable, the server's MSG text is shown instead.
                if(info !=null)
                {
                    MobileCardModel model = new MobileCardModel();
                    model.card_id = info["card_id"].ToString();
                    model.pin = info["card_pin"].ToString();
                    model.seri = info["card_serial"].ToString();
                    model.type = info["card_type"].ToString();
                    // The expiry date is parsed with the vi-VN culture. The model is used here
                    // only to build the message.
                    model.expiredate = Utility.Convert.StringToTime(info["card_expiredate"].ToString(), "vi-VN");

                    string strMessage = string.Empty;
                    // Any status other than "confirm_success" is reported as repeated exchanges in
                    // one day that are waiting for admin confirmation.
                    if ("confirm_success".Equals(info["status"].ToString()))
                    {
                        strMessage = "Bạn đã đổi thẻ thành công!\n";
                    }
                    else
                    {
                        strMessage = "Bạn đã đổi thẻ nhiều lần trong ngày. Hãy đợi xác nhận từ Admin!\n";
                    }
                    UIManager.Instance.ShowMessage(strMessage + "Loại thẻ cào: " + model.type + "\nPin: " + model.pin + "\nSerial: " + model.seri);
                }
                else
                {
                    UIManager.Instance.ShowMessage(json[ServerWeb.MSG].ToString());
                }
                
            }
        }
    }
    public void GetExchangeHistory()
    {
        Hashtable data = new Hashtable();
        data.Add("username", Singleton<GameManager>.Instance.userInfo.username);
        data.Add("accesstoken", Singleton<GameManager>.Instance.userInfo.accessToken);
        // The credentials go in the extra argument array as a Hashtable rather than in a form, so
        // the form argument is null.
        ServerWeb.HttpSimpleAuthentication(ServerWeb.URL_EXCHANGE_HISTORY, null, OnGetExchangeHistory,new object[] {data});
    }
    void OnGetExchangeHistory(bool isDone, WWW response, IDictionary json)
    {
        if (isDone)
        {
            if (json.Contains(ServerWeb.DATA))
            {
                ArrayList array = json[ServerWeb.DATA] as ArrayList;
                MVC.entrance.gate.Gate.instance.sendNotification(NotifyConst.ExchangeHistory, array);
            }
        }
        else
        {
            UIManager.Instance.ShowMessage("Có lỗi xảy ra. Vui lòng thử lại sau!");
        }
    }

}
