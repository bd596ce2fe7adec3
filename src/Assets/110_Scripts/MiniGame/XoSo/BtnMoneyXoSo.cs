/*
 * Handles a bet-amount button. SetData stores an amount and shows it abbreviated, and a click
 * sends that stored amount as a SELECT_MONEY gate notification.
 */
using System;
using MVC.entrance.gate;
using UnityEngine;
using UnityEngine.UI;

public class BtnMoneyXoSo : MonoBehaviour
{
    public Text txtMoney;
    public long valueMoney;
    public GameObject bgActive;

    void Start()
    {
        gameObject.GetComponent<Button>().onClick.AddListener(() =>
        {
            Gate.instance.sendNotification(XoSoCommand.SELECT_MONEY, valueMoney);
        });
    }

    public void SetData(long money)
    {
        valueMoney = money;
        txtMoney.text = Utility.Convert.ChipToK(valueMoney);
    }
}
