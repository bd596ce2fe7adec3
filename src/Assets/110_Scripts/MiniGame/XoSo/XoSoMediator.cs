/*
 * Routes lottery and balance notifications from Gate to a XoSoView. It registers eight
 * notification ids and calls the matching view method for each. Bodies are cast to the types their
 * senders use, such as a long amount or the balance array from XoSoManager.OnBetXoSo.
 */
using System.Collections;
using System.Collections.Generic;
using MVC.entrance.gate;
using UnityEngine;

public class XoSoMediator : ViewMediator
{
    /// <summary>
    /// Registers with id 36 unless a caller gives another.
    /// </summary>
    public XoSoMediator(XoSoView view, uint id = 36) : base(id, view) { }

    /// <summary>
    /// Only the ids in this list reach handleNotification.
    /// </summary>
    public override IList<uint> listReferNotification()
    {
        return new List<uint> {
            XoSoCommand.HIEN_THI_TYPE_XOSO,
            XoSoCommand.SELECT_MONEY,
            XoSoCommand.SELECT_TYPE_XO_SO,
            XoSoCommand.HIEN_THI_DSCUOC,
            XoSoCommand.HISTORY,
            XoSoCommand.KQ_XOSO,
            XoSoCommand.RESET_CUOC,
            TopCommand.UPDATE_BALANCE
        };
    }

    public override void handleNotification(MVC.interfaces.INotification notification)
    {
        // The view is cast each time; anything other than a XoSoView ignores every notification.
        XoSoView view = _viewComponent as XoSoView;
        if (view != null)
        {
            switch (notification.notifyId)
            {
                case XoSoCommand.HIEN_THI_TYPE_XOSO:
                    view.ShowXoSoType();
                    break;
                case XoSoCommand.SELECT_MONEY:
                    view.Betting((long)notification.body);
                    break;
                case XoSoCommand.SELECT_TYPE_XO_SO:
                    view.SelectType((ButtonXoSo)notification.body);
                    break;
                case XoSoCommand.HIEN_THI_DSCUOC:
                    view.SetBetList((ArrayList)notification.body);
                    break;
                case XoSoCommand.HISTORY:
                    view.ShowHistory();
                    break;
                case XoSoCommand.KQ_XOSO:
                    view.OnShowResult();
                    break;
                case XoSoCommand.RESET_CUOC:
                    view.OnResetCuoc();
                    break;
                case TopCommand.UPDATE_BALANCE:
                    object[] moneyInfo = (object[])notification.body;
                    // Turns the array into updateMoney's order: balance parsed to long, then
                    // currency, then user name. For example, a body of "u1", "500", null, "XU"
                    // calls updateMoney(500, "XU", "u1").
                    view.updateMoney(long.Parse(moneyInfo[1].ToString()), (string)moneyInfo[3], (string)moneyInfo[0]);
                    break;
                default:
                    break;
            }
        }
    }
}
