/*
 * A help popup that lists topics and shows the text of one of them. Start builds the list from a
 * cached "id_subject;" string in PlayerPrefs. When nothing is cached it sends GET_HELP_NAME and
 * waits for SetHelp to be called with the server's array; SetHelp builds the list and writes that
 * cache. Either path selects the first entry and calls ShowDetailHelp, which reads content cached
 * per help id or fetches it. hashHelp maps help ids to list items, and while it is empty the list
 * has not been built.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using MVC.entrance.gate;
using MVC.interfaces;
using UnityEngine;
using UnityEngine.UI;

public class HelpView : PopupBase
{
    public GameObject uiContentHelp;
    public GameObject uiListHelp;
    public GameObject uiHelp;

    public Text txtContentHelp;
    public Text txtTitle;

    public GameObject helpItemPrefab;

    public HelpItem currentHelpItem;
    public ScrollRect scrContentHelp;

    public override string uiName
    {
        get
        {
            return UIWindow.HELP_UI;
        }
    }

    private Hashtable hashHelp;

    void Awake()
    {
        Utility.ChangeFrontInObject(this.gameObject);
        // Registered here and removed in OnDestroy, so notifications reach this view only while it
        // exists.
        Gate.instance.registerMediator(new HelpMediator(this));
    }

    // Use this for initialization
    public override void Start()
    {
        btnClose[0].onClick.AddListener(() => OnClose());
        hashHelp = new Hashtable();

        string help_names = PlayerPrefs.GetString(Fields.Cache.HELP_NAME, string.Empty);
        // An empty string means no topic list has been cached yet.
        if (string.Empty.Equals(help_names))
        {
            Gate.instance.sendNotification(NotificationList.GET_HELP_NAME);
            UIManager.Instance.showWaitting();
        }
        else
        {
            ShowHelpName(help_names);
        }
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        Gate.instance.removeMediator(27);
    }

    public void SetHelp(ArrayList arrayList)
    {
        // Builds the list only once: a non-empty hashHelp means the items already exist, so a
        // repeated response is ignored.
        if (hashHelp != null && hashHelp.Count == 0)
        {
            UIManager.Instance.closeWaitting();
            if (arrayList != null && arrayList.Count > 0)
            {
                string help_names = string.Empty;
                for (int i = 0; i < arrayList.Count; i++)
                {
                    // This local shadows the hashHelp field, which is reached below through
                    // this.hashHelp.
                    Hashtable hashHelp = (Hashtable)arrayList[i];
                    HelpModel model = new HelpModel();
                    model.help_id = hashHelp["help_id"].ToString();
                    model.subject = hashHelp["subject"].ToString();
                    model.content = hashHelp["content"].ToString();

                    GameObject obj = Instantiate(helpItemPrefab);
                    HelpItem helpItem = obj.GetComponent<HelpItem>();
                    helpItem.view = this;
                    helpItem.SetData(model);
                    obj.transform.SetParent(uiListHelp.transform);
                    obj.transform.localScale = new Vector3(1, 1, 1);
                    // Hashtable.Add throws on a duplicate help_id.
                    this.hashHelp.Add(model.help_id, helpItem);
                    if (i == 0)
                    {
                        ShowDetailHelp(model);
                        helpItem.GetComponent<Button>().interactable = false;
                        currentHelpItem = helpItem;
                    }
                    // Writes the format that ShowHelpName reads. For example, ids 1 and 2 with
                    // subjects A and B give "1_A;2_B;".
                    help_names += model.help_id + "_" + model.subject + ";";
                }

                PlayerPrefs.SetString(Fields.Cache.HELP_NAME, help_names);
            }
        }
    }

    public void ShowHelpName(string help_names)
    {
        Utility.ShowDebugLog(help_names);
        // The trailing ';' leaves an empty last element. For example, "1_A;2_B;" splits into
        // "1_A", "2_B" and "", and the empty one is skipped below.
        string[] names = help_names.Split(';');
        if (names.Length > 0)
        {
            for (int i = 0; i < names.Length; i++)
            {
                if (!string.Empty.Equals(names[i]))
                {
                    // Splits only at the first '_', so a subject may contain underscores:
                    // "3_How_to" gives id "3" and subject "How_to".
                    string[] idAndSubject = names[i].Split(new char[] { '_' }, 2);
                    HelpModel model = new HelpModel();
                    model.help_id = idAndSubject[0];
                    model.subject = idAndSubject[1];

                    GameObject obj = Instantiate(helpItemPrefab);
                    HelpItem helpItem = obj.GetComponent<HelpItem>();
                    helpItem.view = this;
                    helpItem.SetData(model);
                    obj.transform.SetParent(uiListHelp.transform);
                    obj.transform.localScale = new Vector3(1, 1, 1);
                    this.hashHelp.Add(model.help_id, helpItem);
                    if (i == 0)
                    {
                        ShowDetailHelp(model);
                        helpItem.GetComponent<Button>().interactable = false;
                        currentHelpItem = helpItem;
                    }
                }
            }
        }
    }


    public void ShowDetailHelp(HelpModel help)
    {
        // Content is cached per topic under HELP_ID plus the help id. If the cache is empty, the
        // content is fetched and the help id is sent as game_id.
        string content = PlayerPrefs.GetString(Fields.Cache.HELP_ID + help.help_id, string.Empty);
        if (string.Empty.Equals(content))
        {
            Hashtable htSendData = new Hashtable();
            htSendData.Add("game_id", help.help_id);
            ServerWeb.HttpSimpleAuthentication(ServerWeb.URL_HELP_GAME, null, new CallBackResponse(ShowDetail), new object[] { htSendData });
            UIManager.Instance.showWaitting();
        }
        else
        {
            txtContentHelp.text = Utility.Convert.ChangeTextToCurrentMoney(content);
            // A normalized position of (0, 1) scrolls the content back to the top.
            scrContentHelp.normalizedPosition = new Vector2(0, 1);
        }
        // The title is set right away, even while the content is still loading.
        txtTitle.text = help.subject.ToUpper();
    }

    private void ShowDetail(bool isDone, WWW response, IDictionary json)
    {
        UIManager.Instance.closeWaitting();
        if (isDone)
        {
            if (json.Contains(ServerWeb.DATA))
            {

                Hashtable hashHelp = json[ServerWeb.DATA] as Hashtable;
                txtContentHelp.text = Utility.Convert.ChangeTextToCurrentMoney(hashHelp["content"] != null ? hashHelp["content"].ToString() : string.Empty);
                // Caches the text after money conversion, keyed by the help_id the server returns.
                // The cached branch of ShowDetailHelp converts it again when it is displayed.
                PlayerPrefs.SetString(Fields.Cache.HELP_ID + hashHelp["help_id"].ToString(), txtContentHelp.text);
                scrContentHelp.normalizedPosition = new Vector2(0, 1);
            }
        }
        else UIManager.Instance.ShowMessage("Có lỗi xảy ra. Vui lòng thử lại sau!");
    }
}
