/*
 * Routes gameplay notifications for the Bau Cua table between the gate, the table view and the
 * GamePlayXocDiaManager singleton. The list method declares which notification ids the mediator
 * reacts to. The handler casts the view to GamePlayXocDiaView, which GamePlayBauCuaView inherits,
 * so the Xoc Dia view methods it overrides are the ones that run. Events named as view updates
 * mostly go to the view; requests such as betting, sitting, banker requests and quitting go to the
 * manager.
 */
using System.Collections;
using System.Collections.Generic;
using MVC.entrance.gate;
using MVC.interfaces;

public class GamePlayBauCuaMediator : ViewMediator
{
    /// <summary>
    /// The default id is the Xoc Dia mediator id, and GamePlayBauCuaView also passes it explicitly
    /// when it registers this mediator.
    /// </summary>
    public GamePlayBauCuaMediator(GamePlayBauCuaView view, uint id = ViewMediatorID.GamePlayXDMediatorID) : base(id, view)
    {
    }


    /// <summary>
    /// Each id here needs a matching case below to have any effect; an id with no case falls
    /// through the switch and nothing happens.
    /// </summary>
    public override IList<uint> listReferNotification()
    {
        return new List<uint>()
        {
            NotificationEvent.PlayerBetting,
            NotificationEvent.PlayerBettingUpdateView,
            NotificationEvent.PlayerCancelBettingUpdateView,
            NotificationEvent.RemovePort,
            NotificationEvent.KickPlayerSlostUpdateView,
            NotificationEvent.KickPlayerUpdateView,
            NotificationEvent.PlayerRebet,
            NotificationEvent.PlayerRebetUpdateView,
            NotificationEvent.GamePlayStateUpdateView,
            NotificationEvent.PersonChipValueUpdateView,
            NotificationEvent.PersonChipValueSelectUpdateView,
            NotificationEvent.PersonCancelBettingUpdateView,
            NotificationEvent.PersonCancelBetting,
            NotificationEvent.PlayerBetTwo,
            NotificationEvent.FinishGamePlayXocDiaUpdateView,
            NotificationEvent.GetPot,
            NotificationEvent.RequestBanker,
            NotificationEvent.RequestSitdow,
            NotificationEvent.RequestStandUp,
            NotificationEvent.AddUserWaittingUpdateView,
            NotificationEvent.AddUserSitDownUpdateView,
            NotificationEvent.RemoveUserPlayingUpdateView,
            NotificationEvent.AddBankerResultUpdateView,
            NotificationEvent.GetDataWaitingPlayer,
            NotificationEvent.UpdateListUserCanBanker,
            NotificationEvent.ReqConfirmQuitRoom,
            NotificationEvent.ReqQuitRoom,
            NotificationEvent.GetDataResultDisplay,
            NotificationEvent.ChangeDisplayResult,
            NotificationEvent.RemovePortUpdateView,
            NotificationEvent.CancelBetBankerUpdateView
        };
    }

