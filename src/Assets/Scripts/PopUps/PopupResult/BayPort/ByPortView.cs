/*
 * Lists the pot offers as clickable items and removes each one once some user buys it. Awake
 * registers ByPortMediator under id 15, the same id OnDestroy removes. InitByItem adds items and
 * tracks them in byItem, and OnDestroyItem looks them up there by portId.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using MVC.entrance;
using MVC.entrance.gate;

public class ByPortView : PopupBase
{
    public GameObject parentContent;
    public ByPortItem item;
    public List<Sprite> imgItem;

    /// <summary>
    /// Holds every item that InitByItem has created and that has not yet been destroyed.
    /// </summary>
    private List<ByPortItem> byItem = new List<ByPortItem>();
    public override string uiName
    {
        get { return "ui_by_port"; }
    }

    void Awake()
    {
        Utility.ChangeFrontInObject(gameObject);
        Gate.instance.registerMediator(new ByPortMediator(this, 15));
    }
    public override void OnDestroy()
    {
        base.OnDestroy();
        Gate.instance.removeMediator(15);
    }

    public void InitByItem(int id, int pot, long money)
    {
        GameObject go = ByPortItem.Instantiate(item.gameObject);
        go.transform.SetParent(parentContent.transform);
        go.transform.localScale = new Vector3(1, 1, 1);
        // pot indexes imgItem, so it must be below the list's count.
        go.GetComponent<ByPortItem>().SetData(id, imgItem[pot], money);
        byItem.Add(go.GetComponent<ByPortItem>());
    }

    public void OnDestroyItem(int id, string userName)
    {
        // The warning is shown even when no item with this id exists.
        UIManager.Instance.ShowWarning(userName + " đã mua cửa " + GetNameSlost(id));
        // Find returns only the first item with this portId, so duplicates stay on screen.
        ByPortItem btn = byItem.Find(x => x.portId == id);
        if (btn != null)
        {
            Destroy(btn.gameObject);
            byItem.Remove(btn);
        }
    }
    /// <summary>
    /// Ids 0 to 5 map to the six Bau Cua symbol names, each with a leading space for the message.
    /// Any other id gives an empty string.
    /// </summary>
    public string GetNameSlost(int id)
    {
        string name = string.Empty;
        switch (id)
        {
            case 0:
                name = " Huơu"; break;
            case 1:
                name = " Bầu"; break;
            case 2:
                name = " Gà"; break;
            case 3:
                name = " Cá"; break;
            case 4:
                name = " Cua"; break;
            case 5:
                name = " Tôm"; break;
        }
        return name;
    }
}
