/*
 * Shows the end-of-round results of a Ba Cay game as a grid of player rows. Awake registers a
 * ResultBaCayMediator under ResultBayCayMediatorID, and OnDestroy removes it under that same ID.
 * Start then sends GetDataResultBaCay to ask for the data. ShowData adds one row per player to the
 * grid.
 */
using UnityEngine;
using UnityEngine.UI;
using MVC.entrance.gate;
using MVC.interfaces;

public class ResultGPBayCayView : PopupBase
{
    public GridLayoutGroup gridView;
    public GameObject rowPrefab;

    public override void Start()
    {
        base.Start();

        Gate.instance.sendNotification(NotificationEvent.GetDataResultBaCay);
    }


	void Update () {
	
	}
    void Awake()
    {
        Utility.ChangeFrontInObject(gameObject);
        // The mediator is registered in Awake, before Start sends its request, so it is already
        // listening by the time data can come back.
        Gate.instance.registerMediator(new ResultBaCayMediator(this, ViewMediatorID.ResultBayCayMediatorID));
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        Gate.instance.removeMediator(ViewMediatorID.ResultBayCayMediatorID);
    }

    public override string uiName
    {
        get { return "ui_result_bacay"; }
    }

    /// <summary>
    /// Each call adds rows and never clears old ones. A player with an empty or null displayName is
    /// listed by userName.
    /// </summary>
    public void ShowData(FinishGamePlayBaCayModel model)
    {
        foreach (PlayerHandBaCayModel item in model.players)
        {
            GameObject row = Instantiate(rowPrefab, Vector3.zero, Quaternion.identity);
            if (string.IsNullOrEmpty(item.displayName))
                row.GetComponent<RowItemBaCay>().SetTextValues(item.userName, item.moneyExchange, item.point);
            else
                row.GetComponent<RowItemBaCay>().SetTextValues(item.displayName, item.moneyExchange, item.point);
            row.transform.SetParent(gridView.gameObject.transform);
            // SetParent keeps world transforms, so the parent's scale would alter the row;
            // resetting local scale keeps its prefab size.
            row.transform.localScale = new Vector3(1, 1, 1);
        }
    }
}
