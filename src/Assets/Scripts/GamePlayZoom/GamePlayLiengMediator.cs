/*
 * Connects the table view to the Gate notification system. listReferNotification lists the
 * notification ids this mediator takes. handleNotification casts each notification body to the
 * shape its sender packed and calls the matching method on the view, or on the
 * GamePlayLiengManager singleton for player actions such as ready, new game, skip, quit and
 * incoming server commands. Each case uses direct casts, so a body of another type or a different
 * boxed number type throws an InvalidCastException. Nothing happens when the view component is not
 * a GamePlayLiengView.
 */
using MVC.entrance.gate;
using MVC.interfaces;
using Sfs2X.Entities.Data;
using Sfs2X.Util;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class GamePlayLiengMediator : ViewMediator 
{

    /// <summary>
    /// Registered under eMediatorType.GAME_PLAY unless the caller passes another id.
    /// </summary>
    public GamePlayLiengMediator(GamePlayLiengView view,uint id = (uint)eMediatorType.GAME_PLAY)
        : base(id, view)
    {

    }
    public override IList<uint> listReferNotification()
    {
        // PLAYER_CHEAT_REQ is an eUserGameCommandType value cast to uint, so it shares the switch
        // in handleNotification with the eNotifiId values. Its number must not be the same as any
        // listed eNotifiId.
        return new List<uint>(){
                (uint)eNotifiId.HandUpdateMoney,
                (uint)eNotifiId.InitPlayerUI,
                (uint)eNotifiId.HandDrawCard,
                (uint)eNotifiId.Ready,
                (uint)eNotifiId.NewPlay,
                (uint)eNotifiId.Discard_,
                (uint)eNotifiId.BindPlayerView,
                (uint)eNotifiId.ReFreshSlot_,
                (uint)eNotifiId.HandCommand,
                (uint)eNotifiId.HandRequestRefresGame,
                (uint)eNotifiId.ShowTurn,
                (uint)eNotifiId.ShowMessageWarning,
                (uint)eNotifiId.ShowPokerDiscard,
                (uint)eNotifiId.RestartGame,
                (uint)eNotifiId.ShowStartGame,
                (uint)eNotifiId.QuitRoom,
                (uint)eNotifiId.KTRConfirm,
                (uint)eNotifiId.HandClearMaster,
                (uint)eNotifiId.HandSetMeTurn,
                (uint)eNotifiId.FinishGame,
                (uint)eNotifiId.HandShowMoneyExchange,
                (uint)eNotifiId.HandDelayFinish,
                (uint)eNotifiId.HandRefreshGame,
                (uint)eNotifiId.HandClearStatusPlayer,
                (uint)eNotifiId.ResponseDiscard,
                (uint)eNotifiId.ResheduleChat,
                (uint)eNotifiId.ClearState,
                (uint)eNotifiId.ShowDiscardWhenResume,
                (uint)eNotifiId.ShowBettingWhenResume,
                (uint)eNotifiId.HandUpdateDealer,
                (uint)eNotifiId.HandChangeTurn,
                (uint)eNotifiId.HandChangeState,
                (uint)eNotifiId.HandChangeStatus,
                (uint)eNotifiId.HandEndTurn,
                (uint)eNotifiId.HandShowResult,
                (uint)eNotifiId.HandViewCardHelp,
                (uint)eNotifiId.HandSetTurn,
                (uint)eNotifiId.HandCutMoney,
                (uint)eUserGameCommandType.PLAYER_CHEAT_REQ
            };
    }

    public override void handleNotification(INotification notification)
    {
        // The as cast gives null for any other view type, and then every notification is ignored.
        GamePlayLiengView thisView = _viewComponent as GamePlayLiengView;
        if (thisView != null)
        {
            switch (notification.notifyId)
            {
                case (uint)eUserGameCommandType.PLAYER_CHEAT_REQ:
                    // The body is an object array whose second element is the message text.
                    UIManager.Instance.ShowMessage((string)((object[])notification.body)[1]);
                    break;
                case (uint)eNotifiId.HandCutMoney://cut tien
                    thisView.HandCutMoney((ActionGamePokerModel)notification.body);
                    break;
                case (uint)eNotifiId.HandSetTurn:
                    object[] datas = (object[])notification.body;
                    // The body is a byte array followed by three longs. A boxed int in any of the
                    // last three places fails the (long) unboxing.
                    thisView.SetTurnCurrentPlayer((byte[])datas[0], (long)datas[1], (long)datas[2], (long)datas[3]);
                    break;
                case (uint)eNotifiId.HandViewCardHelp:
                    thisView.HandOnClickViewCardHelp((int)notification.body);
                    break;
                case (uint)eNotifiId.HandShowResult://show ket qua
                    object[] datas1 = (object[])notification.body;
                    // The hand reveal runs as a coroutine on the view. The body holds a ByteArray,
                    // a Pots array and a byte, in that order.
                    thisView.StartCoroutine(thisView.HandViewPoker((ByteArray)datas1[0], (Pots[])datas1[1], (byte)datas1[2]));
                    break;
                case (uint)eNotifiId.HandEndTurn://ket thuc luot
                    thisView.HandEndTurn((ActionGamePokerModel)notification.body);
                    break;
                case (uint)eNotifiId.HandChangeStatus://Thay doi trang thai player
                    thisView.HandChangeStatus((ActionGamePokerModel)notification.body);
                    break;
                case (uint)eNotifiId.HandChangeState:
                    thisView.HandChangeState((ChageStateModel)notification.body);
                    break;
                case (uint)eNotifiId.HandChangeTurn:
                    thisView.ChangeTurn((ChangeTurnModel)notification.body);
                    break;
                case (uint)eNotifiId.HandUpdateDealer:
                    thisView.UpdateDealer((string)notification.body);
                    break;
                case (uint)eNotifiId.HandUpdateMoney:
                    object[] arr = (object[])notification.body;
                    // Matches the {userName, money} array built by the manager, so money must be
                    // boxed as a long.
                    thisView.UpdateMoneyPoker((string)arr[0], (long)arr[1]);
                    break;
                case (uint)eNotifiId.HandShowMoneyExchange:
                    thisView.HandShowMoneyExchange((SFSObject)notification.body);
                    break;
                case (uint)eNotifiId.FinishGame:
                    thisView.StartCoroutine(thisView.ShowFinishPoker((FinishPokerModel)notification.body));
                    break;
                case (uint)eNotifiId.HandSetMeTurn:
                    // The body is cast to a FinishPokerModel and shown the same way as FinishGame.
                    thisView.StartCoroutine(thisView.ShowFinishPoker((FinishPokerModel)notification.body));
                    break;
                case (uint)eNotifiId.HandRequestRefresGame:
                    // A refresh request makes the manager start processing commands through
                    // StartProcessCommand.
                    GamePlayLiengManager.Instance.StartProcessCommand();
                    break;
                case (uint)eNotifiId.HandClearMaster:
                    thisView.UpdateMaster((IPlayer)notification.body);
                    break;
                case (uint)eNotifiId.HandCommand:
                    // Incoming server SFSObjects are sent to the manager, not the view.
                    GamePlayLiengManager.Instance.CommandRecive((SFSObject)notification.body);
                    break;
                case (uint)eNotifiId.HandDrawCard:
                    thisView.DrawCard();
                    break;
                case (uint)eNotifiId.Ready:
                    GamePlayLiengManager.Instance.OnReady();
                    break;
                case (uint)eNotifiId.NewPlay:
                    GamePlayLiengManager.Instance.OnStart();
                    break;
                case (uint)eNotifiId.Discard_:
                    // Discard_ leads to OnSkip, which sends an empty discard, not to OnDiscard.
                    GamePlayLiengManager.Instance.OnSkip();
                    break;
                case (uint)eNotifiId.BindPlayerView:
                    thisView.AddSlot((IPlayer)notification.body);
                    break;
                case (uint)eNotifiId.ReFreshSlot_:
                    thisView.RemoveSlot((IPlayer)notification.body);
                    break;
                case (uint)eNotifiId.ShowTurn:
                    object[] dataArr = (object[])notification.body;
                    // The third element must be a boxed float, as the manager's ChangeTurn
                    // coroutines send it.
                    thisView.Turn((string)dataArr[0], (bool)dataArr[1], (float)dataArr[2]);
                    break;
                case (uint)eNotifiId.ShowMessageWarning:
                    thisView.DisplayMessageWarning((MessageInGameModel)notification.body);
                    break;
                case (uint)eNotifiId.ShowPokerDiscard:
                    object[] dataObj = (object[])notification.body;
                    thisView.Discard((byte[])dataObj[0], (string)dataObj[1], (int)dataObj[2]);
                    break;
                case (uint)eNotifiId.RestartGame:
                    thisView.RestartGame();
                    break;
                case (uint)eNotifiId.ShowStartGame:
                    // The whole seconds computed in the manager's OnDelayStartGame.
                    thisView.ShowStartTime((int)notification.body);
                    break;
                case (uint)eNotifiId.QuitRoom:
                    GamePlayLiengManager.Instance.OnQuitRoom();
                    break;
                case (uint)eNotifiId.KTRConfirm:
                    GamePlayLiengManager.Instance.OnQuitRoomConfirm();
                    break;
                case (uint)eNotifiId.HandDelayFinish:
                    // The float matches time / 2000 - 2 sent by the manager's RestartGame
                    // coroutine.
                    thisView.ShowDelayFinish((float)notification.body);
                    break;
                case (uint)eNotifiId.HandRefreshGame:
                    // Sent by OnUpdateGame only after playersInGame has been rebuilt, so the view
                    // sees the current seat list.
                    thisView.HandUpdateGame((UpdateDataModel)notification.body);
                    break;
                case (uint)eNotifiId.ClearState:
                    thisView.OnClearState();
                    break;
                case (uint)eNotifiId.ShowDiscardWhenResume:
                    thisView.ShowDiscardWhenResume((byte[])notification.body);
                    break;
                case (uint)eNotifiId.ShowBettingWhenResume:
                    // The body must be a boxed int; a long or a byte here throws when unboxed.
                    thisView.ShowBettingWhenResume((int)notification.body);
                    break;
                default:
                    break;
            }
        }
    }
}
