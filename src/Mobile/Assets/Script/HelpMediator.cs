/*
 * Connects a HelpView to help notifications: GET_HELP_NAME calls HelpManager.Instance.GetHelp(),
 * and RESPONSE_HELP_NAME casts its body to ArrayList and passes it to the view's SetHelp.
 */
using System.Collections.Generic;
using System.Collections;
using MVC.interfaces;
using MVC.entrance.gate;
using UnityEngine;

public class HelpMediator : ViewMediator
{
    public HelpMediator(HelpView view, uint id = 27) : base(id, view) { }

    public override IList<uint> listReferNotification()
    {
        return new List<uint>()
        {
            NotificationList.GET_HELP_NAME,
            NotificationList.RESPONSE_HELP_NAME,
        };
    }

    public override void handleNotification(INotification notification)
    {
        HelpView helpView = _viewComponent as HelpView;
        // If the held view component is not a HelpView, both notifications are ignored, including
        // the one that only calls the manager.
        if (helpView != null)
        {
            switch (notification.notifyId)
            {
                case NotificationList.GET_HELP_NAME:
                    HelpManager.Instance.GetHelp();
                    break;
                case NotificationList.RESPONSE_HELP_NAME:
                    helpView.SetHelp((ArrayList)notification.body);
                    break;
                default:
                    break;
            }
        }
    }
}
