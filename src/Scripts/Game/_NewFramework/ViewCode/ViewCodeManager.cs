/*
 * Keeps a code hashtable handed in from outside and, on request, broadcasts it through the gate as
 * a notification.
 */
using UnityEngine;
using System.Collections;
using MVC.entrance.gate;

public class ViewCodeManager : ManagerSingleton<ViewCodeManager>
{
	public Hashtable code{ get; private set;}
	public void SetData(Hashtable _code)
	{
		code = _code;
	}
	public void GetDataFinish()
	{
		Gate.instance.sendNotification ((uint)MessageId.LAY_VIEW_CODE_DOINON_HASH_TABLE, code);
	}
}
