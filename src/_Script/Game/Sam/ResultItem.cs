/*
 * Fills one result row for a player with the name, a rank label, the signed chip change and an
 * optional detail line. The rank label comes from three checks in a row against the model's
 * winners, winner and loser, and each check can overwrite the one before. Any action whose source
 * is this player then clears the label again.
 */
using UnityEngine;
using UnityEngine.UI;
public class ResultItem : MonoBehaviour {

    public Text txtName;
    public Text txtRatting;
    public Text txtMoney;
    public Text txtDetails;
    /// <summary>
    /// Only THANG_TRANG (0) and SAM_THANH_CONG (16) are matched by CheckShowDescreption; every
    /// other id falls to its default.
    /// </summary>
    enum CheckIdFinish
    {
        THANG_TRANG=0,           
        THUA_DEM_LA=13,           
        SAM_THANH_CONG=16,
        SAM_THAT_BAI=17,          
        DEN_LANG_THOI_2=18,
        DEN_BAO=19
    }
    void Awake()
    {
        Utility.ChangeFrontInObject(this.gameObject);
    }
    void Start()
    {


    }
    public void SetValue(SummaryTLMN sumMary,ActionResultTLMN[] action, FinishTLMNModel model)
    {
        txtName.text = sumMary.userName;
        txtRatting.color = Color.yellow;
        if (model.winners != null)
        {
            // On a match, break keeps "Nhất"; an empty winners array leaves the text unchanged.
            for (int i = 0; i < model.winners.Length; i++)
            {

                if (sumMary.userName == model.winners[i])
                {

                    txtRatting.text = "Nhất";
                    break;
                }
                else
                {
                    txtRatting.text = string.Empty;
                }
            }
        }
        if (model.winner!=null)
        {
            if (sumMary.userName==model.winner)
            {

                txtRatting.text = "Nhất";
            }
            else
            {
                txtRatting.text = string.Empty;
            }
        }
        // When a loser is set, every player except the loser gets "Nhất", replacing the earlier
        // results; for example, with loser "B", row "A" shows "Nhất".
        if (model.loser!=null)
        {
            if (sumMary.userName != model.loser)
            {

                txtRatting.text = "Nhất";
            }
            else
            {
                txtRatting.text = string.Empty;
            }
        }
        
        // Example: -500 becomes "-" plus Chip(500); zero shows "+".
        txtMoney.text = (sumMary.moneyExchange < 0 ? "-" : "+") + Utility.Convert.Chip(Mathf.Abs(sumMary.moneyExchange));
        // For action ids 0 and 16 the detail shows when this player is the target, otherwise when
        // this player is the source; a later matching action overwrites an earlier one's text.
        foreach (ActionResultTLMN act in action)
        {
            if (CheckShowDescreption(act.action))
            {
                if (act.targetPlayer.Equals(sumMary.userName))
                {
                    txtDetails.gameObject.SetActive(true);
                    txtDetails.text = act.description;
                }
            }
            else
            {
                if (act.sourcePlayer.Equals(sumMary.userName))
                {
                    txtDetails.gameObject.SetActive(true);
                    txtDetails.text = act.description;
                }
            }
            // This check runs for every action regardless of its id.
            if (act.sourcePlayer.Equals(sumMary.userName))
            {
               
                txtRatting.text = string.Empty;
            }
        }

    }
    /// <summary>
    /// Casting an unlisted int to the enum is legal and reaches default, returning false.
    /// </summary>
    bool CheckShowDescreption(int id)
    {
        switch ((CheckIdFinish)id)
        {
            case CheckIdFinish.THANG_TRANG:
                return true;
            case CheckIdFinish.SAM_THANH_CONG:
                return true;
            default:
                return false;
        }
    }
    void Update()
    {


    }

}
