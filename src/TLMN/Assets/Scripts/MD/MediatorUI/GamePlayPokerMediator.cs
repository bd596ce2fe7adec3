/*
 * Routes game notifications either to the poker table view or to the shared GamePlayTLMNManager.
 * listReferNotification declares the ids this mediator subscribes to. handleNotification casts
 * each notification body to the shape that id carries, then calls the matching view or manager
 * method. Board updates and finish results run as coroutines on the view. Nothing happens when the
 * attached view is not a GamePlayPokerView.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using Sfs2X.Entities.Data;
using Sfs2X.Util;
using MVC.entrance.gate;
using MVC.interfaces;

public class GamePlayPokerMediator : ViewMediator
{
    /// <summary>
    /// The id defaults to the GAME_PLAY mediator type and is passed, together with the view, to
    /// ViewMediator.
    /// </summary>
    public GamePlayPokerMediator(GamePlayPokerView view, uint id = (uint)eMediatorType.GAME_PLAY)
        : base(id, view)
    {
    }

    /// <summary>
    /// Some ids listed here have no case in handleNotification and produce no action: ON_DISCARD,
    /// ON_QUIT_ROOM_ASTART, ON_AUTO_QUIT_GAMEPLAY and ON_UPDATE_USER_INFO.
    /// </summary>
    public override IList<uint> listReferNotification()
    {
        return new List<uint>
        {
            MessageConstant.NOTIFY_USER_POKER_UPDATE_MONEY,
            (uint)ID.ON_DISCARD,
            (uint)ID.ON_DRAW_CARD,
            (uint)ID.ON_READY,
            (uint)ID.ON_START,
            (uint)ID.ON_SKIP,
            (uint)ID.ON_ADD_SLOT,
            (uint)ID.ON_REMOVE_SLOT,
            (uint)ID.COMMAND_RECIVE,
            (uint)ID.COMMAND_START_PROCESS,
            (uint)ID.ON_TURN,
            (uint)ID.ON_NOTICE,
            (uint)ID.ON_INPUT,
            (uint)ID.ON_FINISH,
            (uint)ID.ON_TIMER,
            (uint)ID.ON_QUIT_ROOM,
            (uint)ID.ON_QUIT_ROOM_CONFIRM,
            (uint)ID.ON_CHANGE_MASTER,
            (uint)ID.ON_FINISH_CARD,
            (uint)ID.ON_FINISH_CARD_EFFECT,
            (uint)ID.ON_NOTICE_EXCHANGE_CARD,
            (uint)ID.ON_NEGATIVE_EFFECT,
            (uint)ID.GAME_UPDATE,
            (uint)ID.ON_QUIT_ROOM_ASTART,
            (uint)ID.ON_AUTO_QUIT_GAMEPLAY,
            (uint)ID.ON_UPDATE_USER_INFO,
            (uint)ID.ON_CLEAR_STATE,
            (uint)ID.ON_DISCARD_FOR_RESUME,
            (uint)ID.ON_BETTING_FOR_RESUME,
            PokerNotify.NOTIFY_DEALER,
            MessageConstant.NOTIFY_USER_CHANGE_TURN,
            MessageConstant.NOTIFY_USER_POKER_UPDATE_STATE,
            MessageConstant.NOTIFY_USER_POKER_UPDATE_MONEY_AFTER_ACTION,
            MessageConstant.NOTIFY_USER_END_TURN,
            PokerNotify.NOTIFY_UDATE,
            GamePlayNotify.SHOW_POPUP_HELP_POKER,
            PokerNotify.NOTIFY_BET,
            MessageConstant.NOTIFY_USER_POKER_WAITING_CUTTING_MONEY,
            (uint)eUserGameCommandType.PLAYER_CHEAT_REQ
        };
    }

    public override void handleNotification(INotification notification)
    {
        // The as cast gives null instead of throwing when the view is some other type, and the
        // null check then skips every case.
        GamePlayPokerView viewPoker = _viewComponent as GamePlayPokerView;
        if (viewPoker != null)
        {
            // Each case unboxes the body with a direct cast, so the sender must box the exact
            // type. A long boxed as an int, a wrong array element type, or a short array throws
            // instead of converting.
            switch (notification.notifyId)
            {
                case (uint)eUserGameCommandType.PLAYER_CHEAT_REQ:
                    // The body is an object array whose second element is the message text; the
                    // first element is not read.
                    UIManager.Instance.ShowMessage((string)((object[])notification.body)[1]);
                    break;
                case MessageConstant.NOTIFY_USER_POKER_WAITING_CUTTING_MONEY:
                    viewPoker.HandCutMoney((ActionGamePokerModel)notification.body);
                    break;
                case PokerNotify.NOTIFY_BET:
                    object[] bodyTN = (object[])notification.body;
                    // Body order is card bytes followed by three longs, passed through unchanged.
                    viewPoker.SetTurnCurrentPlayer((byte[])bodyTN[0], (long)bodyTN[1], (long)bodyTN[2], (long)bodyTN[3]);
                    break;
                case GamePlayNotify.SHOW_POPUP_HELP_POKER:
                    viewPoker.HandOnClickViewCardHelp((int)notification.body);
                    break;
                case PokerNotify.NOTIFY_UDATE:
                    object[] bodyVC = (object[])notification.body;
                    // The view method returns an iterator, so it must be started as a coroutine on
                    // the view. It stops if the view's GameObject is destroyed or deactivated. The
                    // body is a ByteArray, a Pots array and one byte, in that order.
                    viewPoker.StartCoroutine(viewPoker.HandViewPoker((ByteArray)bodyVC[0], (Pots[])bodyVC[1], (byte)bodyVC[2]));
                    break;
                case MessageConstant.NOTIFY_USER_END_TURN:
                    viewPoker.HandEndTurn((ActionGamePokerModel)notification.body);
                    break;
                case MessageConstant.NOTIFY_USER_POKER_UPDATE_MONEY_AFTER_ACTION:
                    viewPoker.HandChangeStatus((ActionGamePokerModel)notification.body);
                    break;
                case MessageConstant.NOTIFY_USER_POKER_UPDATE_STATE:
                    viewPoker.HandChangeState((ChageStateModel)notification.body);
                    break;
                case MessageConstant.NOTIFY_USER_CHANGE_TURN:
                    viewPoker.ChangeTurn((ChangeTurnModel)notification.body);
                    break;
                case PokerNotify.NOTIFY_DEALER:
                    // The body is a single string handed to the view as the dealer.
                    viewPoker.UpdateDealer((string)notification.body);
                    break;
                case MessageConstant.NOTIFY_USER_POKER_UPDATE_MONEY:
                    object[] data = (object[])notification.body;
                    // The body is a string and a long, in that order, for the money update.
                    viewPoker.UpdateMoneyPoker((string)data[0], (long)data[1]);
                    break;
                case (uint)ID.ON_NOTICE_EXCHANGE_CARD:
                    viewPoker.HandShowMoneyExchange((SFSObject)notification.body);
                    break;
                case (uint)ID.ON_FINISH_CARD_EFFECT:
                    viewPoker.ShowEfectWin((FinishTLMNModel)notification.body);
                    break;
                case (uint)ID.ON_FINISH_CARD:
                    // Also started as a coroutine, so the finish sequence can span several frames.
                    viewPoker.StartCoroutine(viewPoker.ShowFinishPoker((FinishPokerModel)notification.body));
                    break;
                case (uint)ID.COMMAND_START_PROCESS:
                    // Handled by the manager rather than the view, as are COMMAND_RECIVE,
                    // ON_READY, ON_START, ON_SKIP and both quit-room ids.
                    GamePlayTLMNManager.Instance.StartProcessCommand();
                    break;
                case (uint)ID.ON_CHANGE_MASTER:
                    viewPoker.UpdateMaster((IPlayer)notification.body);
                    break;
                case (uint)ID.COMMAND_RECIVE:
                    // The raw SFSObject is handed to the manager without being parsed here.
                    GamePlayTLMNManager.Instance.CommandRecive((SFSObject)notification.body);
                    break;
                case (uint)ID.ON_DRAW_CARD:
                    viewPoker.DrawCard();
                    break;
                case (uint)ID.ON_READY:
                    GamePlayTLMNManager.Instance.OnReady();
                    break;
                case (uint)ID.ON_START:
                    GamePlayTLMNManager.Instance.OnStart();
                    break;
                case (uint)ID.ON_SKIP:
                    GamePlayTLMNManager.Instance.OnSkip();
                    break;
                case (uint)ID.ON_ADD_SLOT:
                    viewPoker.AddSlot((IPlayer)notification.body);
                    break;
                case (uint)ID.ON_REMOVE_SLOT:
                    viewPoker.RemoveSlot((IPlayer)notification.body);
                    break;
                case (uint)ID.ON_TURN:
                    object[] bodyTurn = (object[])notification.body;
                    // The body is a string, a bool and a float, in that order; a double in the
                    // last slot would fail the unbox.
                    viewPoker.Turn((string)bodyTurn[0], (bool)bodyTurn[1], (float)bodyTurn[2]);
                    break;
                case (uint)ID.ON_NOTICE:
                    viewPoker.DisplayMessageWarning((MessageInGameModel)notification.body);
                    break;
                case (uint)ID.ON_INPUT:
                    object[] bodyFinish = (object[])notification.body;
                    // The body is card bytes, a string and an int, in that order, passed to
                    // Discard.
                    viewPoker.Discard((byte[])bodyFinish[0], (string)bodyFinish[1], (int)bodyFinish[2]);
                    break;
                case (uint)ID.ON_FINISH:
                    viewPoker.RestartGame();
                    break;
               
                case (uint)ID.ON_TIMER:
                    // The body must be a boxed int.
                    viewPoker.ShowStartTime((int)notification.body);
                    break;
                case (uint)ID.ON_QUIT_ROOM:
                    GamePlayTLMNManager.Instance.OnQuitRoom();
                    break;
                case (uint)ID.ON_QUIT_ROOM_CONFIRM:
                    GamePlayTLMNManager.Instance.OnQuitRoomConfirm();
                    break;
                case (uint)ID.ON_NEGATIVE_EFFECT:
                    // Unlike ON_TIMER, this body must be a boxed float.
                    viewPoker.ShowDelayFinish((float)notification.body);
                    break;
                case (uint)ID.GAME_UPDATE:
                    viewPoker.HandUpdateGame((UpdateDataModel)notification.body);
                    break;
                case (uint)ID.ON_CLEAR_STATE:
                    viewPoker.OnClearState();
                    break;
                case (uint)ID.ON_DISCARD_FOR_RESUME:
                    // The resume cases rebuild table state: the discard case takes raw card bytes,
                    // and the betting case takes a boxed int.
                    viewPoker.ShowDiscardWhenResume((byte[])notification.body);
                    break;
                case (uint)ID.ON_BETTING_FOR_RESUME:
                    viewPoker.ShowBettingWhenResume((int)notification.body);
                    break;
            }
        }
    }
}
