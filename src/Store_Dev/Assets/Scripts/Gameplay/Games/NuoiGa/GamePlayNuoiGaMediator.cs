/*
 * Links the room's view to the notification bus: it subscribes to a fixed set of notification ids
 * and, for each one, either calls the view with the typed body or calls the game manager
 * singleton. Outgoing actions and server replies make a round trip through it. A box click raises
 * I_OPENT_COFFER here, the manager sends it to the server, and the server's reply comes back as
 * OPENT_COFFER to animate the view. Bodies are cast directly to the type each case expects, so a
 * sender must post exactly that type.
 */
#region

using System.Collections;
using System.Collections.Generic;
using MVC.interfaces;
using UnityEngine;

#endregion

public class GamePlayNuoiGaMediator : MVC.entrance.gate.ViewMediator {
    #region Constructor

    /// <summary>
    /// The mediator id defaults to 4 unless a caller gives another.
    /// </summary>
    public GamePlayNuoiGaMediator( GamePlayNuoiGaView view, uint id = 4 ) : base( id, view ) { }

    #endregion

    #region Override

    /// <summary>
    /// Only ids in this list reach handleNotification; an id handled below but left out of this
    /// list would never arrive.
    /// </summary>
    public override IList<uint> listReferNotification() {
        return (new List<uint>() {
            (uint)ENotifyProxy.KICK_ROOM,
            (uint)ENotifyProxy.CONFIRMED_PLAYER,
            (uint)ENotifyProxy.UPDATE_GAME,
            (uint)ENotifyProxy.JOIN_ROOM_REAL_TIME,
            (uint)ENotifyProxy.JOIN_ROOM,
            (uint)ENotifyProxy.CONFIRMED,
            (uint)ENotifyProxy.SHOW_RESULT_REWARD,
            (uint)ENotifyProxy.SHOW_ITEM_REWARD,
            (uint)ENotifyProxy.UPDATE_COMMITION_PLAYER,
            (uint)ENotifyProxy.SHOW_DAP_HOP_VIEW,
            (uint)ENotifyProxy.I_OPENT_COFFER,
            (uint)ENotifyProxy.OPENT_COFFER,
            (uint)ENotifyProxy.BEGIN_BETING,
            (uint)ENotifyProxy.UPDATE_CHICKEN_FUND,
            (uint)ENotifyProxy.SHOW_CHICKEN_RECHARGE,
            (uint)ENotifyProxy.SHOW_LIST_CODE,
            (uint)ENotifyProxy.UPDATE_COIN_QUIT,
            (uint)ENotifyProxy.NOT_ENOUGH_MONEY,
            (uint)ENotifyProxy.QUIT_ROOM,
            (uint)ENotifyProxy.SEND_NUOI_CHICKEN_CODE,
            (uint)ENotifyProxy.CLOSED_WINDOW
        });
    }
    public override void handleNotification(MVC.interfaces.INotification notification) {
        // If the view component is not a GamePlayNuoiGaView, every notification is silently
        // ignored.
        GamePlayNuoiGaView gameNuoiGaView = _viewComponent as GamePlayNuoiGaView;

        if (gameNuoiGaView != null) {
            switch ((ENotifyProxy)notification.notifyId) {
                case ENotifyProxy.NOT_ENOUGH_MONEY:
                    GamePlayNuoiGaManager.Instance.OnQuitRoomConfirm();
                    break;
                case ENotifyProxy.QUIT_ROOM:
                    GamePlayNuoiGaManager.Instance.OnQuitRoom();
                    break;
                case ENotifyProxy.SEND_NUOI_CHICKEN_CODE:
                    gameNuoiGaView.HandShowCode((Hashtable)notification.body);
                    break;
                case ENotifyProxy.SHOW_LIST_CODE:
                    GamePlayNuoiGaManager.Instance.GetChickenCode();
                    break;
                case ENotifyProxy.SHOW_CHICKEN_RECHARGE:     // Hien thi phan quy ga
                    GamePlayNuoiGaManager.Instance.GetChickenRar();
                    break;
                case ENotifyProxy.JOIN_ROOM_REAL_TIME:     // Co nguoi vao phong
                    object[] players = (object[])notification.body;
                    // Expects an object array with at least four entries. Entry 1 is parsed as a
                    // long through its string form, which throws if it is not numeric, and entry 3
                    // must be a string.
                    gameNuoiGaView.UpdatePlayer(long.Parse(players[1].ToString()),(string)players[3]);
                    break;
                case ENotifyProxy.UPDATE_CHICKEN_FUND:     //  Cap nhat phan quy moi
                    gameNuoiGaView.HandUpdateChicken((Hashtable)notification.body);
                    break;
                case ENotifyProxy.BEGIN_BETING:     //  Bat dau van dat cuoc moi
                    // Unboxing needs a boxed long; a boxed int would throw InvalidCastException.
                    gameNuoiGaView.timeCoffer = (long)notification.body;
                    break;
                case ENotifyProxy.OPENT_COFFER:     //  Mo ra hop qua
                    // The coroutine runs on GameManager rather than the view, so it keeps running
                    // even if the view's GameObject is deactivated while the box opens.
                    GameManager.Instance.StartCoroutine(gameNuoiGaView.HandOpentCoffer((OpentCofferModel)notification.body));
                    break;
                case ENotifyProxy.I_OPENT_COFFER:     //  Toi mo hop qua
                    // The body must be the boxed byte id that HopQua.OnClick posts.
                    GamePlayNuoiGaManager.Instance.SendOpentCoffer((byte)notification.body);
                    break;
                case ENotifyProxy.UPDATE_COMMITION_PLAYER:     //  Cap nhat lenh cuoc
                    gameNuoiGaView.HandReceiveBet((PotInforModel)notification.body);
                    break;
                case ENotifyProxy.SHOW_RESULT_REWARD:     //  hien thi phan thuogn sau khi quay
                    List<int> rewards = new List<int>((int[])notification.body);
                    gameNuoiGaView.StartRotate(rewards);
                    break;
                case ENotifyProxy.CONFIRMED_PLAYER:     //  Xac nhan
                    GamePlayNuoiGaManager.Instance.StartProcessCommand();
                    break;
                case ENotifyProxy.UPDATE_GAME:
                    gameNuoiGaView.HandViewUpdateGame((UpdateGameNuoiGaModel)notification.body);
                    break;
                case ENotifyProxy.JOIN_ROOM:     //  Nguoi choi dat cuoc
                    gameNuoiGaView.PlayerSelectChip((long)notification.body);
                    break;
                case ENotifyProxy.CONFIRMED:     //  Nguoi choi dat cuoc
                    object[] money = (object[])notification.body;
                    // Expects object[] { long bet, List<byte> pots, string currency } in that
                    // order.
                    GamePlayNuoiGaManager.Instance.RequestStartGame((long)money[0], (List<byte>)money[1], (string)money[2]);
                    break;
                case ENotifyProxy.SHOW_ITEM_REWARD:
                    // Unlike the box opening, this coroutine is owned by the view and stops if the
                    // view is disabled.
                    gameNuoiGaView.StartCoroutine(gameNuoiGaView.HandFinish((ItemsInforModel)notification.body));
                    break;

                case ENotifyProxy.SHOW_DAP_HOP_VIEW:
                    break;
                case ENotifyProxy.CLOSED_WINDOW:
                    // Posted by HopQua once the last box has been opened.
                    gameNuoiGaView.UpdatePlayerAfterBreakBox();
                    break;
                // Ids without a case, such as the subscribed KICK_ROOM, do nothing here.
                default:
                    break;
            }
        }
    }

    #endregion
}
