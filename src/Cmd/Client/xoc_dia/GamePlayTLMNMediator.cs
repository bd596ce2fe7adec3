/*
 * Routes card-table notifications either to a GamePlayTLMNView or to the GamePlayTLMNManager
 * singleton. listReferNotification declares the notification ids this mediator subscribes to.
 * handleNotification switches on the incoming id and casts the notification body to the type each
 * handler takes. Table visuals go to the view: slots, turns, discards, messages, timers and
 * results. Game-flow actions go to the manager: ready, start, skip, discard, quitting and command
 * processing.
 */
using MVC.entrance.gate;
using MVC.interfaces;
using Sfs2X.Entities.Data;
using System.Collections.Generic;
using UnityEngine;

public class GamePlayTLMNMediator : ViewMediator
{
    /// <summary>
    /// The id defaults to the GAMEPLAY mediator name cast to uint, and both the id and the view go
    /// to the base ViewMediator.
    /// </summary>
    public GamePlayTLMNMediator(GamePlayTLMNView view, uint id = (uint)NameMediator.GAMEPLAY)
        : base(id, view)
    {

    }
    
    /// <summary>
    /// Builds a new list on every call. An id listed here that has no case in handleNotification
    /// reaches the default branch and does nothing.
    /// </summary>
    public override IList<uint> listReferNotification() {
        return new List<uint> {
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
            (uint)ID.ON_CARD_CLICK,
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
            (uint)ID.ON_BETTING_FOR_RESUME
        };
    }

    public override void handleNotification(INotification notification) {
        // If _viewComponent is not a GamePlayTLMNView, the as-cast yields null and every
        // notification is ignored, including the ones the manager would handle.
        var viewConponent = _viewComponent as GamePlayTLMNView;
        if (viewConponent != null)
        {
            // Each case casts the body directly, so a body of the wrong type throws
            // InvalidCastException. A null body throws when it is unboxed to a value type such as
            // byte, int or float.
            switch ((ID)notification.notifyId)
            {
                case ID.ON_NOTICE_EXCHANGE_CARD:
                    viewConponent.HandShowMoneyExchange((SFSObject)notification.body);
                    break;
                case ID.ON_FINISH_CARD_EFFECT:
                    viewConponent.ShowEfectWin((FinishTLMNModel)notification.body);
                    break;
                case ID.ON_FINISH_CARD:
                    viewConponent.ShowCardFinish((SummaryTLMN)notification.body);
                    break;
                case ID.COMMAND_START_PROCESS:
                    // Manager cases such as this one never touch the view and take no body, apart
                    // from COMMAND_RECIVE, which passes the body on as an SFSObject.
                    GamePlayTLMNManager.Instance.StartProcessCommand();
                    break;
                case ID.ON_CHANGE_MASTER:
                    viewConponent.UpdateMaster((IPlayer)notification.body);
                    break;
                case ID.COMMAND_RECIVE:
                    GamePlayTLMNManager.Instance.CommandRecive((SFSObject)notification.body);
                    break;
                case ID.ON_DISCARD:
                    GamePlayTLMNManager.Instance.OnDiscard();
                    break;
                case ID.ON_DRAW_CARD:
                    viewConponent.DrawCard();
                    break;
                case ID.ON_READY:
                    GamePlayTLMNManager.Instance.OnReady();
                    break;
                case ID.ON_START:
                    GamePlayTLMNManager.Instance.OnStart();
                    break;
                case ID.ON_SKIP:
                    GamePlayTLMNManager.Instance.OnSkip();
                    break;
                case ID.ON_ADD_SLOT:
                    viewConponent.AddSlot((IPlayer)notification.body);
                    break;
                case ID.ON_REMOVE_SLOT:
                    viewConponent.RemoveSlot((IPlayer)notification.body);
                    break;
                case ID.ON_TURN:
                    // The body must be an object array holding a string at index 0, a bool at 1
                    // and a float at 2. For example, {"a", true, 15f} passes those three values to
                    // Turn in that order.
                    object[] dataTurn = (object[])notification.body;
                    viewConponent.Turn((string)dataTurn[0], (bool)dataTurn[1], (float)dataTurn[2]);
                    break;
                case ID.ON_CARD_CLICK:
                    viewConponent.OnCardClick((byte)notification.body);
                    break;
                case ID.ON_NOTICE:
                    viewConponent.DisplayMessageWarning((MessageInGameModel)notification.body);
                    break;
                case ID.ON_INPUT:
                    object[] dataInput = (object[])notification.body;
                    // The body must be an object array holding a byte[] at index 0, a string at 1
                    // and an int at 2.
                    viewConponent.Discard((byte[])dataInput[0], (string)dataInput[1], (int)dataInput[2]);
                    break;
                case ID.ON_FINISH:
                    viewConponent.RestartGame();
                    break;
                case ID.ON_TIMER:
                    viewConponent.ShowStartTime((int)notification.body);
                    break;
                case ID.ON_QUIT_ROOM:
                    GamePlayTLMNManager.Instance.OnQuitRoom();
                    break;
                case ID.ON_QUIT_ROOM_CONFIRM:
                    GamePlayTLMNManager.Instance.OnQuitRoomConfirm();
                    break;
                case ID.ON_NEGATIVE_EFFECT:
                    viewConponent.ShowDelayFinish((float)notification.body);
                    break;
                case ID.GAME_UPDATE:
                    viewConponent.HandUpdateGame((UpdateGameModel)notification.body);
                    break;
                case ID.ON_UPDATE_USER_INFO:
                    object[] dataUpdateInfo = (object[])notification.body;
                    // Only indexes 0, 1 and 3 are read, and index 2 is skipped, so the array needs
                    // at least four elements or indexing throws.
                    viewConponent.UpdateUserInfo((string)dataUpdateInfo[0], (string)dataUpdateInfo[1], (string)dataUpdateInfo[3]);
                    break;
                case ID.ON_CLEAR_STATE:
                    viewConponent.OnClearState();
                    break;
                case ID.ON_DISCARD_FOR_RESUME:
                    // Resume cases replay state into the view: this one passes a byte array, and
                    // the betting case below passes an int.
                    viewConponent.ShowDiscardWhenResume((byte[]) notification.body);
                    break;
                case ID.ON_BETTING_FOR_RESUME:
                    viewConponent.ShowBettingWhenResume((int)notification.body);
                    break;
                // Any unlisted id falls through here without effect.
                default:
                    break;
            }
        }
    }
}
