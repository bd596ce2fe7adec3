/*
 * Routes table notifications for the Xóc Đĩa screen in two directions: results the manager has
 * already applied to its own state go to GamePlayXocDiaView, and requests raised by the view (bet,
 * cancel, sell a pot, sit, stand, become banker, quit) go to the GamePlayXocDiaManager singleton.
 * Each case unboxes the body to the exact type its sender packs, so a sender that boxes a
 * different type makes the cast throw. The manager's state and the view are kept apart: the
 * manager tallies my bets and the finished-round data, while this mediator only relays.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MVC.entrance.gate;
using MVC.interfaces;
using MVC;

/// <summary>
/// Mediator của bàn Xóc Đĩa (id 4): thông báo của manager -> màn chơi, yêu cầu của màn chơi -> GamePlayXocDiaManager.
/// </summary>
public class GamePlayXocDiaMediator : ViewMediator
{
    public GamePlayXocDiaMediator(GamePlayXocDiaView view, uint id) :
        base(id, view)
    {
    }

    /// <summary>
    /// Each id handled by the switch below appears in this list and each listed id has a case; keep
    /// the two in step when adding a case.
    /// </summary>
    public override IList<uint> listReferNotification()
    {
        return new List<uint>()
        {
            GamePlayNotify.REQUEST_START_GAME,
            GamePlayXocDiaNotify.REQUEST_COMMAND,
            GamePlayNotify.PLAYER_BET,
            GamePlayNotify.PLAYER_EXIT_ROOM,
            GamePlayXocDiaNotify.PLAYER_CANCEL_BET,
            GamePlayXocDiaNotify.SELL_PORT,
            GamePlayXocDiaNotify.RESPONSE_CANCEL_BET,
            GamePlayXocDiaNotify.NOTIFI_MASSTER_SELL_PORT,
            GamePlayNotify.RESPONSE_EXIT_ROOM,
            GamePlayXocDiaNotify.GAME_STATE,
            GamePlayXocDiaNotify.INITTIAL_NUMBER_CHIP_VALUE,
            GamePlayXocDiaNotify.RESPONSE_SELECT_CHIP_VALUE,
            GamePlayXocDiaNotify.REQUEST_BET_MONEY_LAST_ROUND,
            GamePlayXocDiaNotify.RESPONSE_DOUBLE_BET,
            GamePlayXocDiaNotify.RESPONSE_FINISH_TIME_DATA,
            GamePlayXocDiaNotify.RESPONSE_RATIO,
            GamePlayXocDiaNotify.REQUEST_BECOME_BANKER,
            GamePlayXocDiaNotify.REQUEST_SIT,
            GamePlayXocDiaNotify.REQUEST_UP,
            GamePlayNotify.ADD_PLAYER_WAITING,
            GamePlayXocDiaNotify.ADD_PLAYER_SIT,
            GamePlayNotify.REMOVE_PLAYER_WAITING,
            GamePlayNotify.ADD_BANKER,
            GamePlayXocDiaNotify.GET_PLAYER_WAITING,
            GamePlayNotify.UPDATE_INFO,
            GamePlayNotify.CONFIRM_OUT_ROOM,
            GamePlayNotify.END_GAME_CONFIRM_OUT_ROOM,
            GamePlayXocDiaNotify.REQUEST_FINISH_DATA_RETURN,
            GamePlayRouletteNotify.UPDATE_STATE_BUTTON_DONE,
            GamePlayXocDiaNotify.CONFIRM_REMOVE_BANKER,
            GamePlayXocDiaNotify.UPDATE_LIST_PLAYER
        };
    }

    public override void handleNotification(INotification notification)
    {
        GamePlayXocDiaView view = _viewComponent as GamePlayXocDiaView;
        // The whole switch, including the requests bound for the manager, is skipped while the
        // view component is missing.
        if (view == null)
            return;

        switch (notification.notifyId)
        {
            case GamePlayXocDiaNotify.CONFIRM_REMOVE_BANKER:
                // By now the manager has already dropped that pot from its own tally of my current
                // bets.
                view.BankerCancelBet((PlayerCancelBetModel) notification.body);
                break;
            case GamePlayXocDiaNotify.UPDATE_LIST_PLAYER:
                // The body is the banker's userName; the manager sends it when the banker leaves
                // the banker seat or leaves the room.
                view.OnRemoveMasster((string) notification.body); 
                break;     

            case GamePlayNotify.PLAYER_BET: //player bet
                // For my own bets the manager has already added the amount to its per-pot tally
                // before this arrives.
                view.OnPlayerBet((PlayerBettingModel)notification.body);
                break;
            case GamePlayNotify.REQUEST_START_GAME:  //chung bat dau chay animation chia bai
                GamePlayBase<GamePlayXocDiaManager>.Instance.StartProcessCommand();
                break;
            case GamePlayXocDiaNotify.PLAYER_CANCEL_BET:
                // The body must be a boxed int; a boxed byte or long here would throw on unboxing.
                GamePlayBase<GamePlayXocDiaManager>.Instance.OnPlayerCancelBet((int)notification.body);
                break;
            case GamePlayXocDiaNotify.SELL_PORT:    //Chu nha ban cua
                GamePlayBase<GamePlayXocDiaManager>.Instance.OnMasterSellPort((int)notification.body);
                break;
            case GamePlayNotify.RESPONSE_EXIT_ROOM:  //ai do out room
                // Nothing to do here; the view is updated through PLAYER_EXIT_ROOM instead.
                break;
            case GamePlayNotify.PLAYER_EXIT_ROOM: //whon oout room
                view.OnRemovePlayer((IPlayer)notification.body);
                break;
            case GamePlayXocDiaNotify.REQUEST_COMMAND: //ai day dat cuoc
                // The manager sends the bet only once a chip value above zero has been selected,
                // so clicks before choosing a chip are ignored.
                GamePlayBase<GamePlayXocDiaManager>.Instance.PlayerBet((int)notification.body);
                break;
            case GamePlayXocDiaNotify.NOTIFI_MASSTER_SELL_PORT://Notify Master sell port
                // No view work here; for Bầu Cua the manager opens the buy-pot window itself.
                break;
            case GamePlayXocDiaNotify.GAME_STATE:// Change state of chess round
                view.SetRoomState((GameStateModel)notification.body);
                break;
            case GamePlayXocDiaNotify.INITTIAL_NUMBER_CHIP_VALUE: //set gia tri chip...
                view.SetChipValues((long[])notification.body);
                break;
            case GamePlayXocDiaNotify.RESPONSE_SELECT_CHIP_VALUE: // Nguoi choi chon chip tren bang
                view.PlayerSelectChip((long)notification.body);
                // The view highlights the chip first, then the manager stores the value that later
                // bets use.
                GamePlayBase<GamePlayXocDiaManager>.Instance.OnPlayerSelectChip((long)notification.body);
                break;
            case GamePlayXocDiaNotify.REQUEST_BET_MONEY_LAST_ROUND: //Yeu cau danh cuoc voi so tien van truoc 
                // Sends one bet request per pot of the last finished round; before the first round
                // ends the dictionary is empty and nothing is sent.
                GamePlayBase<GamePlayXocDiaManager>.Instance.OnPlayerReBet();
                break;
            case GamePlayXocDiaNotify.RESPONSE_CANCEL_BET: //Xoa item cac cua da danh
                view.PlayerCancelBet((PlayerCancelBetModel)notification.body);
                break;
            case GamePlayXocDiaNotify.RESPONSE_DOUBLE_BET:
                // The body is already a complete bet request and is forwarded to the server
                // unchanged.
                GamePlayBase<GamePlayXocDiaManager>.Instance.DoubleBet((PlayerBetXocDia)notification.body);
                break;
            case GamePlayXocDiaNotify.RESPONSE_FINISH_TIME_DATA:
                // When this arrives, the manager has saved the finish data and moved this round's
                // bets to the last-round tally.
                view.OnFinishGame((FinishXocDiaModel)notification.body);
                break;
            case GamePlayXocDiaNotify.RESPONSE_RATIO:
                view.SetRatio((pot[])notification.body);
                break;
            case GamePlayXocDiaNotify.REQUEST_BECOME_BANKER:
                GamePlayBase<GamePlayXocDiaManager>.Instance.RequestBanker();
                break;
            case GamePlayXocDiaNotify.REQUEST_SIT:
                GamePlayBase<GamePlayXocDiaManager>.Instance.RequestSit();
                break;
            case GamePlayXocDiaNotify.REQUEST_UP:
                GamePlayBase<GamePlayXocDiaManager>.Instance.RequestUp();
                break;
            case GamePlayNotify.ADD_PLAYER_WAITING:
                view.OnAddPlayerWaitting((IPlayer) notification.body);
                break;
            case GamePlayXocDiaNotify.ADD_PLAYER_SIT:
                view.OnAddPlayerSit((IPlayer)notification.body);
                break;
            case GamePlayNotify.REMOVE_PLAYER_WAITING:
                // When a player leaves, the manager sends PLAYER_EXIT_ROOM and then this id for
                // the same player, so both view handlers run.
                view.OnRemovePlayerWaitting((IPlayer)notification.body);
                break;
            case GamePlayNotify.ADD_BANKER:
                view.OnAddBanker((string) notification.body);
                break;
            case GamePlayXocDiaNotify.GET_PLAYER_WAITING:
                view.GetPlayerWaitting();
                break;
            case GamePlayNotify.UPDATE_INFO:
                
                object[] data = (object[])notification.body;
                // The body is a four-element array whose items are cast in order to string,
                // string, IPlayer and string.
                view.UpdatePlayer((string)data[0], (string)data[1], (IPlayer)data[2], (string)data[3]);
                break;
            case GamePlayNotify.CONFIRM_OUT_ROOM:
                GamePlayBase<GamePlayXocDiaManager>.Instance.OnQuitRoomConfirm();
                break;
            case GamePlayNotify.END_GAME_CONFIRM_OUT_ROOM:
                // Leaves the server room; when no lobby room is set, the manager also loads the
                // Hall scene and clears its singleton.
                GamePlayBase<GamePlayXocDiaManager>.Instance.OnQuitRoom();
                break;
            case GamePlayXocDiaNotify.REQUEST_FINISH_DATA_RETURN:
                // Nothing is sent back if no round has finished since the manager was created.
                GamePlayBase<GamePlayXocDiaManager>.Instance.GetDataFinish();
                break;
            case GamePlayRouletteNotify.UPDATE_STATE_BUTTON_DONE:
                view.UpdateDisplayFinish((bool) notification.body);
                break;
            default:
                break;
        }
    }
}
