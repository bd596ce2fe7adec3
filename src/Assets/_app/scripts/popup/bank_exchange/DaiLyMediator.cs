/*
 * Routes agent-list notifications to a DaiLyView. GET_LIST_DAILY asks DaiLyManager to fetch the
 * list, SHOW_LIST_DAILY passes the received ArrayList to the view, and SHOW_TRANSFER opens the
 * transfer screen for the username sent by a DaiLyItem. Nothing is handled when the view component
 * is not a DaiLyView.
 */
using MVC.entrance.gate;
using MVC.interfaces;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DaiLyMediator : ViewMediator
{
    public const uint ID = 41;
    public DaiLyMediator(DaiLyView view, uint id = ID) : base(id, view) { }
    /// <summary>
    /// These three ids match the cases in handleNotification, and any other id falls through the
    /// switch with no effect.
    /// </summary>
    public override IList<uint> listReferNotification()
    {
        return new List<uint>() { NotifyConst.GET_LIST_DAILY, NotifyConst.SHOW_LIST_DAILY, NotifyConst.SHOW_TRANSFER };
    }
    public override void handleNotification(INotification notification)
    {
        DaiLyView view = _viewComponent as DaiLyView;
        if (view != null)
        {
            uint id = notification.notifyId;
            switch (id)
            {
                case NotifyConst.GET_LIST_DAILY:
                    DaiLyManager.Instance.GetListDaiLy();
                    break;
                case NotifyConst.SHOW_LIST_DAILY:
                    view.ShowDSDaiLy((ArrayList)notification.body);
                    break;
                case NotifyConst.SHOW_TRANSFER:
                    view.ShowChuyenKhoan((string)notification.body);
                    break;
            }
        }
    }
}
