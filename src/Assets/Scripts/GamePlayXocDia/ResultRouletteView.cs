/*
 * Builds the round-result popup. It registers its mediator in Awake and removes it on destroy. In
 * Start it sends the toggle state back to the table and requests the finish data. ShowData then
 * adds one row per pot the player bet on, plus one row for each winning pot that had no bet.
 */
using System.Collections.Generic;
using MVC.entrance.gate;
using MVC.interfaces;
using MVC;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class ResultRouletteView : PopupBase
{
    public Text lblTime;
    public Toggle tglCheck;
    public GameObject pfItemResult;
    public GameObject grid;
    public List<byte> items = new List<byte>(); 


    void Awake()
    {
        Utility.ChangeFrontInObject(gameObject);
        // The mediator is registered here and removed in OnDestroy under the same id, so only one
        // live popup can hold that id at a time.
        Gate.instance.registerMediator(new ResultrouletteMediator(this, (uint)eMediatorId.GP_ROULETTE_RESULT));
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        Gate.instance.removeMediator((uint)eMediatorId.GP_ROULETTE_RESULT);
    }

    public void OnChangeToggle(bool status)
    {


    }

    public override void Start()
    {
        base.Start();
        // Each change of the toggle sends its bool as UPDATE_STATE_BUTTON_DONE, which
        // GamePlayRouletteMediator passes to the table's UpdateDisplayFinish.
        tglCheck.onValueChanged.AddListener((a) =>
        {
            Gate.instance.sendNotification(GamePlayRouletteNotify.UPDATE_STATE_BUTTON_DONE, a);

        });
        Gate.instance.sendNotification(GamePlayXocDiaNotify.REQUEST_FINISH_DATA_RETURN);
    }

    public void ShowData(FinishViewModel model)
    {
        // items starts with every winning pot index. Each winning pot the player bet on is removed
        // from it below, so what remains are winners without a bet.
        for (int i = 0; i < model.result.potWin.Bytes.Length; i++)
        {
            items.Add(model.result.potWin.Bytes[i]);
        }

        lblTime.text = System.DateTime.Now.ToString("dd-MM-yyyy HH:mm:ss");

        

        foreach (var slot in model.slotBetting)
        {
            if (System.Array.Exists(model.result.potWin.Bytes, x => x == slot.Key))
            {
                items.Remove(slot.Key);
                GameObject item = Instantiate(pfItemResult);
                item.transform.SetParent(grid.transform);
                item.transform.localScale = new Vector3(1,1,1);
                // A winning row shows the stake times the pot ratio; for example, a bet of 100 on
                // a pot with ratio 5 shows "+500".
                long money = slot.Value*GamePlayRouletteView.instance.lstSlost[slot.Key].ratio;                
                item.GetComponent<ResultRouletteItem>().SetData(GamePlayRouletteView.instance.lstSlost[slot.Key].GetComponentInChildren<Text>().text, slot.Value.ToString(),GamePlayRouletteView.instance.lstSlost[slot.Key].ratio.ToString(), "+"+money, true);
            }
            else
            {
                GameObject item = Instantiate(pfItemResult);
                item.transform.SetParent(grid.transform);
                item.transform.localScale = new Vector3(1, 1, 1);
                // A losing row shows the stake as a loss; for example, a bet of 100 shows "-100".
                item.GetComponent<ResultRouletteItem>().SetData(GamePlayRouletteView.instance.lstSlost[slot.Key].GetComponentInChildren<Text>().text, slot.Value.ToString(), GamePlayRouletteView.instance.lstSlost[slot.Key].ratio.ToString(),
                    "-" + slot.Value, false);
            }
        }

        // Winning pots without a bet get a row with an empty stake and an empty result.
        foreach (var id in items)
        {
            GameObject item = Instantiate(pfItemResult);
            item.transform.SetParent(grid.transform);
            item.transform.localScale = new Vector3(1, 1, 1);
            item.GetComponent<ResultRouletteItem>().SetData(GamePlayRouletteView.instance.lstSlost[id].GetComponentInChildren<Text>().text, string.Empty, GamePlayRouletteView.instance.lstSlost[id].ratio.ToString(), string.Empty, true);
        }
    }

    public override string uiName
    {
        get
        {
            return UIName.RESULT_ROULETTE;
        }
    }
}
