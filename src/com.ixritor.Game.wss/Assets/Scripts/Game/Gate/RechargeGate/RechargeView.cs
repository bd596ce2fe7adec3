/*
 * Recharge popup with four payment tabs: card, SMS, coin and in-app purchase, each a button paired
 * with a content object. Awake registers RechargeMediator under id 17, which OnDestroy removes,
 * wires the buttons, picks the visible tabs from GameManager flags and opens one. Each OnClick
 * handler shows only its own content and disables only its own button, so the open tab cannot be
 * clicked again. SetPaymentList reveals RechargeTypeItem entries named by the payment methods it
 * receives and stores the card exchange rate.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using MVC.entrance.gate;
using MVC.interfaces;
using System;

public class RechargeView : PopupBase
{
    public override string uiName
    {
        get
        {
            return "ui_recharge";
        }
    }
    public Button btnNapThe, btnNapSMS, btnNapXu, btnNapIAP;
    public GameObject objNapThe, objNapSMS, objNapXu, objNapIAP;
    public List<RechargeTypeItem> listType = new List<RechargeTypeItem>();
    private bool showIAP, showSMS, showNapThe, showNapXu;

    void Awake()
    {
        // Id 17 must match the one given to removeMediator in OnDestroy.
        Gate.instance.registerMediator(new RechargeMediator(this, 17));
        btnNapThe.onClick.AddListener(OnClickNapThe);
        btnNapSMS.onClick.AddListener(OnClickNapSMS);
        btnNapXu.onClick.AddListener(OnClickNapXu);
        btnNapIAP.onClick.AddListener(OnClickNapIAP);
        // When asoi is set, only the purchase tab is offered; otherwise each tab is shown when its
        // own GameManager flag is false.
        if (!Singleton<GameManager>.Instance.asoi)
        {
            showNapXu = !Singleton<GameManager>.Instance.aitx;
            showSMS = !Singleton<GameManager>.Instance.ads;
            showNapThe = !Singleton<GameManager>.Instance.adc;
            showIAP = !Singleton<GameManager>.Instance.adi;
            // Priority is card, SMS, purchase, then coin. When every flag is set, all four buttons
            // end up hidden, yet the purchase content is still opened.
            if (showNapThe)
                OnClickNapThe();
            else if (showSMS)
                OnClickNapSMS();
            else if (showIAP)
                OnClickNapIAP();
            else if (showNapXu)
                OnClickNapXu();
            else 
                OnClickNapIAP();
        }
        else 
        {
            showIAP = true;
            showSMS = false;
            showNapThe = false;
            showNapXu = false;
            OnClickNapIAP();

        }
        CheckHiden();

    }

    private void CheckHiden()
    {
        btnNapIAP.gameObject.SetActive(showIAP);
        btnNapSMS.gameObject.SetActive(showSMS);
        btnNapThe.gameObject.SetActive(showNapThe);
        btnNapXu.gameObject.SetActive(showNapXu);           
    }

    private void OnClickNapIAP()
    {
        objNapIAP.SetActive(true);
        objNapThe.SetActive(false);
        objNapSMS.SetActive(false);
        objNapXu.SetActive(false);
        btnNapSMS.interactable = true;
        btnNapThe.interactable = true;
        btnNapXu.interactable = true;
        btnNapIAP.interactable = false;
    }
    private void OnClickNapThe()
    {
        objNapThe.SetActive(true);
        objNapSMS.SetActive(false);
        objNapXu.SetActive(false);
        objNapIAP.SetActive(false);
        btnNapIAP.interactable = true;
        btnNapSMS.interactable = true;
        btnNapThe.interactable = false;
        btnNapXu.interactable = true;
    }
    private void OnClickNapXu()
    {
        objNapThe.SetActive(false);
        objNapSMS.SetActive(false);
        objNapXu.SetActive(true);
        objNapIAP.SetActive(false);
        btnNapIAP.interactable = true;
        btnNapSMS.interactable = true;
        btnNapThe.interactable = true;
        btnNapXu.interactable = false;
    }
    private void OnClickNapSMS()
    {
        objNapThe.SetActive(false);
        objNapSMS.SetActive(true);
        objNapXu.SetActive(false);
        objNapIAP.SetActive(false);
        btnNapIAP.interactable = true;
        btnNapSMS.interactable = false;
        btnNapThe.interactable = true;
        btnNapXu.interactable = true;
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        Gate.instance.removeMediator(17);
    }

    private void CheckShowButton()
    {
    }

    public override void Start()
    {
        base.Start();
        CheckShowButton();
    }

    public void SetPaymentList(ArrayList array)
    {
        // A null list leaves every item's visibility unchanged.
        if(array != null)
        {
            foreach (object obj in array)
            {
                Hashtable info = obj as Hashtable;
                if (info.ContainsKey("method"))
                {
                    // Case-insensitive substring test of the method against each rechargeId; for
                    // example, method "SCRATCH_CARD" would match an item whose rechargeId is
                    // "card". The first match in list order wins.
                    RechargeTypeItem typeItem = listType.Find(x => info["method"].ToString().ToLower().Contains(x.rechargeId.ToLower()));
                    if (typeItem != null)
                    {
                        // Items are only shown here, never hidden, so items no method names keep
                        // whatever active state they already had.
                        typeItem.gameObject.SetActive(true);
                    }

                    // Unlike the lookup above, this check is exact and case-sensitive.
                    if ("SCRATCH_CARD".Equals(info["method"].ToString()))
                    {
                        ManagerSingleton<RechargeManager>.Instance.exchangeRateCard = (float)Convert.ToDouble(info["exchange_rate"]);
                    }
                }
                    
            }
        }
    }
}
