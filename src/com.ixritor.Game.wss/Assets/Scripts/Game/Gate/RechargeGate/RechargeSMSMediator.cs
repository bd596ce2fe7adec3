/*
 * Mediator, id 19 by default, that routes three notifications to RechargeSMSView. Notification 186
 * asks RechargeManager for the SMS list of the given string, 187 tells the view to show mobile
 * types, and 259 records the chosen carrier type on the view.
 */
using MVC.entrance.gate;
using System.Collections.Generic;
using MVC.interfaces;

public class RechargeSMSMediator : ViewMediator
{
    public RechargeSMSMediator(RechargeSMSView view, uint id = 19) : base(id, view)
    {
    }

    public override IList<uint> listReferNotification()
    {
        return new List<uint>()
        {
            186,
            187,
            259
        };
    }

    public override void handleNotification(INotification notification)
    {
        RechargeSMSView view = _viewComponent as RechargeSMSView;
        if (view != null)
        {
            switch (notification.notifyId)
            {
                case 186:
                    ManagerSingleton<RechargeManager>.Instance.GetListSMS((string)notification.body);
                    break;
                case 187:
                    view.ShowMobileType();
                    break;
                case 259:
                    view.mobileType = (string)notification.body;
                    // The MOBILE_TYPE_NAME_KHAC type triggers a new list request from
                    // RechargeManager; any other type goes straight to view.SetData.
                    if (view.mobileType.Equals(RechargeSMSView.MOBILE_TYPE_NAME_KHAC))
                        ManagerSingleton<RechargeManager>.Instance.GetListSMS(view.mobileType);
                    else
                        view.SetData();
                    break;
            }
        }
    }
}
