/*
 * Connects EventView to the notification gate. Notification 220 starts an event request through
 * EventManager, and 221 delivers the fetched list to the view. Other notifications are ignored,
 * and nothing runs if the view component is not an EventView.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MVC.entrance.gate;
using MVC.interfaces;

public class EventMediator : ViewMediator
{
    public EventMediator(EventView view, uint id = 23) : base(id, view)
    {
    }

    public override IList<uint> listReferNotification()
    {
        return new List<uint>()
        {
            220,
            221,
            222,
            223
        };
    }

    public override void handleNotification(INotification notification)
    {
        EventView view = _viewComponent as EventView;
        if (view != null)
        {
            switch (notification.notifyId)
            {
                case 220:
                    ManagerSingleton<EventManager>.Instance.GetEvent();
                    break;
                case 221:
                    view.SetEvent((ArrayList)notification.body);
                    break;
            }
        }
    }
}