    public override void handleNotification(INotification notification)
    {
        // A null result means the view is not part of the Xoc Dia view family, so the whole
        // notification is dropped.
        GamePlayXocDiaView view = _viewComponent as GamePlayXocDiaView;
        if (view != null)
        {
            switch (notification.notifyId)
            {
                case NotificationEvent.CancelBetBankerUpdateView:
                    view.BankerCancelBet((PlayerCancelBetModel)notification.body);
                    break;
                case NotificationEvent.RemovePortUpdateView:
                    view.OnRemoveMasster((string)notification.body);
                    break;
                case NotificationEvent.PlayerBetting:
                    view.OnPlayerBet((PlayerBettingModel)notification.body);
                    break;
                // The body is not read here; the manager is only told to start processing its
                // queued commands.
                case NotificationEvent.PlayerBettingUpdateView:
                    GamePlayBase<GamePlayXocDiaManager>.Instance.StartProcessCommand();
                    break;
                // The body must be a boxed int, which the manager receives as the identifier of
                // the bet being cancelled.
                case NotificationEvent.PlayerCancelBettingUpdateView:
                    GamePlayBase<GamePlayXocDiaManager>.Instance.OnPlayerCancelBet((int)notification.body);
                    break;
                // The body is a boxed int naming the pot that the master sells; it is unboxed
                // straight to int, so any other type throws.
                case NotificationEvent.RemovePort:
                    GamePlayBase<GamePlayXocDiaManager>.Instance.OnMasterSellPort((int)notification.body);
                    break;
                case NotificationEvent.KickPlayerSlostUpdateView:
                    break;
                case NotificationEvent.KickPlayerUpdateView:
                    view.OnRemovePlayer((IPlayer)notification.body);
                    break;
                case NotificationEvent.PlayerRebet:
                    GamePlayBase<GamePlayXocDiaManager>.Instance.PlayerBet((int)notification.body);
                    break;
                case NotificationEvent.PlayerRebetUpdateView:
                    break;
                case NotificationEvent.GamePlayStateUpdateView:
                    view.SetRoomState((GameStateModel)notification.body);
                    break;
                // The body is the full array of chip denominations the local player can pick from.
                case NotificationEvent.PersonChipValueUpdateView:
                    view.SetChipValues((long[])notification.body);
                    break;
                // Selecting a chip updates both the highlight in the view and the value the
                // manager uses for later bets, so the two stay the same.
                case NotificationEvent.PersonChipValueSelectUpdateView:
                    view.PlayerSelectChip((long)notification.body);
                    GamePlayBase<GamePlayXocDiaManager>.Instance.OnPlayerSelectChip((long)notification.body);
                    break;
                case NotificationEvent.PersonCancelBettingUpdateView:
                    GamePlayBase<GamePlayXocDiaManager>.Instance.OnPlayerReBet();
                    break;
                case NotificationEvent.PersonCancelBetting:
                    view.PlayerCancelBet((PlayerCancelBetModel)notification.body);
                    break;
                // The body must be a PlayerBetXocDia, which the manager uses to double that bet.
                case NotificationEvent.PlayerBetTwo:
                    GamePlayBase<GamePlayXocDiaManager>.Instance.DoubleBet((PlayerBetXocDia)notification.body);
                    break;
                case NotificationEvent.FinishGamePlayXocDiaUpdateView:
                    view.OnFinishGame((FinishXocDiaModel)notification.body);
                    break;
                // The body is an array of pot entries used to set the payout ratio shown for each
                // pot.
                case NotificationEvent.GetPot:
                    view.SetRatio((pot[])notification.body);
                    break;
                case NotificationEvent.RequestBanker:
                    GamePlayBase<GamePlayXocDiaManager>.Instance.RequestBanker();
                    break;
                case NotificationEvent.RequestSitdow:
                    GamePlayBase<GamePlayXocDiaManager>.Instance.RequestSit();
                    break;
                case NotificationEvent.RequestStandUp:
                    GamePlayBase<GamePlayXocDiaManager>.Instance.RequestUp();
                    break;
                case NotificationEvent.AddUserWaittingUpdateView:
                    view.OnAddPlayerWaitting((IPlayer)notification.body);
                    break;
                case NotificationEvent.AddUserSitDownUpdateView:
                    view.OnAddPlayerSit((IPlayer)notification.body);
                    break;
                case NotificationEvent.RemoveUserPlayingUpdateView:
                    view.OnRemovePlayerWaitting((IPlayer)notification.body);
                    break;
                case NotificationEvent.AddBankerResultUpdateView:
                    view.OnAddBanker((string)notification.body);
                    break;
                case NotificationEvent.GetDataWaitingPlayer:
                    view.GetPlayerWaitting();
                    break;
                // The body is an object array of at least four items, in fixed order: a string,
                // another string, an IPlayer, then a string, matching the parameters of
                // UpdatePlayer.
                case NotificationEvent.UpdateListUserCanBanker:
                    object[] data = (object[])notification.body;
                    view.UpdatePlayer((string)data[0], (string)data[1], (IPlayer)data[2], (string)data[3]);
                    break;
                case NotificationEvent.ReqConfirmQuitRoom:
                    GamePlayBase<GamePlayXocDiaManager>.Instance.OnQuitRoomConfirm();
                    break;
                case NotificationEvent.ReqQuitRoom:
                    GamePlayBase<GamePlayXocDiaManager>.Instance.OnQuitRoom();
                    break;
                // Result data for the finished round is requested from the manager, not taken from
                // the body.
                case NotificationEvent.GetDataResultDisplay:
                    GamePlayBase<GamePlayXocDiaManager>.Instance.GetDataFinish();
                    break;
                // The flag is stored by the view and decides whether the result window opens at
                // the end of the finish animation.
                case NotificationEvent.ChangeDisplayResult:
                    view.UpdateDisplayFinish((bool)notification.body);
                    break;

            }
        }
    }
}
