/*
 * Displays one event row in a list. SetData stores the model, shows its upper-cased subject and
 * picks a badge sprite from the event type. Clicking the row asks the owning EventView to show
 * that event's details by id, so view must be assigned before a click.
 */
using UnityEngine;
using UnityEngine.UI;

public class EventItem : MonoBehaviour
{
    private const string EVENT_HOT = "HOT";
    private const string EVENT_NEW = "NEW";
    public Text txtSubject;
    public Text txtDate;
    public Image imageType;
    public GameObject objState;
    public Sprite spr_hot;
    public Sprite spr_new;
    public EventModel eventModel;
    public EventView view;

    void Awake()
    {
        Utility.ChangeFrontInObject(this.gameObject);
    }
    
    // Use this for initialization
    void Start()
    {
        GetComponent<Button>().onClick.AddListener(() =>
        {
            ShowMessageDetail();
        });
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ShowMessageDetail()
    {
        view.ShowDetailEvent(eventModel.event_id);
    }

    public void SetData(EventModel model)
    {
        eventModel = model;
        // The subject must be non-null, or ToUpper throws before any badge is set.
        txtSubject.text = model.subject.ToUpper();

        // The comparison is exact and case-sensitive. A type matching neither constant, including
        // null, leaves the badge untouched.
        if (EVENT_HOT.Equals(model.event_type))
        {
            objState.SetActive(true);
            imageType.sprite = spr_hot;
        }else if (EVENT_NEW.Equals(model.event_type))
        {
            objState.SetActive(true);
            imageType.sprite = spr_new;
        }
    }
}
