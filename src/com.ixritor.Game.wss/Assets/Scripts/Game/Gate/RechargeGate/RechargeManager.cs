using System.Collections;
using MVC.entrance.gate;
using UnityEngine;

/// <summary>
/// Nạp tiền: tỉ giá thẻ cào, cú pháp nạp SMS theo nhà mạng, và các giao dịch in-app còn chờ kiểm tra.
/// </summary>
public class RechargeManager : ManagerSingleton<RechargeManager>
{
    // tỉ giá đổi thẻ cào (RechargeView lấy từ phương thức SCRATCH_CARD)
    public float exchangeRateCard;

    // trả lời của URL_GET_LIST_SMS: data = các cú pháp, telco = các nhà mạng
    public IDictionary smsData { get; private set; }

    public RechargeManager()
    {
        smsData = new Hashtable();
    }

    /// <summary>
    /// Lấy các cú pháp nạp SMS của nhà mạng rồi báo RechargeSMSView (187).
    /// </summary>
    public void GetListSMS(string telco)
    {
        Hashtable htData = new Hashtable
        {
            {"username", Singleton<GameManager>.Instance.userInfo.username},
            {"accesstoken", Singleton<GameManager>.Instance.userInfo.accessToken},
            {"telco", telco},
        };
        ServerWeb.HttpSimpleAuthentication(ServerWeb.URL_GET_LIST_SMS, null, OnGetListSMS, htData);
    }

    void OnGetListSMS(bool isDone, WWW response, IDictionary json)
    {
        if (isDone)
        {
            smsData = json;
            Gate.instance.sendNotification(187);
        }
        else
        {
            UIManager.Instance.ShowMessage("Có lỗi xảy ra. Vui lòng thử lại sau!");
        }
    }

    /// <summary>
    /// Hỏi lại dịch vụ thanh toán về một giao dịch Android còn trong danh sách chờ (IAP_CHECK_LIST).
    /// </summary>
    public void ReRequestBillingAndroid(string productId)
    {
        UM_InAppPurchaseManager billing = SA_Singleton<UM_InAppPurchaseManager>.Instance;
        if (!billing.IsInited)
        {
            billing.Init();
        }
        if (!billing.IsProductPurchased(productId))
        {
            Utility.ShowDebugLog("Billing: chưa thanh toán " + productId);
        }
    }
}
