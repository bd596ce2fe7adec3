/*
 * Links the Ba Cay result view to the notification gate. When the finish-game data arrives it is
 * passed to the view, and when the result data is asked for, the result manager is told to fetch
 * it.
 */
using System.Collections;
using System.Collections.Generic;
using MVC.entrance;
using MVC.entrance.gate;
using MVC.interfaces;
using UnityEngine;

public class ResultBaCayMediator : ViewMediator
{
    public ResultBaCayMediator(ResultGPBayCayView view, uint id = ViewMediatorID.ResultBayCayMediatorID) : base(id, view)
    {
    }

    public override IList<uint> listReferNotification()
    {
        return new List<uint>()
        {
            NotificationEvent.GetDataResultBaCay,
            NotificationEvent.FinishGameBayCayUpdateView
        };
    }


    public override void handleNotification(INotification notification)
    {
        // If the view is not a ResultGPBayCayView, the cast gives null and every notification is
        // ignored.
        ResultGPBayCayView view = _viewComponent as ResultGPBayCayView;
        if (view != null)
        {
            switch (notification.notifyId)
            {
                case NotificationEvent.FinishGameBayCayUpdateView:
                    view.ShowData((FinishGamePlayBaCayModel)notification.body);
                    break;
                case NotificationEvent.GetDataResultBaCay:
                    ManagerSingleton<ResultBaCayManager>.Instance.GetDataFinish();
                    break;
            }

        }
    }
}
