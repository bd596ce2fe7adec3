/*
 * Routes profile-screen notifications either to the shared ProfileManager singleton, for actions
 * such as picking images, changing password or info and requesting email codes or SMS templates,
 * or back onto the ProfileView to show their results. The base ViewMediator is given the view and
 * an id, which defaults to 22. listReferNotification declares the ids this mediator takes, and
 * handleNotification switches on them. Notifications are ignored whenever the view component is
 * not a ProfileView.
 */
using System;
using MVC.entrance.gate;
using MVC.interfaces;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ProfileMediator : ViewMediator{
	public ProfileMediator (ProfileView view, uint id = 22) : base (id, view){
	}
	/// <summary>
	/// Each id in this list has a matching case in handleNotification, so the two must be edited
	/// together.
	/// </summary>
	public override IList<uint> listReferNotification ()
	{
		return new List<uint> () {
			210u,
			211u,
			213u,
			214u,
			215u,
			216u,
			217u,
			262u,
			263u,
			264u,
			267u,
			268u,
			269u
		};
	}

	public override void handleNotification (INotification notification){
		ProfileView view = _viewComponent as ProfileView;
		if (view != null) {
			switch (notification.notifyId) {
			//click button select img from gallery
			case 210:
				ProfileManager.Instance.PickImageFromAlbum ();
				break;
			//click button select img from camera
			case 211:
				ProfileManager.Instance.PickImageFromCamera ();
				break;
			//luc load giao dien
			case 213:
				ProfileManager.Instance.LoadAvatar ();
				break;
			//khi load giao dien avatar xong
			case 214:
				view.SetAvatar ((Dictionary<System.DateTime, byte[]>)notification.body);
				break;

			//khi thay avatar
			case 215:
				ProfileManager.Instance.AvatarSelect ();
				break;
			case 216:
				// The body must be an object array of at least three items, and a null item throws
				// on ToString.
				object[] dataCP = (object[])notification.body;
				ProfileManager.Instance.ChangePassword (dataCP[0].ToString(), dataCP[1].ToString(), dataCP[2].ToString());
				break;
			case 217:
				dataCP = (object[])notification.body;
				// Unlike 216, the items are cast rather than converted, so a non-string item
				// throws InvalidCastException.
				ProfileManager.Instance.ChangeInfo ((string)dataCP [0], (string)dataCP [1]);
				break;
			case 262:
				ProfileManager.Instance.GetCodeActiveEmail ();
				break;
			case 263:
				ProfileManager.Instance.GetTempleSMS ();
				break;
			case 264:
				view.ShowSendSMS ((TempleSMSModel)notification.body);
				break;
			case 267:
				view.HideEmail ();
				break;
			case 268:
				view.HideSMS ();
				break;
			case 269:
				view.AddAvatar ((Texture2D)notification.body);
				break;
			default:
				break;
			}
		}
	}
}
