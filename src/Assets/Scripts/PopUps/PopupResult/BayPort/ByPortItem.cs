/*
 * One pot offered for sale; it shows the pot's sprite and price, and clicking it sends a buy
 * notification with the pot id.
 */
using UnityEngine;
using UnityEngine.UI;
using MVC.entrance.gate;
using MVC.interfaces;

public class ByPortItem : MonoBehaviour
{
    public Image spPort;
    public Text moneyPort;
    public Button btnByPort;

    public int portId;
    // Use this for initialization
    void Start()
    {
        // The listener reads portId at click time, so a later SetData call still changes which id
        // is sent.
        btnByPort.onClick.AddListener(() => {
            Gate.instance.sendNotification(NotificationEvent.ByPotPot, portId);
        });
    }

    public void SetData(int id, Sprite sp, long money)
    {
        portId = id;
        spPort.sprite = sp;
        moneyPort.text = money.ToString();
    }
}
