/*
 * Routes the Lobby's notifications to a LobbyView. LobbyView.Awake registers it and
 * LobbyView.OnDestroy removes it by the lobby id. In between, it forwards table lists, room lists
 * and join requests to that view.
 */
using System.Collections.Generic;
using MVC.interfaces;
using MVC.entrance.gate;
using MVC.Layer.Notications;

public class LobbyMediator : ViewMediator
{
    /// <summary>
    /// The id defaults to EMediatorType.lobby, which is the id LobbyView.OnDestroy uses to
    /// unregister it.
    /// </summary>
    public LobbyMediator(LobbyView view, uint id = (uint)EMediatorType.lobby) : base(id, view)
    {
    }

    public override IList<uint> listReferNotification()
    {
        return new List<uint>()
        {
            (uint)HallNotication.LOBBY_LIST_TABLE,
            (uint)HallNotication.LOBBY_LIST_ROOM,
            (uint)DataState.JOIN_GAME_ROOM
        };
    }

    public override void handleNotification(INotification notification)
    {
        // Each case casts the body to the type its view method expects, so a body of any other
        // type throws InvalidCastException.
        LobbyView view = _viewComponent as LobbyView;
        if (view == null)
        {
            return;
        }
        switch (notification.notifyId)
        {
            case (uint)HallNotication.LOBBY_LIST_TABLE:
                view.ShowTables((BettingTableModel)notification.body);
                break;
            case (uint)HallNotication.LOBBY_LIST_ROOM:
                view.ShowRooms((LobbyModel)notification.body);
                break;
            case (uint)DataState.JOIN_GAME_ROOM:
                view.JoinRoom((object[])notification.body);
                break;
        }
    }
}
