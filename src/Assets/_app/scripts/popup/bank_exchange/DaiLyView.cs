/*
 * Drives a popup with three tabs: the DaiLy list, a transfer form and a paged transfer history.
 * Awake registers a DaiLyMediator that OnDestroy removes by ID, so the view and the notification
 * gate are tied together only while the popup exists. Start wires the tab buttons, shows a waiting
 * indicator and sends GET_LIST_DAILY; ShowDSDaiLy then rebuilds the list rows and closes the
 * indicator. Opening the history tab calls requestTranferLog, whose callback SetLichSuChuyenKhoan
 * rebuilds the history rows and page buttons; ChuyenPage uses btns and currentPage to switch pages
 * and move the highlight.
 */
using MVC.entrance.gate;
using MVC.interfaces;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DaiLyView : PopupBase
{
    public Button btnDanhSach;
    public Button btnChuyenKhoan;
    public Button btnLichSu;
    public GameObject btnPage;
    public GameObject page;
    public GameObject dailyItemPrefab;
    public GameObject contentDanhSach;
    public GameObject tabDanhSach;
    public GameObject tabChuyenKhoan;
    public GameObject contentLichSu;
    public GameObject tabLichSu;
    public GameObject lichSuItem;
    /// <summary>
    /// Page buttons in display order; ChuyenPage indexes it with currentPage - 1, so entry i stands
    /// for page i + 1.
    /// </summary>
    public IList<Button> btns;
    /// <summary>
    /// Last page chosen through ChuyenPage; -1 until then, which makes ChuyenPage skip restoring an
    /// earlier highlight.
    /// </summary>
    public int currentPage;
    public InputField username;
    public override string uiName
    {
        get
        {
            return "ui_daily";
        }
    }
    void Awake()
    {
        Utility.ChangeFrontInObject(this.gameObject);
        Gate.instance.registerMediator(new DaiLyMediator(this));
    }

	// Use this for initialization
	public override void Start () {
        base.Start();
        // Each tab button shows its own tab, hides the other two and disables only itself, so the
        // active tab cannot be clicked again.
        btnDanhSach.onClick.AddListener(() => 
        {
            tabDanhSach.SetActive(true);
            tabChuyenKhoan.SetActive(false);
            tabLichSu.SetActive(false);
            btnDanhSach.interactable = false;
            btnChuyenKhoan.interactable = true;
            btnLichSu.interactable = true;
        });
        btnChuyenKhoan.onClick.AddListener(() =>
        {
            tabDanhSach.SetActive(false);
            tabChuyenKhoan.SetActive(true);
            tabLichSu.SetActive(false);
            btnDanhSach.interactable = true;
            btnChuyenKhoan.interactable = false;
            btnLichSu.interactable = true;
        });
        btnLichSu.onClick.AddListener(() =>
        {
            tabDanhSach.SetActive(false);
            tabChuyenKhoan.SetActive(false);
            tabLichSu.SetActive(true);
            btnDanhSach.interactable = true;
            btnChuyenKhoan.interactable = true;
            btnLichSu.interactable = false;
            // Opening the history tab always requests page 1; SetLichSuChuyenKhoan closes this
            // waiting indicator when the reply arrives.
            UIManager.Instance.showWaitting(string.Empty, null);
            requestTranferLog(1);
        });

        Gate.instance.sendNotification(NotifyConst.GET_LIST_DAILY);
        UIManager.Instance.showWaitting(string.Empty, null);
        // btns must exist before the first history reply, because SetLichSuChuyenKhoan reads
        // btns.Count.
        btns = new List<Button>();
        currentPage = -1;
	}
    public override void OnDestroy()
    {
        base.OnDestroy();
        Gate.instance.removeMediator(DaiLyMediator.ID);
    }
	// Update is called once per frame
	void Update () {
	
	}
    /// <summary>
    /// Closes the waiting indicator, destroys the rows from any earlier list and adds one row per
    /// entry. A null or empty list leaves the content empty.
    /// </summary>
    public void ShowDSDaiLy(ArrayList arrayList)
    {
        UIManager.Instance.closeWaitting();
        for (int i = contentDanhSach.transform.childCount - 1; i >= 0; i--)
        {
            GameObject child = contentDanhSach.transform.GetChild(i).gameObject;
            UnityEngine.Object.Destroy(child);
        }
        if (arrayList != null && arrayList.Count > 0)
        {
            for (int i = 0; i < arrayList.Count; i++)
            {
                // Each entry is cast to Hashtable and must hold all five keys; a missing key makes
                // ToString throw and the remaining rows are not built.
                Hashtable info = (Hashtable)arrayList[i];

                DaiLyModel model = new DaiLyModel();
                model.username = info["username"].ToString();
                model.address = info["address"].ToString();
                model.display_name = info["display_name"].ToString();
                model.fb_url = info["fb_url"].ToString();
                model.mobile = info["mobile"].ToString();
                GameObject obj = Instantiate(dailyItemPrefab);
                // Odd indices turn on the row's background Image, so rows 2, 4, 6 (i = 1, 3, 5)
                // are shaded and the rest are not.
                if (i%2 == 1)
                {
                    obj.GetComponent<Image>().enabled = true;
                }
                DaiLyItem daiLy = obj.GetComponent<DaiLyItem>();
                // Rows are numbered from 1: the first entry (i = 0) is shown as 1.
                daiLy.setData(i + 1, model);
                obj.transform.SetParent(contentDanhSach.transform);
                // Scale is reset after SetParent, because reparenting while keeping world position
                // changes the local scale.
                obj.transform.localScale = new Vector3(1, 1, 1);

            }
        }
    }
    /// <summary>
    /// Switches to the transfer tab and fills in the given username; tabLichSu and btnLichSu are
    /// left as they were.
    /// </summary>
    public void ShowChuyenKhoan(string username)
    {
        tabDanhSach.SetActive(false);
        tabChuyenKhoan.SetActive(true);
        btnDanhSach.interactable = true;
        btnChuyenKhoan.interactable = false;
        this.username.text = username;
    }
    /// <summary>
    /// Callback for requestTranferLog. It expects DATA to be a Hashtable with "items" for the rows
    /// and "page_info" for the page buttons.
    /// </summary>
    void SetLichSuChuyenKhoan(bool isDone, WWW response, IDictionary json)
    {
        UIManager.Instance.closeWaitting();
        if (isDone)
        {
            if (json.Contains(ServerWeb.DATA))
            {
                Hashtable data = json[ServerWeb.DATA] as Hashtable;
                // If "items" is absent, array is null: the old rows are still cleared and none are
                // added.
                ArrayList array = data["items"] as ArrayList;
                for (int i = contentLichSu.transform.childCount - 1; i >= 0; i--)
                {
                    GameObject child = contentLichSu.transform.GetChild(i).gameObject;
                    UnityEngine.Object.Destroy(child);
                }
                if (array != null && array.Count > 0)
                {
                    for (int i = 0; i < array.Count; i++)
                    {

                        Hashtable info = (Hashtable)array[i];

                        GameObject obj = Instantiate(lichSuItem);
                        // Same shading as in ShowDSDaiLy: only odd indices get the background.
                        if (i % 2 == 1)
                        {
                            obj.GetComponent<Image>().enabled = true;
                        }
                        LichSuChuyenTienItem item = obj.GetComponent<LichSuChuyenTienItem>();
                        item.txtDate.text = info["created_time"].ToString();
                        item.txtGhiChu.text = info["note"].ToString();
                        item.txtSotien.text = Utility.Convert.Chip(info["amount"].ToString());
                        item.txtTaiKhoan.text = info["with_acc"].ToString();
                        obj.transform.SetParent(contentLichSu.transform);
                        obj.transform.localScale = new Vector3(1, 1, 1);

                    }
                }

                // Without "page_info", the page buttons from an earlier reply stay as they are.
                Hashtable pageInfo = data["page_info"] as Hashtable;
                if(pageInfo!=null)
                {
                    // btnPage is the template for the page buttons; it is hidden again at the end
                    // of this block, so only its clones stay visible.
                    btnPage.SetActive(true);
                    ArrayList arrayPage = pageInfo["page_list"] as ArrayList;
                    if (arrayPage != null && arrayPage.Count > 0)
                    {
                        // Page buttons are rebuilt only when the page count changes. Example: 3
                        // pages and then 3 again keep the same buttons and their colors; 3 and
                        // then 4 destroys them and creates 4 new ones.
                        if (btns.Count != arrayPage.Count)
                        {
                            for (int i = page.transform.childCount - 1; i >= 0; i--)
                            {
                                GameObject child = page.transform.GetChild(i).gameObject;
                                UnityEngine.Object.Destroy(child);
                            }
                            btns.Clear();
                            for (int i = 0; i < arrayPage.Count; i++)
                            {
                                GameObject obj = Instantiate(btnPage);
                                // The label is the 1-based page number; ChuyenPage parses it back
                                // into the number it requests.
                                obj.transform.GetComponentInChildren<Text>().text = (i + 1) + "" ;
                                obj.transform.SetParent(page.transform);
                                obj.transform.localScale = new Vector3(1, 1, 1);
                                obj.SetActive(true);
                                // Unselected color; ChuyenPage turns the chosen button black and
                                // gives the previous one this color back.
                                obj.GetComponent<Image>().color = new Color(0.8f, 0.23f, 0.23f);
                                btns.Add(obj.GetComponent<Button>());

                            }
                        }
                    }
                    btnPage.SetActive(false);
                    
                }
            }
        }
    }
    /// <summary>
    /// Reads the page number from the button's label and does nothing if that page is already
    /// current. Example: currentPage 2 and a click on "3" turn button 3 black, request page 3,
    /// restore btns[1] and set currentPage to 3.
    /// </summary>
    public void ChuyenPage(Button btn)
    {
        // Convert.ToInt32 throws a FormatException on a label that is not a number; the labels set
        // in SetLichSuChuyenKhoan are digits.
        int pageNumber = Convert.ToInt32(btn.gameObject.transform.GetComponentInChildren<Text>().text);
        if (currentPage != pageNumber)
        {
            btn.gameObject.GetComponent<Image>().color = Color.black;
            requestTranferLog(pageNumber);
            if (currentPage > 0)
            {
                btns[currentPage - 1].gameObject.GetComponent<Image>().color = new Color(0.8f, 0.23f, 0.23f);
            }
            currentPage = pageNumber;
        }
    }
    /// <summary>
    /// Sends username, access token and page number as an extra argument; the reply goes to
    /// SetLichSuChuyenKhoan.
    /// </summary>
    private void requestTranferLog(int page)
    {
        Hashtable data = new Hashtable();
        data.Add("username", Singleton<GameManager>.Instance.userInfo.username);
        data.Add("accesstoken", Singleton<GameManager>.Instance.userInfo.accessToken);
        data.Add("page", page);
        ServerWeb.HttpSimpleAuthentication(ServerWeb.URL_GET_TRANFER_LOG, null, SetLichSuChuyenKhoan, new object[] { data });
    }
}
