/*
 * Fills one history row with the date, the card type, and pin, serial and amount on three lines.
 */
using UnityEngine;
using UnityEngine.UI;

public class HistoryItem : MonoBehaviour
{
    public Text txtDate;
    public Text txtType;
    public Text txtInfo;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SetData(string date, string type, string pin, string amount, string serial, string status)
    {
        txtDate.text = date;

        // Any status other than exactly confirm_success, including null, appends an unconfirmed
        // note to the type.
        if (!"confirm_success".Equals(status))
        {
            txtType.text = type + " (Chưa xác nhận)";
        }
        else
        {
            txtType.text = type;
        }

        txtInfo.text = "Pin: " + pin + "\nSerial: " + serial + "\nMệnh giá: " + amount;
    }
}
