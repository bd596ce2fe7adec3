/*
 * Routes MiniPoker notifications to the view. listReferNotification declares which ids this
 * mediator receives. handleNotification unpacks each body by its id and calls the matching
 * MiniPokerView method, except START_GAME, which goes to the shared MiniPokerManager instance
 * instead. Each id has a fixed body shape, so a sender must pack its object array in the index
 * order read here.
 */
using MVC.entrance.gate;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MVC.entrance;
using MVC.interfaces;

public class MiniPokerMediator : ViewMediator
{
    public MiniPokerMediator(MiniPokerView view, uint id = 34) : base(id, view)
    {

    }

    /// <summary>
    /// Danh sách những notify mà view quan tâm
    /// </summary>
    /// <returns></returns>
    public override IList<uint> listReferNotification()
    {
        // Only ids in this list reach handleNotification; an id listed here without a case below
        // falls to default and is ignored.
        return new List<uint> { 100, 
            62,
            (uint)UpdateGameNuoiGaCommand.UPDATE_BETTING, 
            (uint)UpdateGameNuoiGaCommand.START_GAME,
            (uint)UpdateGameNuoiGaCommand.NEW_CARD,
            (uint)UpdateGameNuoiGaCommand.FINISH_GAME,
            (uint)MainGameConst.CMD_UPDATE_JAR_MINIPOKER,
            (uint)MainGameConst.CMD_UPDATE_BXH_MINIPOKER,
            (uint)MainGameConst.CMD_UPDATE_MONEY_MINIPOKER,
            (uint)MainGameConst.CMD_UPDATE_MONEY
             };
    }


    /// <summary>
    /// Nhận notification
    /// </summary>
    /// <param name="notification"></param>
    public override void handleNotification(INotification notification)
    {
        // The as cast yields null when the component is not a MiniPokerView, and then every
        // notification is dropped.
        MiniPokerView _view = (_viewComponent as MiniPokerView);
        if (_view != null)
        {
            switch (notification.notifyId)
            {
                case (uint)MainGameConst.CMD_UPDATE_MONEY:
                    // Index 1 goes through ToString and long.Parse, so any value whose text is a
                    // whole number works, while indices 3 and 0 are cast directly and must be
                    // strings.
                    object[] moneyInfo = (object[])notification.body;
                    _view.updateMoney(long.Parse(moneyInfo[1].ToString()), (string)moneyInfo[3], (string)moneyInfo[0]);
                    break;
                case (uint)UpdateGameNuoiGaCommand.UPDATE_BETTING:
                    _view.ShowBetting((BettingList)notification.body);
                    break;
                case (uint)UpdateGameNuoiGaCommand.START_GAME:
                    object[] body = (object[])notification.body;
                    // Unboxing with (long) needs body[0] to be a boxed long exactly; a boxed int
                    // here throws InvalidCastException.
                    GamePlayBase<MiniPokerManager>.Instance.StartGame((long)body[0], (string)body[1]);
                    break;

                case (uint)UpdateGameNuoiGaCommand.NEW_CARD:
                    object[] newCard = (object[])notification.body;
                    byte[] value = (byte[])newCard[0];
                    byte potWin = (byte)newCard[1];
                    _view.InitNewCard(value, potWin);
                    break;
                case (uint)UpdateGameNuoiGaCommand.FINISH_GAME:
                    _view.ShowFinishGame((PlayerMiniPokerModel)notification.body);
                    break;
                case (uint)MainGameConst.CMD_UPDATE_JAR_MINIPOKER:
                    _view.ShowJar((Hashtable)notification.body);
                    break;
                case (uint)MainGameConst.CMD_UPDATE_BXH_MINIPOKER:
                    _view.ShowTop();
                    break;
                case (uint)MainGameConst.CMD_UPDATE_MONEY_MINIPOKER:
                    object[] jarInfo = (object[])notification.body;
                    _view.ShowJar((long)jarInfo[0],(long)jarInfo[1],(string)jarInfo[2]);
                    break;
                default:
                    break;
            }
        }
    }
}
