/*
 * Links the splash view to two notifications: one asks the splash manager for the server list, and
 * the other makes the view full size.
 */
using MVC.entrance.gate;
using System.Collections.Generic;
using MVC.interfaces;

public class SplashMediator : ViewMediator
{

    /// <summary>
    /// The id defaults to 30 when the caller passes none.
    /// </summary>
    public SplashMediator(SplashView view, uint id = 30) : base(id, view)
    {

    }
    public override IList<uint> listReferNotification()
    {
        return new List<uint>()
        {
            NotifyConst.NOTIFY_SPLASH_GET_SERVER_LIST,
            NotifyConst.NOTIFY_SHOW_VIEW_LOGIN,
        };
    }

    public override void handleNotification(INotification notification)
    {
        SplashView view = _viewComponent as SplashView;
        // If the attached view is not a SplashView, every notification is dropped, including the
        // server-list request.
        if (view != null)
        {
            switch (notification.notifyId)
            {
                case NotifyConst.NOTIFY_SPLASH_GET_SERVER_LIST:
                    ManagerSingleton<SplashManager>.Instance.GetServerList();
                    break;
                case NotifyConst.NOTIFY_SHOW_VIEW_LOGIN:
                    view.SetFullSize();
                    break;
                default:
                    break;
            }
        }
    }
}
