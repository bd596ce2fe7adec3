/*
 * Fills one row of the Phom result table from a SummaryResultPhomModel: the name, a rank label, a
 * point line and a signed money amount.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class ItemResultPhomController : MonoBehaviour
{
    public Text lbName;
    public Text lbRatting;
    public Text lbMoney;
    public Text lbDetails;

    void Awake()
    {
        Utility.ChangeFrontInObject(this.gameObject);
    }

    void Start()
    {
        lbName.gameObject.SetActive(true);
        lbRatting.gameObject.SetActive(true);
        lbMoney.gameObject.SetActive(true);
        lbDetails.gameObject.SetActive(true);
    }

    void Update()
    {
    }   

    public void SetDataItem(SummaryResultPhomModel Data, ActionFinishPhom action, bool IsBet)
    {
        lbName.text = Data.userName;

        // Ranks -1 and 1 to 4 map to fixed labels; any other value leaves a blank.
        if(Data.rank == -1)
        {
            lbRatting.text = " Thua ";
        }
        else if(Data.rank == 1)
        {
            lbRatting.text = " Nhất ";
        }
        else if (Data.rank == 2)
        {
            lbRatting.text = " Nhì ";
        }
        else if (Data.rank == 3)
        {
            lbRatting.text = " Ba ";
        }
        else if (Data.rank == 4)
        {
            lbRatting.text = " Bét ";
        }
        else
        {
            lbRatting.text = " ";
        }


        lbDetails.text = " Điểm: " + Data.point.ToString();

        // The finish action and then IsBet are applied after the rank, so IsBet overrides
        // everything. AFP_Mom appends " (Móm)" or, for rank -1, replaces the text, and AFP_U
        // forces " Thua ".
        if (action == ActionFinishPhom.AFP_Mom)
        {
            lbRatting.text = lbRatting.text + " (Móm)";
            if(Data.rank == -1)
            {
                lbRatting.text = " Thua (Móm) ";
            }
        }
        else if (action == ActionFinishPhom.AFP_U)
        {
            lbRatting.text = " Thua ";
        }

        if(IsBet)
        {
            lbRatting.text = " Bét ";
        }

        // The sign is written apart from the absolute value: -500 shows " - 500", 500 shows " +
        // 500", and 0 shows just "0".
        if (Data.moneyExchange < 0)
        {
            lbMoney.text = " - " + Math.Abs(Data.moneyExchange);
        }
        else
        {
            lbMoney.text = " + " + Math.Abs(Data.moneyExchange);
            if (Data.moneyExchange == 0)
            {
                lbMoney.text = Math.Abs(Data.moneyExchange).ToString();
            }
        }
    }
}
