/*
 * Connects a ViewCodeView to two notifications. The response message makes the manager rebroadcast
 * its stored table, which returns here as the table message and is passed to the view to display.
 */
using UnityEngine;
using System.Collections;
using MVC.entrance.gate;
using MVC.interfaces;
using System.Collections.Generic;

public class ViewCodeMediator : ViewMediator
{
	public ViewCodeMediator(ViewCodeView view,uint id = (uint)PopupType.VIEW_CODE):base(id,view)
	{
	}
	public override IList<uint> listReferNotification()
	{
		return new List<uint> () {(uint)MessageId.DOI_MAT_KHAU_RESPONSE, (uint)MessageId.LAY_VIEW_CODE_DOINON_HASH_TABLE};
	}
	public override void handleNotification(INotification notification)
	{
		ViewCodeView view = _viewComponent as ViewCodeView;
		// If the component is not a ViewCodeView, both notifications are ignored.
		if(view != null)
		{
			switch (notification.notifyId) 
			{
			case (uint)MessageId.LAY_VIEW_CODE_DOINON_HASH_TABLE:
				view.ShowData ((Hashtable)notification.body);
				break;
			case (uint)MessageId.DOI_MAT_KHAU_RESPONSE:
				ManagerSingleton<ViewCodeManager>.Instance.GetDataFinish ();
				break;
			}
		}
	}
}
