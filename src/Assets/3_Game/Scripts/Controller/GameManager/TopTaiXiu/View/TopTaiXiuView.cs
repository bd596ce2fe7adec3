/*
 * Shows daily Tai Xiu leaderboards of the longest win and loss streaks for one chosen day. The
 * arrow buttons move the day, ask MiniGameTaiXiuManager for that day's top lists and lock the
 * pressed arrow. ShowTop unlocks both arrows and rebuilds the win and loss columns from the
 * manager's lists for the given currency.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class TopTaiXiuView : PopupBase
{
    public GameObject itemPrefab;

    public GameObject contentWin;
    public GameObject contentLose;


    public Text txtDate;

    public Button btnNext;
    public Button btnPre;

    private DateTime currentDate;

    public override string uiName
    {
        get
        {
            return "ui_top_taixiu";
        }
    }
    void Start()
    {
        base.Start();
        btnNext.onClick.AddListener(() => { NextDate(); });
        btnPre.onClick.AddListener(() => { PreDate(); });
        currentDate = DateTime.Now.AddDays(-1);
        txtDate.text = "Ngày " + currentDate.ToString("dd-MM-yyyy");
    }
    void Update()
    {

    }
    public void NextDate()
    {
        DateTime temp = currentDate.AddDays(1);
        // Only times before now pass. Because currentDate keeps the time of day from Start,
        // stepping forward from yesterday gives today at an earlier time, which is accepted; the
        // step after that lands on tomorrow and is refused.
        if (temp.CompareTo(DateTime.Now) < 0)
        {
            txtDate.text = "Ngày " + temp.ToString("dd-MM-yyyy");
            currentDate = temp;
            GamePlayBase<MiniGameTaiXiuManager>.Instance.GetTop(temp);
            // The pressed arrow stays disabled until ShowTop re-enables it, so that arrow cannot
            // be pressed again before then.
            btnNext.interactable = false; 
        }
    }

    public void PreDate()
    {
        DateTime temp = currentDate.AddDays(-1);;
        if (temp.CompareTo(DateTime.Now) < 0)
        {
            txtDate.text = "Ngày " + temp.ToString("dd-MM-yyyy");
            currentDate = temp;
            GamePlayBase<MiniGameTaiXiuManager>.Instance.GetTop(temp);
            btnPre.interactable = false;
        }
    }

    public void ShowTop(string currency)
    {
        btnNext.interactable = true;
        btnPre.interactable = true;
        // Currency "IP" picks topWin and topLose; any other value, null included, picks the Xu
        // lists.
        if ("IP".Equals(currency))
        {
            ShowTop(contentWin, GamePlayBase<MiniGameTaiXiuManager>.Instance.topWin, "max_consecutive_win");
            ShowTop(contentLose, GamePlayBase<MiniGameTaiXiuManager>.Instance.topLose, "max_consecutive_lost");
        }
        else
        {
            ShowTop(contentWin, GamePlayBase<MiniGameTaiXiuManager>.Instance.topWinXu, "max_consecutive_win");
            ShowTop(contentLose, GamePlayBase<MiniGameTaiXiuManager>.Instance.topLoseXu, "max_consecutive_lost");
        }
    }

    public void ShowTop(GameObject parent,ArrayList array, string type)
    {
        for (int i = parent.transform.childCount - 1; i >= 0; i--)
        {
            GameObject obj = parent.transform.GetChild(i).gameObject;
            Destroy(obj);
        }
        // A null list leaves the column empty after the clear.
        if (array != null)
        {
            for (int i = 0; i < array.Count; i++)
            {
                Hashtable item = (Hashtable)array[i];

                GameObject gobj = Instantiate(itemPrefab);
                BXHItem bxh = gobj.GetComponent<BXHItem>();
                if (i % 2 == 0 && bxh.bg_transparent != null)
                {
                    bxh.bg_transparent.SetActive(false);
                }


                bxh.lstText[0].text = (i + 1) + "";
                bxh.lstText[1].text = item["username"].ToString();
                // type is the Hashtable key of the streak value, max_consecutive_win or
                // max_consecutive_lost.
                bxh.lstText[2].text = Utility.Convert.ChangeTextToCurrentMoney(item[type].ToString());
                gobj.transform.SetParent(parent.transform);
                gobj.transform.localScale = new Vector3(1, 1, 1);
            }
        }
    }
}
