/*
 * Connects a ResultRouletteView to mediator notifications: it subscribes to
 * RESPONSE_FINISH_DATA_RETURN and passes that notification's body to the view's ShowData. When the
 * view component is not a ResultRouletteView, handling stops before any case runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MVC.entrance.gate;
using MVC.interfaces;
using MVC;

public class ResultrouletteMediator : ViewMediator
{
    /// <summary>
    /// The mediator id defaults to 9 when the caller gives none.
    /// </summary>
    public ResultrouletteMediator(ResultRouletteView view, uint id = 9) :
        base(id, view)
    {
    }

    public override IList<uint> listReferNotification()
    {
        return new List<uint>()
        {
            GamePlayXocDiaNotify.RESPONSE_FINISH_DATA_RETURN,
        };
    }

    public override void handleNotification(INotification notification)
    {
        ResultRouletteView view = _viewComponent as ResultRouletteView;

        if (view == null)
            return;

        switch (notification.notifyId)
        {
            case GamePlayXocDiaNotify.RESPONSE_FINISH_DATA_RETURN:
                // The explicit cast throws if the body is not a FinishViewModel.
                view.ShowData((FinishViewModel)notification.body);
                break;
            case GamePlayXocDiaNotify.REQUEST_FINISH_DATA_RETURN:
                ManagerSingleton<ResultRouletteManager>.Instance.GetDataFinish();
                break;
            
            default:
                break;
        }
    }
}
