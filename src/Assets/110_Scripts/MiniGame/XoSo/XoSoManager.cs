/*
 * Holds the lottery data for the mini game and talks to the web server for it. It fetches bet
 * types, places bets, and loads the bet list, personal history and draw results. Each request runs
 * through ServerWeb.HttpSimpleAuthentication with a callback. The callback stores the reply in a
 * public field (xoso_types, lstHistory, results or time) and then sends a XoSoCommand notification
 * through Gate. Views read those fields when the notification reaches them. Messages are shown
 * through UIManager when a request or a bet fails.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using MVC.entrance.gate;
using UnityEngine;

public class XoSoManager : ManagerSingleton<XoSoManager>
{
    /// <summary>
    /// Cache of bet types. Once it is filled, GetXoSoType makes no further requests.
    /// </summary>
    public IList<XoSoType> xoso_types;
    public ArrayList lstHistory;
    /// <summary>
    /// Draw results for the last date asked of GetResult. The constructor gives it an empty table,
    /// and each response clears or replaces it.
    /// </summary>
    public Hashtable results;
    /// <summary>
    /// Seconds or units of rest_bet_time from the last type request; it is only updated when the
    /// server includes that key.
    /// </summary>
    public int time;

    public XoSoManager()
    {
        xoso_types = new List<XoSoType>();
        results = new Hashtable();
    }

    /// <summary>
    /// An empty cache triggers a request, and HIEN_THI_TYPE_XOSO is sent once the types are stored.
    /// A filled cache sends the notification at once without asking the server.
    /// </summary>
    public void GetXoSoType()
    {
        if (xoso_types.Count == 0)
        {
            ServerWeb.HttpSimpleAuthentication(ServerWeb.URL_GET_XOSO_TYPE, null, delegate (bool isDone, WWW response, IDictionary json)
            {
                if (isDone)
                {
                    if (json[ServerWeb.STATUS].ToString() == "1")
                    {
                        Hashtable dic = json[ServerWeb.DATA] as Hashtable;
                        if (dic.ContainsKey("rest_bet_time"))
                        {
                            time = Convert.ToInt32(dic["rest_bet_time"]);
                        }
                        if (dic.ContainsKey("types"))
                        {
                            ArrayList lstData = (ArrayList)dic["types"];
                            if (lstData != null)
                            {
                                for (int i = 0; i < lstData.Count; i++)
                                {
                                    Hashtable it = (Hashtable)lstData[i];
                                    XoSoType type = new XoSoType();
                                    type.id = it["id"].ToString();
                                    type.name = it["name"].ToString();
                                    type.quantity_number = Convert.ToInt32(it["quantity_number"]);
                                    // The ratio is parsed from its string form, then narrowed to
                                    // float.
                                    type.ratio = (float)Convert.ToDouble(it["ratio"].ToString());
                                    type.char_number = Convert.ToInt32(it["number_of_digit"]);
                                    xoso_types.Add(type);
                                }
                                // Only sent when a types list was present. A success reply without
                                // types, or with a null list, sends nothing and shows no message.
                                Gate.instance.sendNotification(XoSoCommand.HIEN_THI_TYPE_XOSO);
                            }
                        }
                    }
                    else
                    {
                        UIManager.Instance.ShowMessage("Có lỗi xảy ra!");
                    }
                }
                else
                {
                    UIManager.Instance.ShowMessage("Có lỗi xảy ra!");
                }
            });
        }
        else
        {
            Gate.instance.sendNotification(XoSoCommand.HIEN_THI_TYPE_XOSO);
        }
    }

    /// <summary>
    /// Posts a bet with the current user's name and access token. The amount goes as its decimal
    /// string, and the result is handled in OnBetXoSo.
    /// </summary>
    public void BetXoSo(string numbers, long money, string type_id, string currency)
    {
        WWWForm data = new WWWForm();
        data.AddField("username", Singleton<GameManager>.Instance.userInfo.username);
        data.AddField("accesstoken", Singleton<GameManager>.Instance.userInfo.accessToken);
        data.AddField("numbers", numbers);
        data.AddField("bet_type", type_id);
        data.AddField("amount", money.ToString());
        data.AddField("currency", currency);

        ServerWeb.HttpSimpleAuthentication(ServerWeb.URL_BET_XOSO, data, OnBetXoSo);
    }

    public void OnBetXoSo(bool isDone, WWW response, IDictionary json)
    {
        if (isDone)
        {
            if (json["status"].ToString() == "1")
            {
                Hashtable data = json[ServerWeb.DATA] as Hashtable;
                string userName = data["username"].ToString();
                string balance = data["balance"].ToString();

                // Defaults to "IP" when the reply names no currency. In that case neither local
                // balance field is changed, but the balance notification is still sent.
                string currency = "IP";
                if (data.ContainsKey("currency"))
                {
                    currency = data["currency"].ToString();
                    // "XU" updates the xu balance, and any other named currency updates money.
                    // Both parse the returned balance as a long.
                    if (currency.Equals("XU"))
                    {
                        Singleton<GameManager>.Instance.userInfo.xu = long.Parse(balance);
                    }
                    else
                    {
                        Singleton<GameManager>.Instance.userInfo.money = long.Parse(balance);
                    }
                }
                // The body layout is userName, balance, null, currency. XoSoMediator reads index
                // 0, 1 and 3 in that order.
                Gate.instance.sendNotification(TopCommand.UPDATE_BALANCE, new object[] { userName, balance, null, currency });
                Gate.instance.sendNotification(XoSoCommand.RESET_CUOC);
                // Skips the success message when a message window is already open, so it does not
                // stack on top of another one.
                if (!UIManager.Instance.isWindowOpen("ui_message"))
                {
                    UIManager.Instance.ShowMessage("Đặt cược thành công!");
                }
            }
            else if (json.Contains(ServerWeb.MSG))
            {
                UIManager.Instance.ShowMessage(json[ServerWeb.MSG].ToString());
            }
            else
            {
                UIManager.Instance.ShowMessage("Đặt cược thất bại!");
            }
        }
        else
        {
            UIManager.Instance.ShowMessage("Lỗi kết nối tới server. Đặt cược thất bại!");
        }
    }

    /// <summary>
    /// Sends HIEN_THI_DSCUOC with the data list on success. A failed request or a non-success
    /// status sends nothing.
    /// </summary>
    public void GetBetList()
    {
        ServerWeb.HttpSimpleAuthentication(ServerWeb.URL_GET_BET_LIST_XOSO, null, delegate (bool isDone, WWW response, IDictionary json)
        {
            if (isDone)
            {
                if (json[ServerWeb.STATUS].ToString() == "1")
                {
                    ArrayList items = json[ServerWeb.DATA] as ArrayList;
                    Gate.instance.sendNotification(XoSoCommand.HIEN_THI_DSCUOC, items);
                }
            }
        });
    }

    /// <summary>
    /// The date goes as year-month-day in digits, with the user's credentials in the extra table
    /// given to the request.
    /// </summary>
    public void GetHistory(DateTime date)
    {
        Hashtable table = new Hashtable();
        table.Add("date", date.ToString("yyyy-MM-dd"));
        table.Add("username", Singleton<GameManager>.Instance.userInfo.username);
        table.Add("accesstoken", Singleton<GameManager>.Instance.userInfo.accessToken);
        ServerWeb.HttpSimpleAuthentication(ServerWeb.URL_GET_HISTORY_XOSO, null, delegate (bool isDone, WWW response, IDictionary json)
        {
            // Cleared first, so any failure leaves lstHistory null. A success whose data is not a
            // list becomes an empty list instead. HISTORY is sent in every case, so listeners
            // always get a chance to redraw.
            lstHistory = null;
            if (isDone && json[ServerWeb.STATUS].ToString() == "1" && json.Contains(ServerWeb.DATA))
            {
                lstHistory = json[ServerWeb.DATA] as ArrayList;
                if (lstHistory == null)
                {
                    lstHistory = new ArrayList();
                }
            }
            Gate.instance.sendNotification(XoSoCommand.HISTORY);
        }, table);
    }

    /// <summary>
    /// Asks for the draw results of one date, needing no user credentials. It always ends by
    /// sending KQ_XOSO.
    /// </summary>
    public void GetResult(DateTime date)
    {
        Hashtable table = new Hashtable();
        table.Add("date", date.ToString("yyyy-MM-dd"));
        ServerWeb.HttpSimpleAuthentication(ServerWeb.URL_GET_RESULT_XOSO, null, delegate (bool isDone, WWW response, IDictionary json)
        {
            // Emptied before the status check, so a failed request leaves no results from an
            // earlier date.
            results.Clear();
            if (isDone && json[ServerWeb.STATUS].ToString() == "1" && json.Contains(ServerWeb.DATA))
            {
                results = json[ServerWeb.DATA] as Hashtable;
            }
            Gate.instance.sendNotification(XoSoCommand.KQ_XOSO);
        }, table);
    }
}
