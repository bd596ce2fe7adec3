/*
 * Shows the MiniPoker play history as pages of rows. Start clones one numbered page button per 20
 * results from the shared MiniPokerManager, copies and reverses the results so the list's last
 * entry comes first, and opens page 1. Show then rebuilds the content list for the page button it
 * is given and moves the disabled state to that button.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LSView : PopupBase
{
    public GameObject itemPrefab;

    public GameObject content;

    public GameObject btnPage;

    public GameObject page;

    public Button btnFirst;

    public IList<Button> btns;

    public int currentPage;

    public List<string[]> results;

    public int max = 20;

    public override string uiName
    {
        get
        {
            return "ui_history_minipoker";
        }
    }
    // Use this for initialization
    void Start()
    {
        base.Start();
        btns = new List<Button>();
        currentPage = -1;
        btnPage.SetActive(true);
        // With 45 results, (45 - 1) / 20 = 2 gives buttons 1 to 3; with 0 results, -1 / 20
        // truncates to 0, so one button still exists and btns[0] below is valid.
        for (int i = 0; i <= (GamePlayBase<MiniPokerManager>.Instance.results.Count - 1) / 20; i++)
        {
            GameObject gobj = Instantiate(btnPage);
            gobj.transform.GetComponentInChildren<Text>().text = i + 1 + "";
            gobj.transform.SetParent(page.transform);
            gobj.transform.localScale = new Vector3(1, 1, 1);
            gobj.SetActive(true);
            btns.Add(gobj.GetComponent<Button>());
        }
        btnPage.SetActive(false);
        results = new List<string[]>(GamePlayBase<MiniPokerManager>.Instance.results);
        results.Reverse();
        Show(btns[0]);
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Show(Button btn)
    {
        // The page number is read back from the button's label text, so labels must stay plain
        // integers.
        int value = System.Convert.ToInt32(btn.gameObject.transform.GetComponentInChildren<Text>().text);
        if (currentPage != value)
        {
            for (int i = content.transform.childCount - 1; i >= 0; i--)
            {
                GameObject obj = content.transform.GetChild(i).gameObject;
                Destroy(obj);
            }
            btn.interactable = false;
            // Page 2 with max 20 covers indices 20 to 39, and the bound check stops at the end of
            // results on a short last page.
            for (int i = (value - 1) * max; i < value * max; i++)
            {
                if (i < results.Count)
                {
                    string[] item = results[i];

                    GameObject gobj = Instantiate(itemPrefab);
                    BXHItem bxh = gobj.GetComponent<BXHItem>();
                    if (i % 2 == 0)
                    {
                        bxh.bg_transparent.SetActive(false);
                    }

                    bxh.lstText[0].text = Utility.Convert.ChangeTextToCurrentMoney(item[0]);
                    bxh.lstText[1].text = Utility.Convert.ChangeTextToCurrentMoney(item[1]);
                    bxh.lstText[2].text = Utility.Convert.ChangeTextToCurrentMoney(item[2]);
                    bxh.lstText[3].text = Utility.Convert.ChangeTextToCurrentMoney(item[3]);
                    bxh.lstText[4].text = Utility.Convert.ChangeTextToCurrentMoney(item[4]);

                    gobj.transform.SetParent(content.transform);
                    gobj.transform.localScale = new Vector3(1, 1, 1);
                }
            }
            // Re-enables the previously shown page's button, since btns[n - 1] is page n; on the
            // first call currentPage is -1, so no button is touched.
            if (currentPage > 0)
            {
                btns[currentPage - 1].interactable = true;
            }

            currentPage = value;
        }


    }
}
