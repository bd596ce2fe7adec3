using UnityEngine;
using System.Collections;
using MVC.interfaces;
using System.Collections.Generic;
using MVC.entrance.gate;

public class RunningMessageMediator : ViewMediator
{
    public const uint NAME = 24;
    public RunningMessageMediator(RunningMessageView view, uint id = 24) : base(id, view)
    {
    }

    public override IList<uint> listReferNotification()
    {
        return new List<uint>()
        {
            224,
        };
    }

    public override void handleNotification(INotification notification)
    {
        RunningMessageView view = _viewComponent as RunningMessageView;
        if (view != null)
        {
            switch (notification.notifyId)
            {
                case 224:
                    RunningMessageModel model = (RunningMessageModel)notification.body;
                    view.ShowRunningMessage(model);
                    break;
            }
        }
    }
}
