/*
 * Builds the MiniPoker top-winners popup. On Start, BXHView reads the ranking list held by the
 * shared MiniPokerManager and clones one BXHItem row per entry into the grid, filling its text
 * cells from keys of that entry's Hashtable.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Bxh item.
/// </summary>
public class BXHItem : MonoBehaviour
{
    public Text[] lstText;

    public GameObject bg_transparent;

    void Awake()
    {
        Utility.ChangeFrontInObject(gameObject);
    }
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}

public class BXHView : PopupBase
{
    public GameObject grid;

    public GameObject itemPref;

    public override string uiName
    {
        get
        {
            return "ui_top_minipoker";
        }
    }

    void Awake()
    {
        Utility.ChangeFrontInObject(gameObject);
    }
    // Use this for initialization
    void Start()
    {
        base.Start();
        if (GamePlayBase<MiniPokerManager>.Instance.BXH != null)
        {
            for (int i = 0; i < GamePlayBase<MiniPokerManager>.Instance.BXH.Count; i++)
            {
                Hashtable temp = (Hashtable)GamePlayBase<MiniPokerManager>.Instance.BXH[i];
                GameObject gobj = Instantiate(itemPref);
                BXHItem bxh = gobj.GetComponent<BXHItem>();
                // Even rows hide the overlay and odd rows keep it, so rows 0, 2, 4 differ from
                // rows 1, 3, 5 and the list reads as stripes.
                if (i % 2 == 0 )
                {
                    bxh.bg_transparent.SetActive(false);
                }

                // created_time is parsed with the vi-VN culture, so its text must follow that
                // culture's date format.
                System.DateTime time = Utility.Convert.StringToTime(temp["created_time"].ToString(),"vi-VN");
                bxh.lstText[0].text = Utility.Convert.TimeToStringShortDay(time);
                bxh.lstText[1].text = temp["username"].ToString();
                bxh.lstText[2].text = temp["bet"] +" "+ Utility.Convert.ChangeTextToCurrentMoney(temp["currency"].ToString());
                bxh.lstText[3].text = temp["win_amount"] + " " +Utility.Convert.ChangeTextToCurrentMoney(temp["currency"].ToString()); ;
                bxh.lstText[4].text = temp["win_type"].ToString();
                // Scale is reset to 1 after parenting because SetParent keeps world scale by
                // default, which would distort the row under a scaled grid.
                gobj.transform.SetParent(grid.transform);
                gobj.transform.localScale = new Vector3(1, 1, 1);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {

    }


}
