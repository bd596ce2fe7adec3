/*
 * Maps three notifications onto the pot flow. A claim request goes to ByPortManager, a registered
 * offer becomes a new view item, and a purchase removes that item with a warning. It acts only
 * while its component is a ByPortView.
 */
using MVC.entrance;
using MVC.entrance.gate;
using MVC.interfaces;
using System.Collections.Generic;

public class ByPortMediator : ViewMediator
{
    public ByPortMediator(ByPortView view, uint id = 15) : base(id, view)
    {
    }

    public override IList<uint> listReferNotification()
    {
        return new List<uint>()
        {
            NotificationEvent.ByPotPot,
            NotificationEvent.RegisterPostionResult,
            NotificationEvent.DestroyPortResultUpdateView
        };
    }

    public override void handleNotification(INotification notification)
    {
        ByPortView view = _viewComponent as ByPortView;
        if (view != null)
        {
            switch (notification.notifyId)
            {
                case NotificationEvent.ByPotPot:
                    // The body must be a boxed int, since unboxing it to any other type throws.
                    ManagerSingleton<ByPortManager>.Instance.ReceivePot((int)notification.body);
                    break;
                case NotificationEvent.RegisterPostionResult:
                    object[] data1 = (object[])notification.body;
                    // The body comes from ByPortManager.GetDataByPot as int, int, long, and each
                    // must be unboxed as that exact type.
                    view.InitByItem((int)data1[0], (int)data1[1], (long)data1[2]);
                    break;
                case NotificationEvent.DestroyPortResultUpdateView:
                    object[] data = (object[])notification.body;
                    // The first element must be a boxed byte. It is widened to int for
                    // OnDestroyItem.
                    view.OnDestroyItem((byte)data[0], (string)data[1]);
                    break;
            }
        }
    }
}
