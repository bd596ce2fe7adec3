/*
 * Popup base that owns a list of UITabButton tabs. DeActiveAll resets every listed tab: panel
 * hidden, normal colour, "Active" child off and button enabled. ActiveTab then marks the chosen
 * tab as open and disables its button, so it cannot be reselected.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public abstract class UITab : PopupBase
{
    public List<UITabButton> listTab;
    public UITabButton activeStart;
    public Color colorNormal, colorAcive;

    public override void Start()
    {
        // Alphas are forced to 1, so colours left transparent in the Inspector still show.
        colorNormal.a = colorAcive.a = 1;
        base.Start();
        DeActiveAll();
        // Start opens activeStart when it is assigned, otherwise the first listed tab; an empty
        // list opens none.
        if (activeStart)
        {
            ActiveTab(activeStart);
        }
        else if (listTab.Count > 0)
        {
            ActiveTab(listTab[0]);
        }
    }

    /// <summary>
    /// Tắt tất cả panel trước khi active tab
    /// </summary>
    public void ActiveTab(UITabButton tab)
    {
        DeActiveAll();

        tab.panelView.SetActive(true);
        tab.GetComponent<Button>().enabled = false;
        tab.transform.FindChild("Active").gameObject.SetActive(true);
        tab.GetComponent<Image>().color = colorAcive;
    }
    public virtual void DeActiveAll()
    {
        foreach (UITabButton tab in listTab)
        {
            tab.panelView.SetActive(false);
            tab.GetComponent<Image>().color = colorNormal;
            tab.transform.FindChild("Active").gameObject.SetActive(false);
            tab.GetComponent<Button>().enabled = true;
        }
    }
}
