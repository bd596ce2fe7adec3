/*
 * A clickable help-list entry. SetData keeps the model and shows its subject in upper case. A
 * click moves the selection from the view's current entry to this one and asks the owning HelpView
 * to show this entry's details.
 */
using UnityEngine;
using UnityEngine.UI;
using MVC.entrance.gate;

public class HelpItem : MonoBehaviour
{
    private HelpModel helpModel;

    public Text txtSubject;

    public HelpView view;

    void Awake()
    {
        Utility.ChangeFrontInObject(this.gameObject);
    }
    // Use this for initialization
    void Start()
    {
        GetComponent<Button>().onClick.AddListener(() => ShowHelpDetail());
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ShowHelpDetail()
    {
        this.GetComponent<Button>().interactable = false;
        // Requires view.currentHelpItem to be set already; HelpView points it at the first entry
        // when it builds the list.
        view.currentHelpItem.GetComponent<Button>().interactable = true;
        view.currentHelpItem = this;
        view.ShowDetailHelp(helpModel);
    }

    public void SetData(HelpModel model)
    {
        helpModel = model;
        txtSubject.text = model.subject.ToUpper();
    }
}
