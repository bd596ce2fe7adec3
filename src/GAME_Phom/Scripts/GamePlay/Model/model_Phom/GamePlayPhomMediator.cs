/*
 * Routes the Phom game's notifications to one of two places: player actions go to the
 * GamePlayPhomManager singleton, and server responses and player changes go to the
 * GamePlayPhomView. listReferNotification declares the ids this mediator takes. handleNotification
 * switches on notifyId and unboxes the body in a shape that each id fixes: an object[], a byte[],
 * a model or a string. If a sender builds a body in another shape, the cast throws an
 * InvalidCastException instead of being ignored.
 */
using MVC.entrance.gate;
using MVC.interfaces;
using System.Collections.Generic;
using UnityEngine;

public class GamePlayPhomMediator : ViewMediator
{
    /// <summary>
    /// The id defaults to EGame.Phom cast to uint, and the base class receives it together with the
    /// view.
    /// </summary>
    public GamePlayPhomMediator(GamePlayPhomView view, uint id = (uint)EGame.Phom) : base(id, view)
    {
    }

    public override IList<uint> listReferNotification()
    {
        // A new list is built on every call, so callers cannot share or change one stored list.
        return new List<uint>() {
            (uint)ENotify.StartGame,
            (uint)ENotify.OnSkipGame,
            (uint)ENotify.UpdatePlayer,
            (uint)ENotify.RemovePlayer,
            (uint)ENotify.UpdateMasterPlayer,
            (uint)ENotify.DealCard,
            (uint)ENotify.OnExitRoomAction,
            (uint)ENotify.Discard,
            (uint)ENotify.GameStartNewRound,
            (uint)ENotify.ConfirmGame,
            (uint)ENotify.DelayStartGame,
            (uint)ENotify.ChangePlayerCam,
            (uint)ENotify.DiscardReponse,
            (uint)ENotify.PickCardRequest,
            (uint)ENotify.PickCardReponse,
            (uint)ENotify.TakeCard,
            (uint)ENotify.TakeCardRequest,
            (uint)ENotify.OnExitRoomAction,
            (uint)ENotify.ConfirmQuitRoomRequest,
            (uint)ENotify.SentCardReponse,
            (uint)ENotify.SentCardRequest,
            (uint)ENotify.ShowOffCardReponse,
            (uint)ENotify.ShowOffCardRequest,
            (uint)ENotify.GetInfoUser,
            (uint)ENotify.FinishGame,
            (uint)ENotify.OnQuitRoomRequest,
            (uint)ENotify.AutoShowOffCardReponse,
            (uint)ENotify.OnSubmitFail,
            (uint)ENotify.UCardReponse,
            (uint)ENotify.UCardRequest,
            (uint)ENotify.UpdateData
        };
    }

