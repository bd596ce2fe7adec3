/*
 * Result popup for a finished round. Awake registers the mediator under id 9. Start wires the
 * toggle and then requests finish data, which comes back through the mediator to ShowData.
 * ShowData fills the time, total money, per-slot amounts and a result marker whose sprite depends
 * on the dice values.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class ResultGPXocDiaView : PopupBase
{

    public Text txtDate;
    public Text txtMoney;

    public Toggle tgNotDisplay;

    public ResultGPXocDiaItem[] items;

    public ResultGPXocDiaItem result;
    public Sprite red;
    public Sprite white;

    void Awake()
    {
        Utility.ChangeFrontInObject(gameObject);
        MVC.entrance.gate.Gate.instance.registerMediator(new ResultGPXocDiaMediator(this, 9u));
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        MVC.entrance.gate.Gate.instance.removeMediator(9u);
    }

    public override string uiName
    {
        get
        {
            return "ui_result_xocdia";
        }
    }

    public override void Start()
    {
        base.Start();
        tgNotDisplay.onValueChanged.AddListener((a) =>
        {
            // Forwards the toggle's new bool state as the notification body.
            MVC.entrance.gate.Gate.instance.sendNotification(GamePlayRouletteNotify.UPDATE_STATE_BUTTON_DONE, a);
        });

        MVC.entrance.gate.Gate.instance.sendNotification(GamePlayXocDiaNotify.REQUEST_FINISH_DATA_RETURN);
    }

    public void ShowData(FinishViewModel model)
    {
        txtDate.text = DateTime.Now.ToString("dd-MM-yyyy HH:mm:ss");

        txtMoney.text = model.moneyFinish.ToString();

        // Each returned slot sets the amount on every item with that slot number. Slots with no
        // item are skipped, and items with no returned slot keep their old text.
        foreach (var item in model.slotBetting)
        {
            foreach (var i in items)
            {
                if (i.slot == item.Key)
                {
                    i.SetMoney(item.Value);
                }
            }
        }

        // Counts the dice whose value is 0.
        var side = Array.FindAll<byte>(model.dices, x => x == 0);

        // An even count shows the white sprite with the count. An odd count shows red with 4 minus
        // the count. For example, one zero gives red 3, and two zeros give white 2.
        if (side.Length % 2 == 0)
        {
            result.GetComponent<Image>().sprite = white;
            result.SetMoney(side.Length);
        }
        else
        {
            result.GetComponent<Image>().sprite = red;
            result.SetMoney(4 - side.Length);
        }
    }

}
