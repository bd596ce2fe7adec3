/*
 * Drives a popup with a friends tab and a friend requests tab. Start wires the buttons, starts the
 * spinner, creates the two username-keyed tables and asks for the friend list. GetFriendList and
 * GetListRequestFriend send a notification, show the spinner, move the btnDuocChon marker onto the
 * pressed tab and switch panels. SetFriendList and SetRequestFriendList hide the spinner, rebuild
 * their grid through addBuddyItem, refill their table and write the count into the tab labels.
 * Search and CloseSearch filter the friend grid by looking names up in listFriend.
 */
using MVC.entrance.gate;
using MVC.interfaces;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class BuddyView : PopupBase
{

    public Button btnShowUiRequestFriend;
    public Button btnSendRequest;
    public Button btnCloseUiRequestFriend;
    public Button btnGetListRequest;
    public Button btnGetAllFriend;
    public Button btnCloseSearch;
    public Button btnSearch;
    public GameObject uiRequestFriend;
    public GameObject loading;
    public GameObject gvRequestFriend;
    public GameObject gvFriend;
    public GameObject uiListFriend;
    public GameObject uiListRequest;
    public GameObject buddyItem;
    public GameObject btnDuocChon;
    public InputField inputUserName;
    public InputField inputSearch;
    /// <summary>
    /// Friend rows keyed by username; SetFriendList clears and refills it, and Search looks names
    /// up in it.
    /// </summary>
    public Hashtable listFriend;
    /// <summary>
    /// Friend request rows keyed by username; SetRequestFriendList clears and refills it.
    /// </summary>
    public Hashtable listRequestFriend;
    public bool isStart;

    public override string uiName
    {
        get
        {
            return "ui_buddy";
        }
    }
    void Awake()
    {
        Utility.ChangeFrontInObject(this.gameObject);
        // The mediator is registered here and removed by ID in OnDestroy.
        Gate.instance.registerMediator(new BuddyMediator(this));
    }

    public override void Start()
    {
        // Only the first close button is wired, to OnClose.
        this.btnClose[0].onClick.AddListener(() => { OnClose(); });
        btnShowUiRequestFriend.onClick.AddListener(() => { uiRequestFriend.SetActive(true); });
        btnCloseUiRequestFriend.onClick.AddListener(() => { uiRequestFriend.SetActive(false); });
        btnSendRequest.onClick.AddListener(() => { SendRequest(); });
        btnGetListRequest.onClick.AddListener(() => { GetListRequestFriend(); });
        btnGetAllFriend.onClick.AddListener(() => { GetFriendList(); });
        btnSearch.onClick.AddListener(() => { Search(); });
        btnCloseSearch.onClick.AddListener(() => { CloseSearch(); });
        // Spins the loading indicator around z in an endless loop; the Get methods show it and the
        // Set methods hide it.
        iTween.RotateBy(loading, iTween.Hash("z", 360, "speed", 20f, "looptype", "loop"));
        listFriend = new Hashtable();
        listRequestFriend = new Hashtable();
        // The tables are created before the first request, because SetFriendList clears
        // listFriend.
        GetFriendList();
    }
    public override void OnDestroy()
    {
        base.OnDestroy();
        Gate.instance.removeMediator(BuddyMediator.ID);
    }
    void Update()
    {

    }
    /// <summary>
    /// gửi request kết bạn
    /// </summary>
    void SendRequest()
    {
        // A non-empty name is sent as it is, without trimming, and the input panel closes; an
        // empty name only shows a message and the panel stays open.
        if (!string.IsNullOrEmpty(inputUserName.text))
        {
            Gate.instance.sendNotification(NotifyConst.SEND_REQUEST_FRIEND, inputUserName.text);
            uiRequestFriend.SetActive(false);
        }
        else
        {
            UIManager.Instance.ShowMessage("Hãy nhập tên người chơi!");
        }

    }

    /// <summary>
    /// lấy danh sách request kết bạn
    /// </summary>
    public void GetListRequestFriend()
    {
        Gate.instance.sendNotification(NotifyConst.GET_LIST_REQUEST_FRIEND);
        loading.SetActive(true);
        // btnDuocChon is reparented under the pressed tab and centered on it, so it marks the
        // active tab and repeats that tab's label.
        btnDuocChon.transform.SetParent(btnGetListRequest.transform);
        btnDuocChon.transform.localPosition = new Vector3(0, 0, 0);
        btnDuocChon.transform.FindChild("Text").GetComponent<Text>().text = "Yêu cầu kết bạn";
        uiListRequest.SetActive(true);
        uiListFriend.SetActive(false);
    }
    /// <summary>
    /// thiết lập danh sách request kết bạn
    /// </summary>
    /// <param name="arrayList"></param>
    public void SetRequestFriendList(ArrayList arrayList)
    {
        loading.SetActive(false);
        for (int i = gvRequestFriend.transform.childCount - 1; i >= 0; i--)
        {
            GameObject child = gvRequestFriend.transform.GetChild(i).gameObject;
            UnityEngine.Object.Destroy(child);
        }
        // The table is cleared together with the grid, so usernames from the previous list do not
        // stay in it.
        listRequestFriend.Clear();

        if (arrayList != null && arrayList.Count > 0)
        {

            addBuddyItem(arrayList, BuddyItem.REQUEST_FRIEND, gvRequestFriend, listRequestFriend);
        }
        string text = btnGetListRequest.transform.FindChild("Text").GetComponent<Text>().text;
        // The count comes from the list. Example: 5 requests give "(5)", and a null list gives
        // "(0)". btnDuocChon gets the same text because it sits over the active tab.
        text = "Yêu cầu kết bạn (" + (arrayList == null ? 0 : arrayList.Count) + ")";
        btnGetListRequest.transform.FindChild("Text").GetComponent<Text>().text = text;
        btnDuocChon.transform.FindChild("Text").GetComponent<Text>().text = text;
    }
    /// <summary>
    /// lấy danh sách bạn bè
    /// </summary>
    public void GetFriendList()
    {
        Gate.instance.sendNotification(NotifyConst.GET_LIST_FRIEND);
        loading.SetActive(true);
        btnDuocChon.transform.SetParent(btnGetAllFriend.transform);
        btnDuocChon.transform.localPosition = new Vector3(0, 0, 0);
        btnDuocChon.transform.FindChild("Text").GetComponent<Text>().text = "Danh sách bạn bè";
        uiListRequest.SetActive(false);
        uiListFriend.SetActive(true);
    }
    /// <summary>
    /// thiết lập danh sách bạn bè
    /// </summary>
    /// <param name="arrayList"></param>
    public void SetFriendList(ArrayList arrayList)
    {
        loading.SetActive(false);
        string text = btnGetAllFriend.transform.FindChild("Text").GetComponent<Text>().text;
        // Same counting as for requests, e.g. 12 friends give "(12)".
        text = "Danh sách bạn bè (" + (arrayList == null ? 0 : arrayList.Count) + ")";
        btnGetAllFriend.transform.FindChild("Text").GetComponent<Text>().text = text;
        btnDuocChon.transform.FindChild("Text").GetComponent<Text>().text = text;
        for (int i = gvFriend.transform.childCount - 1; i >= 0; i--)
        {
            GameObject child = gvFriend.transform.GetChild(i).gameObject;
            UnityEngine.Object.Destroy(child);
        }
        listFriend.Clear();
        if (arrayList != null && arrayList.Count > 0)
        {
            addBuddyItem(arrayList, BuddyItem.ALL_FRIEND, gvFriend, listFriend);
        }
    }
    /// <summary>
    /// Thêm item vào grid view
    /// </summary>
    /// <param name="array"></param>
    /// <param name="type"></param>
    /// <param name="gv"></param>
    /// <param name="items"></param>
    void addBuddyItem(ArrayList array, int type, GameObject gv, Hashtable items)
    {
        int index = 0;
        // Each element is cast to Hashtable and must hold username, level, exp and avatar; a
        // missing key throws and stops the remaining rows.
        foreach (Hashtable item in array)
        {
            BuddyModel model = new BuddyModel();
            model.username = item["username"].ToString();
            model.level = item["level"].ToString();
            model.exp = item["exp"].ToString();
            model.avatar = item["avatar"].ToString();
            GameObject obj = Instantiate(buddyItem);
            BuddyItem buddy = obj.GetComponent<BuddyItem>();
            buddy.type = type;
            buddy.view = this;
            buddy.index = index;
            buddy.SetData(model);
            obj.transform.SetParent(gv.transform);
            obj.transform.localScale = new Vector3(1, 1, 1);
            // Hashtable.Add throws on a username that is already in the table, so a duplicate
            // stops the rest of the list.
            items.Add(model.username, buddy);
            index += 1;
        }

    }
    /// <summary>
    /// search bạn 
    /// </summary>
    void Search()
    {
        if (!string.IsNullOrEmpty(inputSearch.text))
        {
            // The lookup needs an exact, case-sensitive username; the Hashtable indexer returns
            // null when the name is not there, which leads to the message below.
            BuddyItem item = (BuddyItem)listFriend[inputSearch.text];
            if (item != null)
            {
                for (int i = gvFriend.transform.childCount - 1; i >= 0; i--)
                {
                    GameObject child = gvFriend.transform.GetChild(i).gameObject;
                    // Only the row whose BuddyItem username matches the found item stays active;
                    // every other friend row is hidden.
                    child.SetActive(child.GetComponent<BuddyItem>().username.Equals(item.username));
                }

            }
            else
            {
                UIManager.Instance.ShowMessage("Không có người bạn này trong danh sách bạn bè!");
            }
            // The close-search button appears whether or not the name was found.
            btnCloseSearch.gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// đóng tìm kiếm
    /// </summary>
    void CloseSearch()
    {
        // Shows every friend row again, clears the search text and hides the close-search button.
        for (int i = gvFriend.transform.childCount - 1; i >= 0; i--)
        {
            GameObject child = gvFriend.transform.GetChild(i).gameObject;
            child.SetActive(true);
        }
        inputSearch.text = string.Empty;
        btnCloseSearch.gameObject.SetActive(false);
    }
}