    public override void handleNotification(INotification notification)
    {
        // The `as` cast yields null when the view component is not a GamePlayPhomView, and the
        // guard below then drops the notification with no effect.
        var view = _viewComponent as GamePlayPhomView;

        if (view == null)
        {
            return;
        }

        switch (notification.notifyId)
        {
            case (uint)ENotify.StartGame:
                GamePlayBase<GamePlayPhomManager>.Instance.OnStart();
                break;
            case (uint)ENotify.OnSkipGame:
                GamePlayBase<GamePlayPhomManager>.Instance.OnSkip();
                break;
            case (uint)ENotify.UpdatePlayer:
                view.OnAddPlayer((IPlayer)notification.body);
                break;
            case (uint)ENotify.GameStartNewRound:
                view.OnUpdateGame((UpdateGamePhomModel)notification.body);
                break;
            case (uint)ENotify.RemovePlayer:
                view.OnRemovePlayer((IPlayer)notification.body);
                break;
            case (uint)ENotify.UpdateMasterPlayer:
                view.OnUpdateMaster((IPlayer)notification.body);
                break;
            case (uint)ENotify.DealCard:
                view.OnDrawCard();
                break;
            case (uint)ENotify.ConfirmGame:
                GamePlayBase<GamePlayPhomManager>.Instance.StartProcessCommand();
                break;
            case (uint)ENotify.DelayStartGame:
                // The body is a two-element object[] holding a boxed int and a string; unboxing
                // needs the exact boxed type, so a boxed short or long here would throw.
                object[] delayStartdata = (object[])notification.body;
                view.OnShowStartTime((int)delayStartdata[0], (string)delayStartdata[1]);
                break; 
            case (uint)ENotify.ChangePlayerCam:
                view.OnTurn((UpdateGamePhomModel)notification.body);
                break;
            case (uint)ENotify.Discard:
                object[] disCardReponse = (object[])notification.body;
                // The card must be boxed as a byte. For example, a boxed int 5 fails this (byte)
                // unboxing even though its value fits in a byte.
                GamePlayBase<GamePlayPhomManager>.Instance.OnDiscardRequest((byte)disCardReponse[0]);
                break;
            case (uint)ENotify.DiscardReponse:
                object[] disCard = (object[])notification.body;
                // The response body holds a string first and a boxed byte second; the order
                // matters because each element is cast by position.
                view.OnDiscardReponse((string)disCard[0], (byte)disCard[1]);
                break;
            case (uint)ENotify.PickCardRequest:
                GamePlayBase<GamePlayPhomManager>.Instance.OnPickcardRequest();
                break;
            case (uint)ENotify.PickCardReponse:
                object[] pickCard = (object[])notification.body;
                view.OnBocBaiReponse((string)pickCard[0], (byte)pickCard[1]);
                break;
            case (uint)ENotify.TakeCardRequest:
                GamePlayBase<GamePlayPhomManager>.Instance.OnTakeCardRequest();
                break;
            case (uint)ENotify.TakeCard:
                view.OnAnBaiReponse((DataPhomModel)notification.body);
                break;
            case (uint)ENotify.ShowOffCardRequest:
                // This request body is a bare byte[], not wrapped in an object[] as most other
                // bodies are.
                byte[] cards = (byte[])notification.body;
                GamePlayBase<GamePlayPhomManager>.Instance.OnRequsetShowOff(cards);
                break;
            case (uint)ENotify.ShowOffCardReponse:
                object[] ShowOffPickCard = (object[])notification.body;
                view.OnShowOffReponse((string)ShowOffPickCard[0], (Sfs2X.Util.ByteArray[])ShowOffPickCard[1], (byte[])ShowOffPickCard[2]);
                break;
            // The automatic show-off response goes to the same view handler as the manual one,
            // with the same three-element body, so both are drawn the same way.
            case (uint)ENotify.AutoShowOffCardReponse:
                object[] AutoshowOffPick = (object[])notification.body;
                view.OnShowOffReponse((string)AutoshowOffPick[0], (Sfs2X.Util.ByteArray[])AutoshowOffPick[1], (byte[])AutoshowOffPick[2]);
                break;
            case (uint)ENotify.SentCardRequest:
                object[] sendCardRequest = (object[])notification.body;
                // The body holds a boxed byte first and a byte[] of cards second.
                GamePlayBase<GamePlayPhomManager>.Instance.OnSentCardRequest((byte)sendCardRequest[0], (byte[])sendCardRequest[1]);
                break;
            case (uint)ENotify.SentCardReponse:
                view.OnSentCardReponse((DataPhomModel)notification.body);
                break;
            case (uint)ENotify.UCardRequest:
                GamePlayBase<GamePlayPhomManager>.Instance.OnUCardRequest();
                break;
            case (uint)ENotify.UCardReponse:
                break;
            case (uint)ENotify.OnExitRoomAction:
                GamePlayBase<GamePlayPhomManager>.Instance.OnQuitRoom();
                break;
            case (uint)ENotify.GetInfoUser:
                object[] info = (object[])notification.body;
                // Element 2 is never read, but the body still needs at least four elements because
                // index 3 is accessed.
                view.UpdateUserInfo((string)info[0], (string)info[1], (string)info[3]);
                break;
            case (uint)ENotify.FinishGame:
                UpdateFinishGamePhomModel res = (UpdateFinishGamePhomModel)notification.body;
                view.OnFinishGame(res);
                break;
            case (uint)ENotify.ConfirmQuitRoomRequest:
                GamePlayBase<GamePlayPhomManager>.Instance.OnQuitRoomConfirm();
                break;
            case (uint)ENotify.OnSubmitFail:
                string message = (string)notification.body;
                view.OnSubmitFail(message);
                break;
            case (uint)ENotify.UpdateData:
                break;
            // Ids that have no case here are ignored.
            default:
                break;
        }
    }
}
