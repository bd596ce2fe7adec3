/*
 * Wraps the game's web API calls. The static URL properties append an endpoint name to urlBase,
 * and each request runs as a coroutine on the singleton instance. Request builds either a GET
 * query or a POST and waits for the answer. It then turns the JSON into nested Hashtable and
 * ArrayList values through ToObject and calls the callback whether or not the call succeeded.
 * DownloadImage follows the same path for textures, without parsing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using UnityEngine;

public delegate void CallBackResponse(bool isDone, WWW response, IDictionary json);
public delegate void CallBackDownloadImage(Texture texture);

/// <summary>
/// Gọi web API của game. Mọi URL dựng trên urlBase (một thiết lập; danh sách server trả về api_sv.url để đổi nó).
/// </summary>
public class ServerWeb : Singleton<ServerWeb>
{
    public const string DATA = "data";
    public const string STATUS = "status";
    public const string MSG = "msg";

    /// <summary>
    /// This stays empty until setUrlBase runs, so a URL read before then is only the endpoint name.
    /// </summary>
    public static string urlBase = string.Empty;

    /// <summary>
    /// Each property concatenates on every read, so a later setUrlBase changes every URL read after
    /// it, with nothing cached to reset.
    /// </summary>
    public static string URL_ADD_FRIEND { get { return urlBase + "add_friend"; } }
    public static string URL_BET_XOSO { get { return urlBase + "bet_xoso"; } }
    public static string URL_CHANGE_PASSWORD { get { return urlBase + "change_password"; } }
    public static string URL_CHICKEN_CODE { get { return urlBase + "chicken_code"; } }
    public static string URL_CHICKEN_FUND { get { return urlBase + "chicken_fund"; } }
    public static string URL_CONFIRM_INVITE_CODE { get { return urlBase + "confirm_invite_code"; } }
    public static string URL_CONFIRM_REQUEST_FRIEND { get { return urlBase + "confirm_request_friend"; } }
    public static string URL_EVENT { get { return urlBase + "event"; } }
    public static string URL_EXCHANGE_HISTORY { get { return urlBase + "exchange_history"; } }
    public static string URL_FACEBOOK_SHARE { get { return urlBase + "facebook_share"; } }
    public static string URL_FRIEND_LIST { get { return urlBase + "friend_list"; } }
    public static string URL_GET_ACCOUNT_INFO { get { return urlBase + "get_account_info"; } }
    public static string URL_GET_BET_LIST_XOSO { get { return urlBase + "get_bet_list_xoso"; } }
    public static string URL_GET_CODE_ACTIVE_EMAIL { get { return urlBase + "get_code_active_email"; } }
    public static string URL_GET_CONTACT_INFO { get { return urlBase + "get_contact_info"; } }
    public static string URL_GET_DS_DAILY { get { return urlBase + "get_ds_daily"; } }
    public static string URL_GET_HISTORY_XOSO { get { return urlBase + "get_history_xoso"; } }
    public static string URL_GET_INVITECODE { get { return urlBase + "get_invitecode"; } }
    public static string URL_GET_INVITE_CONTENT { get { return urlBase + "get_invite_content"; } }
    public static string URL_GET_LIST_BANNER { get { return urlBase + "get_list_banner"; } }
    public static string URL_GET_LIST_SMS { get { return urlBase + "get_list_sms"; } }
    public static string URL_GET_LOCAL_PUSH { get { return urlBase + "get_local_push"; } }
    public static string URL_GET_MINIPOKER_JAR { get { return urlBase + "get_minipoker_jar"; } }
    public static string URL_GET_MINIPOKER_TOP { get { return urlBase + "get_minipoker_top"; } }
    public static string URL_GET_PB { get { return urlBase + "get_pb"; } }
    public static string URL_GET_RESULT_XOSO { get { return urlBase + "get_result_xoso"; } }
    public static string URL_GET_SERVER_LIST { get { return urlBase + "get_server_list"; } }
    public static string URL_GET_TAIXIU_DAILYTOP { get { return urlBase + "get_taixiu_dailytop"; } }
    public static string URL_GET_TEMPLE_SMS { get { return urlBase + "get_temple_sms"; } }
    public static string URL_GET_TOP_TYPE { get { return urlBase + "get_top_type"; } }
    public static string URL_GET_TRANFER_LOG { get { return urlBase + "get_tranfer_log"; } }
    public static string URL_GET_XOSO_TYPE { get { return urlBase + "get_xoso_type"; } }
    public static string URL_HELP { get { return urlBase + "help"; } }
    public static string URL_HELP_GAME { get { return urlBase + "help_game"; } }
    public static string URL_INVITE_FACEBOOK { get { return urlBase + "invite_facebook"; } }
    public static string URL_LIST_ITEM_INFO { get { return urlBase + "list_item_info"; } }
    public static string URL_LIST_MOBILE_CARD { get { return urlBase + "list_mobile_card"; } }
    public static string URL_LOGIN { get { return urlBase + "login"; } }
    public static string URL_MOBILE_CARD { get { return urlBase + "mobile_card"; } }
    public static string URL_PUSH_REGISTRATION_ID { get { return urlBase + "push_registration_id"; } }
    public static string URL_REGISTER { get { return urlBase + "register"; } }
    public static string URL_REQUEST_FRIEND_LIST { get { return urlBase + "request_friend_list"; } }
    public static string URL_UPDATE_INFO { get { return urlBase + "update_info"; } }
    public static string URL_UPLOAD_AVATAR { get { return urlBase + "upload_avatar"; } }
    public static string URl_QUICK_REGISTER { get { return urlBase + "quick_register"; } }

    public static void setUrlBase(string url)
    {
        // Adds the trailing slash the endpoint names need: a base ending in "api" becomes "api/",
        // and one already ending in a slash stays as it is. A null url throws here.
        urlBase = url.EndsWith("/") ? url : url + "/";
    }

    /// <summary>
    /// POST form nếu có, nếu không thì GET với các tham số (Hashtable đầu tiên trong getParams);
    /// trả JSON đã giải mã thành Hashtable/ArrayList. isDone = false khi lỗi mạng hoặc trả về không phải JSON.
    /// </summary>
    public static void HttpSimpleAuthentication(string url, WWWForm form, CallBackResponse callback = null, params object[] getParams)
    {
        // Returns at once; the callback runs later, when the coroutine finishes.
        Instance.StartCoroutine(Request(url, form, callback, getParams));
    }

    static IEnumerator Request(string url, WWWForm form, CallBackResponse callback, object[] getParams)
    {
        WWW www;
        // A form makes this a POST, and getParams are then ignored.
        if (form != null)
        {
            www = new WWW(url, form);
        }
        else
        {
            // Only getParams[0] is used, and only when it is a dictionary; any other argument
            // leaves the url unchanged.
            if (getParams != null && getParams.Length > 0 && getParams[0] is IDictionary)
            {
                List<string> query = new List<string>();
                foreach (DictionaryEntry item in (IDictionary)getParams[0])
                {
                    // Keys and values are URL-escaped, and a null value becomes an empty string,
                    // so {name: null} sends "name=".
                    query.Add(WWW.EscapeURL(item.Key.ToString()) + "=" + WWW.EscapeURL(item.Value == null ? "" : item.Value.ToString()));
                }
                // Joins with & when the url already has a query: "list?page=1" plus {size: 10}
                // gives "list?page=1&size=10". The pair order follows the dictionary's
                // enumeration, which a Hashtable does not fix.
                url += (url.Contains("?") ? "&" : "?") + string.Join("&", query.ToArray());
            }
            www = new WWW(url);
        }
        yield return www;
        IDictionary json = null;
        // An empty error means the transfer succeeded; only then is the body parsed.
        if (string.IsNullOrEmpty(www.error))
        {
            try
            {
                // A body that parses to anything other than an object leaves json null through the
                // as cast.
                json = ToObject(JToken.Parse(www.text)) as IDictionary;
            }
            catch (Exception e)
            {
                // Parse errors are logged and swallowed, so the callback still runs, with isDone
                // false.
                Utility.ShowErrorLog(url + " : " + e.Message);
            }
        }
        else
        {
            Utility.ShowErrorLog(url + " : " + www.error);
        }
        if (callback != null)
        {
            // isDone comes from json alone, so a successful transfer with an unusable body reports
            // false.
            callback(json != null, www, json);
        }
    }

    /// <summary>
    /// Converts a parsed token recursively: objects become Hashtable, arrays become ArrayList, JSON
    /// null becomes null, and any other value becomes its boxed value. For example,
    /// {"status":1,"data":[{"a":"x"}]} gives a Hashtable whose status is the long 1 and whose data
    /// is an ArrayList holding one Hashtable.
    /// </summary>
    static object ToObject(JToken token)
    {
        switch (token.Type)
        {
            case JTokenType.Object:
                Hashtable table = new Hashtable();
                foreach (JProperty property in ((JObject)token).Properties())
                {
                    table[property.Name] = ToObject(property.Value);
                }
                return table;
            case JTokenType.Array:
                ArrayList list = new ArrayList();
                foreach (JToken item in (JArray)token)
                {
                    list.Add(ToObject(item));
                }
                return list;
            case JTokenType.Null:
                return null;
            default:
                // Integers come back as long and decimals as double, so callers must cast to those
                // types.
                return ((JValue)token).Value;
        }
    }

    /// <summary>
    /// Tải ảnh; trả về null khi lỗi.
    /// </summary>
    public static void GetImageFromUrl(string url, WWWForm form, CallBackDownloadImage callback)
    {
        Instance.StartCoroutine(DownloadImage(url, form, callback));
    }

    static IEnumerator DownloadImage(string url, WWWForm form, CallBackDownloadImage callback)
    {
        // Passing a form makes the image request a POST.
        WWW www = form == null ? new WWW(url) : new WWW(url, form);
        yield return www;
        if (callback != null)
        {
            // The callback gets null on any error, so it has to handle a missing texture.
            callback(string.IsNullOrEmpty(www.error) ? www.texture : null);
        }
    }
}
