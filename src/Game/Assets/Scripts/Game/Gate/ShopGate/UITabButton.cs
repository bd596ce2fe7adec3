/*
 * Base for a tab button tied to a panel. Awake applies Utility.ChangeFrontInObject, and Start
 * wires a click that asks the owning UITab to activate this tab before calling the subclass
 * InitTab. Subclasses overriding Start must call base.Start, or the click is never wired.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public abstract class UITabButton : MonoBehaviour
{
    public UITab tabManager;
    public GameObject panelView;
    public string tabId;

    public abstract void InitTab();
    public abstract void SetDataTab(IDictionary data);

    void Awake()
    {
        Utility.ChangeFrontInObject(gameObject);
    }
    public virtual void Start()
    {
        GetComponent<Button>().onClick.AddListener(() => { OnTabSelect(); });
    }
    private void OnTabSelect()
    {
        tabManager.ActiveTab(this);
        InitTab();
    }
}
