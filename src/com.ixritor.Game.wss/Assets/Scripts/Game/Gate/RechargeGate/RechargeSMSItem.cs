/*
 * Shows one SMS recharge option. SetData stores the model and fills the fee label (with a VND
 * suffix) and the gold and syntax labels. The click listener opens the SMS composer with the
 * template formatted with the player's username, addressed to the model's code.
 */
using UnityEngine;
using UnityEngine.UI;
public class RechargeSMSItem : MonoBehaviour
{
    public RawImage imgBackground;
    public Text lblFee;
    public Text lblGold;
    public Text lblCuPhap;

    private RechargeSMSModel smsModel;

    // Use this for initialization
    void Start ()
    {
        gameObject.GetComponent<Button>().onClick.AddListener(()=> {
                Utility.ShowDebugLog(smsModel.template);
                Utility.ShowDebugLog(smsModel.code);
                // Without a template a click only logs the values; the log lines also read
                // smsModel, so SetData must have run first.
                if (smsModel.template != null)
                SA_Singleton<UM_Composer>.Instance.showSMSComposer(
                    string.Format(smsModel.template, Singleton<GameManager>.Instance.userInfo.username),
                    new string[] { smsModel.code }
                    );
            
        });
    }

    public void SetData(RechargeSMSModel model)
    {
        smsModel = model;
        lblFee.text = Utility.Convert.Chip(model.fee) + " VND";
        lblGold.text = Utility.Convert.Chip(model.gold_value);
        lblCuPhap.text = model.sms_sample;
    }
}
