/*
 * Shows the result of a Bau Cua round: the time, the net win or loss, the amount on each slot and
 * three dice faces. Awake registers a ResultGPBauCuaMediator, which passes the finish data on to
 * ShowData. Start wires the "not display" toggle to send ChangeDisplayResult and then sends
 * GetDataResultDisplay.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using MVC.entrance.gate;
using MVC.interfaces;
using System.Collections.Generic;
using UnityEngine.Events;


public class ResultGPBauCuaView : PopupBase
{
    public Text txtDate, txtMoney;
    public Toggle tgNotDisplay;
    public ResultGPBauCuaItem[] items;
    public ResultGPBauCuaItem[] results;
    public Sprite[] spr_result;

    void Awake()
    {
        Utility.ChangeFrontInObject(gameObject);
        Gate.instance.registerMediator(new ResultGPBauCuaMediator(this, ViewMediatorID.ResultBayCayMediatorID));
    }
    public override void OnDestroy()
    {
        base.OnDestroy();
        Gate.instance.removeMediator(ViewMediatorID.ResultBayCayMediatorID);
    }
    public override string uiName
    {
        get { return "ui_result_baucua"; }
    }
    public override void Start()
    {
        base.Start();
        tgNotDisplay.onValueChanged.AddListener(delegate (bool state) {
            // Every change of the toggle is sent on with its new on/off state.
            Gate.instance.sendNotification(NotificationEvent.ChangeDisplayResult, state);
        });
        Gate.instance.sendNotification(NotificationEvent.GetDataResultDisplay);
    }
    public void ShowData(FinishViewModel model)
    {
        // The time shown is the local clock when the data arrives, not a time taken from the
        // model.
        txtDate.text = DateTime.Now.ToString("dd-MM-yyyy HH:mm:ss");
        // For example, moneyFinish -1500 shows "-" plus the chip text for 1500. Zero counts as a
        // gain and gets "+".
        txtMoney.text = (model.moneyFinish < 0 ? "-" : "+") + Utility.Convert.Chip(Mathf.Abs((float)model.moneyFinish));
        
        // Every item whose slot matches a key gets that amount. Slots with no key keep their old
        // text.
        foreach (KeyValuePair<Byte, long> item in model.slotBetting)
        {
            foreach (var data in items)
            {
                if(data.slot == item.Key)
                {
                    data.SetMoney(item.Value);
                }
            }
        }
        //show result
        results[0].GetComponent<Image>().sprite = spr_result[model.dices[0]];
        // Each dice value indexes spr_result, so it must be below the sprite count, and the model
        // needs at least three dice.
        results[1].GetComponent<Image>().sprite = spr_result[model.dices[1]];
        results[2].GetComponent<Image>().sprite = spr_result[model.dices[2]];
        
    }
}
