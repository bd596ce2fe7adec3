/*
 * Runs the SMS recharge popup. Start passes the carrier name held by GameManager to
 * OnCarrierNameGetResult, which sends notification 186 with it, and later dropdown choices resend
 * the chosen name the same way. SetData rebuilds the carrier dropdown from RechargeManager's
 * smsData telco list. It then replaces the grid's items with one RechargeSMSItem per data entry,
 * each given a message template chosen for the current carrier. ShowMobileType only forwards to
 * SetData.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MVC.entrance.gate;
using MVC.interfaces;
using UnityEngine.UI;
using System;

public class RechargeSMSView : PopupBase
{
    public override string uiName
    {
        get
        {
            return "ui_recharge_sms";
        }
    }

    public GameObject grid, smsItem, mobileTypeItem;
    public Dropdown drdTypeSMS;
    /// <summary>
    /// Appended after the carrier names and selected when the current carrier is not among them.
    /// </summary>
    public static string MOBILE_TYPE_NAME_KHAC = "Khác";
    private ArrayList lstType;

    public string mobileType;

    void Awake()
    {
        // Registered and removed under id 19; both calls must use the same id.
        Gate.instance.registerMediator(new RechargeSMSMediator(this, 19));
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        Gate.instance.removeMediator(19);
    }

    public override void Start()
    {
        base.Start();
        OnCarrierNameGetResult(Singleton<GameManager>.Instance.carrerName);
        drdTypeSMS.onValueChanged.AddListener((int a) =>
        {
            ChoseTypeSMS(drdTypeSMS);
        });
    }

    private void ChoseTypeSMS(Dropdown target)
    {
        // Takes the name from the first Text found under the dropdown, its caption, rather than
        // from the options list.
        mobileType = target.GetComponentInChildren<Text>().text;
        OnCarrierNameGetResult(mobileType);

    }

    private void AddValueDropDow()
    {
        drdTypeSMS.options.Clear();
        lstType = new ArrayList();
        for(int i = 0;i<7;i++)
        {
            var dateNow = DateTime.Now.AddDays(-i).Date;
            drdTypeSMS.options.Add(new Dropdown.OptionData(dateNow.ToString("dd-MM-yyyy")));
            lstType.Add(dateNow);
        }
        drdTypeSMS.value = 0;
    }

    private void OnCarrierNameGetResult(string result)
    {
        // Stored before notifying because SetData later matches telcos and templates against
        // mobileType.
        mobileType = result;
        Gate.instance.sendNotification(186, mobileType);
    }

    public void ShowMobileType()
    {
        SetData();
    }

    public void SetData()
    {
        // Leaves the dropdown and grid untouched when smsData has no DATA entry.
        if (ManagerSingleton<RechargeManager>.Instance.smsData.Contains(ServerWeb.DATA))
        {
            List<RechargeSMSModel> lst = new List<RechargeSMSModel>();
            ArrayList array = ManagerSingleton<RechargeManager>.Instance.smsData[ServerWeb.DATA] as ArrayList;
            ArrayList telcos = ManagerSingleton<RechargeManager>.Instance.smsData["telco"] as ArrayList;

            drdTypeSMS.options.Clear();
            if (telcos != null)
            {
                // Starting at telcos.Count points at the "Khác" option added after the loop; e.g.
                // telcos [A, B] with mobileType C keeps index 2, selecting "Khác".
                int index = telcos.Count;
                for (int i = 0;i< telcos.Count;i++ )
                {
                    drdTypeSMS.options.Add(new Dropdown.OptionData(telcos[i].ToString()));
                    if(telcos[i].Equals(mobileType))
                    {
                        index = i;
                    }
                }
                drdTypeSMS.options.Add(new Dropdown.OptionData(MOBILE_TYPE_NAME_KHAC));
                // Changing the value fires onValueChanged, which runs ChoseTypeSMS and sends
                // notification 186 again with the caption text.
                drdTypeSMS.value = index;
            }

            if (array != null && array.Count > 0)
            {
                // Old items are removed before rebuilding so repeated calls do not stack entries.
                for (int i = grid.transform.childCount - 1; i >= 0; i--)
                {
                    GameObject item = grid.transform.GetChild(i).gameObject;
                    Destroy(item);
                }

                foreach (object obj in array)
                {
                    // Each entry must be a Hashtable with code, fee, gold_value and img; a missing
                    // key gives null from the Hashtable and ToString then throws.
                    Hashtable info = obj as Hashtable;

                    RechargeSMSModel model = new RechargeSMSModel();
                    model.code = info["code"].ToString();
                    model.fee = info["fee"].ToString();
                    model.gold_value = info["gold_value"].ToString();
                    model.img = info["img"].ToString();
                    if (info.ContainsKey("sms_sample"))
                    {
                        model.sms_sample = info["sms_sample"].ToString();
                    }
                    if (info.ContainsKey("template"))
                    {
                        model.template = info["template"].ToString();
                    }
                    if (info.ContainsKey("sms_sample"))
                    {
                        model.sms_sample = info["sms_sample"].ToString();
                    }
                    if (info.ContainsKey("templates"))
                    {
                        model.templates = info["templates"] as Hashtable;
                        // An exact key match is tried first, but the loop below overrides it.
                        if (model.templates.ContainsKey(mobileType))
                        {
                            model.template = model.templates[mobileType].ToString();
                        }
                        foreach (DictionaryEntry entry in model.templates)
                        {
                            // Case-insensitive substring match: mobileType "ABC Mobile" matches
                            // key "abc"; when several keys match, the last one enumerated wins.
                            if(mobileType.ToLower().Contains(entry.Key.ToString().ToLower()))
                            {
                                model.template = entry.Value.ToString();
                            }
                        }

                        if (model.template != null)
                        {
                            // Shows the full message and destination, e.g. template "NAP {0}",
                            // username u1 and code 1234 give 'NAP u1' gửi 1234.
                            model.sms_sample = "'"+string.Format(
                                model.template, 
                                Singleton<GameManager>.Instance.userInfo.username) + "'" + " gửi "+model.code;
                        }
                    }
                    lst.Add(model);
                }

                // Items are created in the order returned by this sort on the fee field.
                lst = Utility.CreateSortList<RechargeSMSModel>(lst, "fee", true);
                for (int i = 0; i < lst.Count; i++)
                {
                    GameObject item = GameObject.Instantiate(smsItem);
                    item.GetComponent<RechargeSMSItem>().SetData(lst[i]);
                    item.transform.SetParent(grid.transform);
                    item.SetActive(true);
                    // Scale is reset after reparenting because SetParent keeps world scale by
                    // default.
                    item.transform.localScale = new Vector3(1f, 1f, 1f);
                }
            }
            else if (drdTypeSMS.options.Count > 1)
            {
                // With no SMS entries the dropdown falls back to its first carrier, which again
                // fires onValueChanged if the value changes.
                drdTypeSMS.value = 0;
            }
        }
    }
}
