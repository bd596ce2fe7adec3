/*
 * Shows a popup with a list of events and a detail panel for one event. Awake registers an
 * EventMediator. Start creates the item table, sends notification 220 and spins the loading icon.
 * The reply arrives through SetEvent, which hides the spinner and builds one EventItem row per
 * entry, keyed by event_id, but only while the table is empty. ShowDetailEvent swaps the list
 * panel for the content panel. OnClose swaps back first, and only a second close shuts the window.
 */
using UnityEngine;
using System.Collections;
using MVC.interfaces;
using MVC.entrance.gate;
using System;
using UnityEngine.UI;

public class EventView : PopupBase
{
    public GameObject content;
    public GameObject ui_content_event;
    public GameObject ui_list_event;
    public GameObject loading;
    public Text txtContentEvent;
    public Text txtSubjectEvent;
    public GameObject eventItemPrefab;

    /// <summary>
    /// Maps each event_id string to its EventItem. SetEvent fills it and ShowDetailEvent reads it.
    /// </summary>
    private Hashtable hashEvent;

    /// <summary>
    /// Set when any received event has type "NEW". After login, it decides whether the popup stays
    /// open.
    /// </summary>
    private bool hasNew;

    /// <summary>
    /// When not empty, SetEvent opens this event's detail once the list is built.
    /// </summary>
    public string event_id = string.Empty;

    #region Property
    public override string uiName
    {
        get
        {
            return "ui_event";
        }
    }
    #endregion

    #region Override

    void Awake()
    {
        Utility.ChangeFrontInObject(this.gameObject);
        Gate.instance.registerMediator(new EventMediator(this));
    }

    public override void Start()
    {
        base.Start();
        // The table is created here. If SetEvent ran before Start, the null table would make it
        // skip building rows.
        hashEvent = new Hashtable();
        Gate.instance.sendNotification(220);
        // Spins the loading icon in a loop until SetEvent deactivates it.
        iTween.RotateBy(loading, iTween.Hash("z", 360, "speed", 20f, "looptype", "loop"));
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        Gate.instance.removeMediator(23);
    }

    #endregion

    #region Function

    public void SetEvent(ArrayList arrayList)
    {
        if (arrayList != null)
        {
            // Reverses the caller's list in place, so [A, B, C] is shown as C, B, A.
            arrayList.Reverse();
        }
        // Rows are built only once. Later calls skip this block but still run the detail and
        // auto-close steps below.
        if (hashEvent != null && hashEvent.Count == 0)
        {
            loading.SetActive(false);
            if (arrayList != null && arrayList.Count > 0)
            {
                for (int i = 0; i < arrayList.Count; i++)
                {
                    Hashtable item = (Hashtable)arrayList[i];

                    EventModel model = new EventModel();
                    model.created_time = Utility.Convert.StringToTime(item["created_time"].ToString(), "vi-VN");
                    model.event_id = Utility.Convert.ChangeTextToCurrentMoney(item["event_id"].ToString());
                    model.subject = Utility.Convert.ChangeTextToCurrentMoney(item["subject"].ToString());
                    model.content = Utility.Convert.ChangeTextToCurrentMoney(item["content"].ToString());
                    model.event_type = item["event_type"].ToString();
                    if ("NEW".Equals(model.event_type))
                    {
                        hasNew = true;
                    }

                    GameObject obj = Instantiate(eventItemPrefab);

                    // Rows at even indices 0, 2, 4… have their background Image disabled, which
                    // gives alternating row shading.
                    if (i % 2 == 0)
                    {
                        obj.GetComponent<Image>().enabled = false;
                    }
                    EventItem eventItem = obj.GetComponent<EventItem>();
                    eventItem.view = this;
                    eventItem.SetData(model);

                    obj.transform.SetParent(content.transform);
                    obj.transform.localScale = new Vector3(1, 1, 1);
                    // Hashtable.Add throws an ArgumentException if an event_id appears twice.
                    hashEvent.Add(model.event_id, eventItem);
                }
            }
        }

        if (!string.Empty.Equals(event_id))
        {
            ShowDetailEvent(event_id);
        }
        // When the popup was opened straight after login, it closes itself unless the list held at
        // least one NEW event.
        if (Singleton<GameManager>.Instance.fromLogin)
        {
            if (!hasNew || arrayList.Count == 0)
            {
                OnClose();
            }
        }
        // The flag is cleared, so the auto-close check only applies to the first list received
        // after login.
        Singleton<GameManager>.Instance.fromLogin = false;
        
    }

    public void ShowDetailEvent(string event_id)
    {
        ui_list_event.SetActive(false);
        ui_content_event.SetActive(true);
        // For an unknown id the detail panel still opens, but the subject and content texts keep
        // their previous values.
        if (hashEvent[event_id] != null)
        {
            EventItem item = (EventItem)hashEvent[event_id];
            if (item != null)
            {
                txtSubjectEvent.text = item.eventModel.subject.ToUpper();
                txtContentEvent.text = item.eventModel.content;

            }
        }

        var scroll = ui_content_event.transform.FindChild("NoiDungEvent").gameObject;

        if (scroll != null)
        {
            // Setting the position to (0, 1) scrolls the detail to its top.
            scroll.GetComponent<ScrollRect>().normalizedPosition = new Vector2(0,1);
        }
    }

    public override void OnClose()
    {
        // A close from the detail panel returns to the list. Only a close from the list closes the
        // window through UIManager.
        if (ui_content_event.activeSelf)
        {
            ui_content_event.SetActive(false);
            ui_list_event.SetActive(true);
        }
        else
        {
            UIManager.Instance.closeWindow(uiName, true);
        }
    }
    #endregion

    #region GUI Event
    #endregion
}
