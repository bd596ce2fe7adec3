/*
 * Routes buddy-list notifications either to BuddyManager requests or to BuddyView updates.
 * listReferNotification lists the notification ids that handleNotification's switch handles.
 * handleNotification first casts _viewComponent to BuddyView and ignores the notification when
 * that cast fails. Request ids (search, list requests, list friends, confirm) call the
 * BuddyManager singleton. Result ids pass their ArrayList bodies to the view.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MVC.entrance;
using MVC.entrance.gate;
using MVC.interfaces;
public class BuddyMediator : ViewMediator
{
	/// <summary>
	/// Default id given to the base ViewMediator when the constructor's id argument is left out.
	/// </summary>
	public const uint ID = 26;

	public BuddyMediator(BuddyView view, uint id = ID):base(id, view)
	{
	}

	public override IList<uint> listReferNotification()
	{
		return new List<uint> (){
			(uint)DataState.SEARCH_FRIEND,
			(uint)DataState.GET_LIST_REQUEST_FRIEND,
			(uint)DataState.GET_RESULT_REQUEST,
			(uint)DataState.GET_LIST_FRIEND,
			(uint)DataState.GET_FRIEND_LIST,
			(uint)DataState.CONFIRM_FRIEND,
			(uint)DataState.CONFIRM_FRIEND_LIST_SUCCESS
		};
	}
	public override void handleNotification(INotification notification)
	{
		var mView = _viewComponent as BuddyView;
		if(mView != null)
		{
			switch((DataState)notification.notifyId)
			{
			//UI
			case DataState.SEARCH_FRIEND:
					// The body is cast directly, so a body that is not a string throws
					// InvalidCastException.
					var userName = (string)notification.body;
					ManagerSingleton<BuddyManager>.Instance.SendRequestFriend(userName);
				break;
			case DataState.GET_LIST_REQUEST_FRIEND:
					ManagerSingleton<BuddyManager>.Instance.GetListRequestFriend();
				break;
			case DataState.GET_RESULT_REQUEST:
					mView.SetRequestFriendList((ArrayList)notification.body);
				break;
				case DataState.GET_LIST_FRIEND:
					ManagerSingleton<BuddyManager>.Instance.GetListFriend();
					break;
			case DataState.GET_FRIEND_LIST:
					mView.SetFriendList((ArrayList)notification.body);
				break;
				case DataState.CONFIRM_FRIEND:
					// The body must be a string array with at least two entries: [0] is the
					// username and [1] is the decision, "accept" or "reject" as BuddyItem sends
					// it.
					var confirm = (string[])notification.body;
					ManagerSingleton<BuddyManager>.Instance.ConfirmRequest(confirm[0],confirm[1]);
					break;
				case DataState.CONFIRM_FRIEND_LIST_SUCCESS:
					// Clears isStart on the view before it reloads the pending request list.
					mView.isStart = false;
					mView.GetListRequestFriend();
				break;
				
			}
		}
	}
}
