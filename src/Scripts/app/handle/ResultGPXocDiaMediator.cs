/*
 * Forwards the finish-data response to ResultGPXocDiaView.ShowData. That view registers this
 * mediator under id 9 in Awake and sends the matching request in Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using MVC.entrance.gate;
using MVC.interfaces;

public class ResultGPXocDiaMediator : ViewMediator
{
    public ResultGPXocDiaMediator(ResultGPXocDiaView view, uint id = 9u)
        : base(id, view)
    { }

    public override IList<uint> listReferNotification()
    {
        return new List<uint>() 
        {
            GamePlayXocDiaNotify.RESPONSE_FINISH_DATA_RETURN,
        };
    }

    public override void handleNotification(INotification notification)
    {
        // Any other view type, or any other notification id, is ignored.
        var view = _viewComponent as ResultGPXocDiaView;
        if (view != null)
        {
            switch (notification.notifyId)
            {
                case GamePlayXocDiaNotify.RESPONSE_FINISH_DATA_RETURN:
                    view.ShowData((FinishViewModel)notification.body);
                    break;
            }
        }
    }
}
