/*
 * Mediator that binds ServerListView to the Gate under id 28 by default. It listens only for
 * notification 250 and passes that notification's body, cast to ServerGameModel, to
 * ServerListManager to switch servers.
 */
using MVC.entrance.gate;
using System.Collections.Generic;
using MVC.interfaces;

public class ServerListMediator : ViewMediator
{
    public ServerListMediator(ServerListView view, uint id = 28) : base(id, view)
    {
    }

    public override IList<uint> listReferNotification()
    {
        return new List<uint>(){
            250
        };
    }

    public override void handleNotification(INotification notification)
    {
        ServerListView view = _viewComponent as ServerListView;
        // Notifications are dropped when the view is gone or is not a ServerListView.
        if (view != null)
        {
            switch (notification.notifyId)
            {
                case 250:
                    ManagerSingleton<ServerListManager>.Instance.ChangeServer((ServerGameModel)notification.body);
                    break;
                default:
                    break;
            }
        }
    }
}
