/*
 * Fills one row of the Ba Cay result table with a name, a win or loss label, a signed chip amount
 * and a score.
 */
using UnityEngine;
using UnityEngine.UI;

public class RowItemBaCay : MonoBehaviour
{

    public Text txtTen, txtWin, txtMoney, txtScore;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SetTextValues(string ten, long money, int score)
    {
        // Only a positive amount counts as a win, so zero is shown as a loss with a minus sign.
        bool isWin = false;
        if (money > 0) isWin = true;
        txtTen.text = ten;
        txtWin.text = isWin ? "<color=#eac81c>Thắng</color>" : "<color=#13be1b>Thua</color>";
        txtMoney.text = (isWin ? "+" : "-") + Utility.Convert.Chip(Mathf.Abs((float)money));
        txtScore.text = score + string.Empty;
    }
}
