/*
 * Forwards the RUNNING_MESSAGE hall notification, the only one it subscribes to, to a
 * RunningMessageView. It casts the body to RunningMessageModel and calls ShowRunningMessage.
 */
using UnityEngine;
using System.Collections;
using MVC.interfaces;
using System.Collections.Generic;
using MVC.entrance.gate;
using MVC.Layer.Notications;

public class RunningMessageMediator : ViewMediator
{
    /// <summary>
    /// The default id passed to the base mediator.
    /// </summary>
    public const uint NAME = 24;
    public RunningMessageMediator(RunningMessageView view, uint id = NAME) : base(id, view)
    {
    }

    public override IList<uint> listReferNotification()
    {
        return new List<uint>()
        {
            (uint)HallNotication.RUNNING_MESSAGE,
        };
    }

    public override void handleNotification(INotification notification)
    {
        // If the component is not a RunningMessageView, the message is dropped.
        RunningMessageView view = _viewComponent as RunningMessageView;
        if (view != null)
        {
            switch (notification.notifyId)
            {
                case (uint)HallNotication.RUNNING_MESSAGE:
                    RunningMessageModel model = (RunningMessageModel)notification.body;
                    view.ShowRunningMessage(model);
                    break;
            }
        }
    }
}
