/*
 * Carrier button in the SMS recharge view. SetData stores the card type and shows it upper-cased.
 * A click sends notification 259 with that type, which RechargeSMSMediator handles.
 */
using UnityEngine;
using UnityEngine.UI;
using MVC.entrance.gate;

public class RechargeMobileTypeItem : MonoBehaviour
{
    [HideInInspector]
    public string typeCard;
    public Text txtTitle;
    public float ratio;
    public GameObject obj;

	// Use this for initialization
	void Start ()
    {
        obj.SetActive(false);
        GetComponent<Button>().onClick.AddListener(() =>
        {
            // A click before SetData, or with an empty type, does nothing.
            if (!string.IsNullOrEmpty(typeCard))
            {
                Gate.instance.sendNotification(259, typeCard);
            }
        });
    }
	
    public void SetData(string type)
    {
        typeCard = type;
        txtTitle.text = type.ToUpper();
    }
}
