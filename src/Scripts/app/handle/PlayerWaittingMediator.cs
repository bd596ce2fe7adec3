/*
 * Routes three notifications to a PlayerWaittingView. Id 151 carries a List<IPlayer> for ShowData,
 * and the add and remove waiting-player notifications each carry a single IPlayer.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using MVC.entrance.gate;
using MVC.interfaces;

public class PlayerWaittingMediator : ViewMediator
{
    public PlayerWaittingMediator(PlayerWaittingView view, uint id = 14u)
        : base(id, view)
    { }

    public override IList<uint> listReferNotification()
    {
        return new List<uint>() 
        {
			151u,
			GamePlayNotify.ADD_PLAYER_WAITING,
			GamePlayNotify.REMOVE_PLAYER_WAITING
        };
    }

    public override void handleNotification(INotification notification)
    {
        // If the component is not a PlayerWaittingView, every notification is ignored.
        var view = _viewComponent as PlayerWaittingView;
        if (view != null)
        {
			switch (notification.notifyId)
			{
				case 151u:
					// The body must be the exact type cast here, or the cast throws.
					view.ShowData ((List<IPlayer>)notification.body);
					break;
				case GamePlayNotify.ADD_PLAYER_WAITING:
					view.OnAddPlayer ((IPlayer)notification.body);
					break;
				case GamePlayNotify.REMOVE_PLAYER_WAITING:
					view.OnRemovePlayer ((IPlayer)notification.body);
					break;
			}
        }
    }
}
