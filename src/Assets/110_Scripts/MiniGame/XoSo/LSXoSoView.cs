/*
 * Shows a popup listing the player's lottery bets for one day, with buttons that step the date
 * back or forward. A date change stores the new day, asks XoSoManager to fetch that day's history,
 * and disables the pressed button. ShowHistory then clears the list, rebuilds one row per entry in
 * XoSoManager.lstHistory and re-enables both buttons. currentDate starts at the moment Start runs
 * and is the base for each step.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LSXoSoView : PopupBase
{
    public GameObject itemPrefab;
    public GameObject content;
    public Text txtDate;
    public Button btnNext;
    public Button btnPre;
    /// <summary>
    /// Day whose history is on screen; each arrow press moves it by exactly one day.
    /// </summary>
    private DateTime currentDate;

    public override string uiName
    {
        get
        {
            return "ui_history_xoso";
        }
    }

    void Start()
    {
        base.Start();

        btnNext.onClick.AddListener(() =>
        {
            NextDate();
        });
        btnPre.onClick.AddListener(() =>
        {
            PreDate();
        });

        // The label and currentDate are set from DateTime.Now in two separate calls, so they come
        // from two separate readings of the clock.
        txtDate.text = "Ngày " + DateTime.Now.ToString("dd-MM-yyyy");
        currentDate = DateTime.Now;
    }

    void Update()
    {
    }

    /// <summary>
    /// Steps forward one day, but only while the new date is still earlier than now. Starting from
    /// the Start time, one day ahead is never earlier than now, so forward moves only work after
    /// stepping back.
    /// </summary>
    public void NextDate()
    {
        DateTime newDate = currentDate.AddDays(1);
        if (newDate.CompareTo(DateTime.Now) < 0)
        {
            txtDate.text = "Ngày " + newDate.ToString("dd-MM-yyyy");
            currentDate = newDate;
            ManagerSingleton<XoSoManager>.Instance.GetHistory(newDate);
            // Stays disabled until ShowHistory runs, so the button cannot be pressed again until a
            // list has been drawn.
            btnNext.interactable = false;
        }
    }

    /// <summary>
    /// Steps back one day. The same earlier-than-now check is kept, but a past date always passes
    /// it.
    /// </summary>
    public void PreDate()
    {
        DateTime newDate = currentDate.AddDays(-1);
        if (newDate.CompareTo(DateTime.Now) < 0)
        {
            txtDate.text = "Ngày " + newDate.ToString("dd-MM-yyyy");
            currentDate = newDate;
            ManagerSingleton<XoSoManager>.Instance.GetHistory(newDate);
            btnPre.interactable = false;
        }
    }

    /// <summary>
    /// Rebuilds the list from XoSoManager.lstHistory and turns both arrow buttons back on.
    /// </summary>
    public void ShowHistory()
    {
        btnNext.interactable = true;
        btnPre.interactable = true;

        // Goes backwards over the children so that each index is still valid when the child is
        // read, since Destroy only removes objects at the end of the frame.
        for (int i = content.transform.childCount - 1; i >= 0; i--)
        {
            GameObject ins = content.transform.GetChild(i).gameObject;
            Destroy(ins);
        }

        // A null list, which the manager sets when a request fails, leaves the list empty.
        if (ManagerSingleton<XoSoManager>.Instance.lstHistory != null)
        {
            for (int i = 0; i < ManagerSingleton<XoSoManager>.Instance.lstHistory.Count; i++)
            {
                Hashtable item = ManagerSingleton<XoSoManager>.Instance.lstHistory[i] as Hashtable;
                // The template is switched on so its copy starts active, then switched off again
                // after the row is placed so the template itself stays hidden.
                itemPrefab.SetActive(true);
                GameObject ins = Instantiate(itemPrefab);
                BXHItem itemScript = ins.GetComponent<BXHItem>();
                // Rows 0, 2, 4 hide bg_transparent, which gives the list alternating row
                // backgrounds.
                if (i % 2 == 0)
                {
                    itemScript.bg_transparent.SetActive(false);
                }
                itemScript.lstText[0].text = item["created_time"].ToString();
                itemScript.lstText[1].text = Utility.Convert.ChangeTextToCurrentMoney(item["bet_name"].ToString());

                ArrayList numbers = item["numbers"] as ArrayList;
                string str = string.Empty;
                if (numbers != null)
                {
                    for (int j = 0; j < numbers.Count; j++)
                    {
                        str += numbers[j].ToString() + "-";
                    }
                }
                // Drops the trailing separator: the numbers 12, 34, 56 build "12-34-56-", which
                // becomes "12-34-56". No numbers leave an empty cell.
                itemScript.lstText[2].text = str.Length > 0 ? str.Remove(str.Length - 1) : str;

                // The "IP" currency is shown under the game's current display name rather than the
                // raw code. Other currencies are shown with their code as it is.
                if ("IP".Equals(item["currency"].ToString()))
                {
                    itemScript.lstText[3].text = Utility.Convert.ChangeTextToCurrentMoney(item["amount"].ToString() + " " + Singleton<GameManager>.Instance.stt.currentNameIP);
                    // The ternary is inside the argument, so when win_amount is null the cell gets
                    // an empty string with no currency name after it.
                    itemScript.lstText[4].text = Utility.Convert.ChangeTextToCurrentMoney(item["win_amount"] == null ? string.Empty : (item["win_amount"].ToString()) + " " + Singleton<GameManager>.Instance.stt.currentNameIP);
                }
                else
                {
                    itemScript.lstText[3].text = Utility.Convert.ChangeTextToCurrentMoney(item["amount"].ToString() + " " + item["currency"].ToString());
                    itemScript.lstText[4].text = Utility.Convert.ChangeTextToCurrentMoney(item["win_amount"] == null ? string.Empty : (item["win_amount"].ToString()) + " " + item["currency"].ToString());
                }

                ins.transform.SetParent(content.transform);
                // Resets the scale after parenting so the row is not left scaled by SetParent's
                // world-space adjustment.
                ins.transform.localScale = new Vector3(1, 1, 1);

                itemPrefab.SetActive(false);
            }
        }
    }
}
