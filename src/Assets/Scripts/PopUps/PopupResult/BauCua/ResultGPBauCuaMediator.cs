/*
 * Routes FinishGameUpdateView notifications to a ResultGPBauCuaView, so that its ShowData fills in
 * the round result.
 */
using MVC.entrance;
using MVC.entrance.gate;
using MVC.interfaces;
using System.Collections;
using System.Collections.Generic;

public class ResultGPBauCuaMediator : ViewMediator
{
    /// <summary>
    /// The id defaults to ResultBayCayMediatorID, the id the view also passes in and removes on
    /// destroy.
    /// </summary>
    public ResultGPBauCuaMediator(ResultGPBauCuaView view, uint id = ViewMediatorID.ResultBayCayMediatorID) : base(id, view)
    {
    }

    public override IList<uint> listReferNotification()
    {
        return new List<uint>()
        {
            NotificationEvent.FinishGameUpdateView,
        };
    }


    public override void handleNotification(INotification notification)
    {
        // If the component is not a ResultGPBauCuaView, the notification is ignored.
        ResultGPBauCuaView view = _viewComponent as ResultGPBauCuaView;
        if (view != null)
        {
            switch (notification.notifyId)
            {
                case NotificationEvent.FinishGameUpdateView:
                    // The body must be a FinishViewModel; any other type makes the cast throw.
                    view.ShowData((FinishViewModel)notification.body);
                    break;
            }

        }
    }
}
