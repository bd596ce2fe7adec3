/*
 * Connects a UserProfileView to the notification system under id 13 by default. It listens for
 * notification 47 and GET_TOP20_USER. Notification 47 passes its UserInfo body to the view.
 * GET_TOP20_USER triggers a user data load in UserProfileManager.
 */
using MVC.entrance.gate;
using System.Collections.Generic;
using UnityEngine;

public class UserProfileMediator : ViewMediator
{
    public UserProfileMediator(UserProfileView view, uint id = 13)
        : base(id, view)
    {
    }

    public override IList<uint> listReferNotification()
    {
        IList<uint> list = new List<uint>();
        list.Add(47u);
        list.Add((uint)DataState.GET_TOP20_USER);
        return list;
    }

    public override void handleNotification(MVC.interfaces.INotification notification)
    {
        UserProfileView _view = _viewComponent as UserProfileView;
        // Notifications are ignored unless the attached view component is a UserProfileView.
        if (_view != null)
        {
            switch (notification.notifyId)
            {
                case 47u:
                    {
                        _view.ShowData((UserInfo)notification.body);
                    }
                    break;

                case (uint)DataState.GET_TOP20_USER:
                    {
                        // The notification body is unused; this case only starts a fetch.
                        ManagerSingleton<UserProfileManager>.Instance.GetDataUser();
                    }

                    break;

            }
        }
    }
}
