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
            68u,
        };
    }

    public override void handleNotification(INotification notification)
    {
        var view = _viewComponent as ResultGPXocDiaView;
        if (view != null)
        {
            switch (notification.notifyId)
            {
                case 68u:
                    view.ShowData((FinishViewModel)notification.body);
                    break;
            }
        }
    }
}
