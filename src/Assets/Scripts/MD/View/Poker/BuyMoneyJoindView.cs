/*
 * Lets the player choose how much money to bring to a poker table and send that buy-in to the
 * server. SetData sets the range and a ten-step slider. Each slider move recomputes the amount and
 * the balance that would remain. The Buy button sends the chosen amount, and the toggle writes an
 * auto-buy flag into a shared manager. The view registers its mediator under id 40 in Awake and
 * removes it in OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using MVC.entrance.gate;

public class BuyMoneyJoindView : MonoBehaviour
{
    public Button btnExit;
    public Button btnBuy;
    public Button btnCancel;
    public Button btnGiam;
    public Button btnTang;

    public Text txtMin;
    public Text txtMax;
    public Text txtMoney;
    public Text txtMoneyBuy;

    public Toggle togleAutoBuy;

    public Slider sliderBuyMoney;

    /// <summary>
    /// Money per slider step, set by SetData as (max - min) / 10 with integer division.
    /// </summary>
    private long moneyStep;
    private long min;
    private long moneyBuy;
    private long currentMoney;

    void Awake()
    {
        Utility.ChangeFrontInObject(gameObject);
        // Id 40 has to match the id removed in OnDestroy, or the mediator stays registered after
        // this view is gone.
        Gate.instance.registerMediator(new BuyMoneyJoindMediator(this, 40u));
    }

    void OnDestroy()
    {
        UIManager.Instance.closeWindow("ui_BuyMoneyJoinTable", true);
        Gate.instance.removeMediator(40u);
    }

    void Start()
    {
        btnExit.onClick.AddListener(HandExit);
        btnBuy.onClick.AddListener(BuyMoney);
        btnCancel.onClick.AddListener(HandExit);
        sliderBuyMoney.onValueChanged.AddListener(HandSliderChange);
        togleAutoBuy.onValueChanged.AddListener(HandCheckTogle);

    }

    void HandCheckTogle(bool value)
    {
        Utility.ShowErrorLog("========"+ value);
        GamePlayTLMNManager.Instance.isAutoBuyMoney = value;
    }

    void HandExit()
    {
        UIManager.Instance.closeWindow("ui_BuyMoneyJoinTable", true);
    }

    private void BuyMoney()
    {
        NetworkEngine.SendGamePlayExtensionRequest(new BuyMoneyJoindTableRequest(moneyBuy));
        // The amount is also stored on the shared GameManager, so it remains readable after this
        // window closes.
        GameManager.Instance.moneyAutoBuyPoker = moneyBuy;
    }

    void HandSliderChange(float _value)
    {
        // Maps slider positions 0..10 to amounts. With min 1000 and max 11000 the step is 1000, so
        // position 5 gives 6000. Integer division drops any remainder: with min 1000 and max 1025
        // the step is 2, and position 10 gives 1020.
        moneyBuy = moneyStep * (long)_value + min;
        txtMoneyBuy.text = Utility.Convert.Chip(moneyBuy);
        // The remaining balance is labelled with the IP currency name only when the table currency
        // is exactly "IP"; any other value uses the Xu name.
        if (GamePlayTLMNManager.Instance.currency.Equals("IP"))
        {
            txtMoney.text = Utility.Convert.Chip(currentMoney - moneyBuy) + " " + GameManager.Instance.stt.currentNameIP;
        }
        else
        {
            txtMoney.text = Utility.Convert.Chip(currentMoney - moneyBuy) + " " + GameManager.Instance.stt.currentNameXu;
        }
    }
    
    public void SetData(long _min, long _max, long _currentMoney)
    {
        min = _min;
        currentMoney = _currentMoney;
        txtMin.text = Utility.Convert.Chip(_min);
        txtMax.text = Utility.Convert.Chip(_max);
        sliderBuyMoney.value = 5;
        sliderBuyMoney.minValue = 0;
        sliderBuyMoney.maxValue = 10;
        // Computed after min is stored, because the initial amount below depends on both.
        moneyStep = (_max - _min) / 10;

        moneyBuy = moneyStep * 5 + min ;
        txtMoneyBuy.text = Utility.Convert.Chip(moneyBuy);
        if (GamePlayTLMNManager.Instance.currency.Equals("IP"))
        {
            txtMoney.text = Utility.Convert.Chip(currentMoney - moneyBuy) + " " + GameManager.Instance.stt.currentNameIP;
        }
        else
        {
            txtMoney.text = Utility.Convert.Chip(currentMoney - moneyBuy) + " " + GameManager.Instance.stt.currentNameXu;
        }
    }
}
