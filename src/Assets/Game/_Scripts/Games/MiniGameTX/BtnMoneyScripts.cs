/*
 * Backs one Tai Xiu chip button: SetData stores the chip amount and shows it in short K form, and
 * a click broadcasts that amount as a money-click notification for the Tai Xiu mediator.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using MVC.entrance.gate;

public class BtnMoneyScripts : MonoBehaviour {

    public float money;
	public Text txtMoney;
	public long valueMoney;
	void Awake() {
	}

	void Start() {
		gameObject.GetComponent<Button>().onClick.AddListener(delegate() {
			Gate.instance.sendNotification((uint)NotifyConst.NOTIFY_MINIGAME_ONCLICKMONEY_TAIXIU, valueMoney);
		});
	}
    public void SetData(long money)
    {
        valueMoney = money;
        txtMoney.text = Utility.Convert.ChipToK(valueMoney);
    }

}
