/*
 * Shows the money bet on one Bau Cua slot, as a formatted chip amount.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResultGPBauCuaItem : MonoBehaviour
{
    public int slot;
    Text txtMoney;
    void Awake()
    {
        // The label is looked up once here, so SetMoney only works after Awake has run.
        txtMoney = transform.FindChild("lblValue").GetComponent<Text>();
    }

    public void SetMoney(long money)
    {
        txtMoney.text = Utility.Convert.Chip(money);
    }

}
