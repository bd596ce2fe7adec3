/*
 * Fills one row of a roulette result list: SetData writes the slot id, the bet formatted by
 * Utility.Convert.Chip, the ratio and the result amount into labels, and shows the result image
 * only when _result is true.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResultRouletteItem : MonoBehaviour {

    public Text lblSlost;
    public Text lblMoneyBet;
    public Text lblratio;
    public Text lblMoneyResult;
    public Image result;
    public int idre;


    void Start ()
    {
	
	}

    void Update ()
    {
	
	}

    public void SetData(string id, string moneyBet, string Ratio, string moneyResult, bool _result)
    {
        lblSlost.text = id.ToString();
        lblMoneyBet.text = Utility.Convert.Chip(moneyBet);
        lblratio.text = Ratio;         
        lblMoneyResult.text = moneyResult;
        result.gameObject.SetActive(_result);
    }
}
