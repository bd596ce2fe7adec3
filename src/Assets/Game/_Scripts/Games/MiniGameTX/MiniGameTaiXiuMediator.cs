/*
 * Connects the Tai Xiu view to the notification bus: it lists the notification ids it subscribes
 * to and sends each one to the matching method on the view. The bodies are cast to the types the
 * senders pack, such as a long from a chip button, pots arrays and models from the Tai Xiu
 * manager, and a time and state array for the timer.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MVC.entrance;
using MVC.entrance.gate;
using MVC.interfaces;
public class MiniGameTaiXiuMediator : MVC.entrance.gate.ViewMediator {

    /// <summary>
    /// Registers under id 33 unless another id is given.
    /// </summary>
    public MiniGameTaiXiuMediator(MiniGameTaiXiuView view, uint id = 33)
        : base(id, view)
    {
	}

	public override IList<uint> listReferNotification() {
		return new List<uint> { (uint) NotifyConst.NOTIFY_MINIGAME_UPDATEBET_TAIXIU,
			(uint) NotifyConst.NOTIFY_MINIGAME_UPDATECONDITIONS_TAIXIU,
			(uint) NotifyConst.RESPONSE_CONNECT_EVENT_ID,
			(uint) NotifyConst.NOTIFY_MINIGAME_UPDATE_STATUS_TAIXIU,
			(uint) NotifyConst.NOTIFY_MINIGAME_FINISH_TAIXIU,
			(uint) NotifyConst.NOTIFY_MINIGAME_ONCLICKMONEY_TAIXIU,
			(uint) NotifyConst.NOTIFY_MINIGAME_PLAYERBET_TAIXIU,
			(uint) NotifyConst.NOTIFY_MINIGAME_UPDACETIME_TAIXIU,
            (uint) NotifyConst.NOTIFY_CLICK_OPEN_MINIGAME_TAIXIU,
            (uint) NotifyConst.NOTIFY_MINIGAME_RESPON_TOP_TAIXIU,
            (uint) NotifyConst.TIME_NEXT_TURN_TAIXIU,
            (uint) NotifyConst.UPDATEUI_EEVENT_ID
		};
	}

	public override void handleNotification(INotification notification) {
		MiniGameTaiXiuView e = _viewComponent as MiniGameTaiXiuView;
		// Notifications are dropped if the view component is not a Tai Xiu view.
		if (e == null) {
			return;
		}
		switch (notification.notifyId) {
		case (uint)NotifyConst.TIME_NEXT_TURN_TAIXIU:
            // Only a non-positive timeId is overwritten, so the first idle time received stays
            // until the view resets it.
            if (e.timeId <= 0)
            {
                e.timeId = (long)notification.body;
            }
			break;
		case (uint)NotifyConst.NOTIFY_CLICK_OPEN_MINIGAME_TAIXIU:
			e.OpentMiniGameTaiXiu();
			break;
		case (uint)NotifyConst.NOTIFY_MINIGAME_ONCLICKMONEY_TAIXIU:
			e.HandOnclikButtonMoney((long)notification.body);
			break;
		case (uint)NotifyConst.NOTIFY_MINIGAME_UPDATEBET_TAIXIU:
			e.HandBet((PotsTaiXiuModel[])notification.body);
			break;
		case (uint)NotifyConst.NOTIFY_MINIGAME_UPDATECONDITIONS_TAIXIU: // value sang lap
			e.SetValueButtonMoney((BettingValue )notification.body); 
			break;
        case (uint)NotifyConst.NOTIFY_MINIGAME_UPDACETIME_TAIXIU:
			// The array is packed by the manager as {time, gameState}, so the casts need a long at
			// index 0 and a byte at index 1.
			object[] body = (object[])notification.body;
			e.ShowTimeStart((long)body[0], (byte)body[1]);
			break;
		case (uint)NotifyConst.NOTIFY_MINIGAME_UPDATE_STATUS_TAIXIU:
			e.HandChangeState((GameStateModel)notification.body);
			break;
		case (uint)NotifyConst.NOTIFY_MINIGAME_FINISH_TAIXIU:
			e.HandFinishGame((FinishTaiXiuModel)notification.body);
			break;
		case (uint)NotifyConst.NOTIFY_MINIGAME_PLAYERBET_TAIXIU:
			e.HandPlayerBet((PlayerBetTaiXiuModel)notification.body);
			break;
		case (uint)NotifyConst.NOTIFY_MINIGAME_RESPON_TOP_TAIXIU:
			e.ShowTop();
			break;
        case (uint)NotifyConst.RESPONSE_CONNECT_EVENT_ID:
            // A connect response restarts command processing on the shared manager instance rather
            // than touching the view.
            GamePlayBase<MiniGameTaiXiuManager>.Instance.StartProcessCommand();
            break;
        case (uint)NotifyConst.UPDATEUI_EEVENT_ID:
                    object[] param = (object[])notification.body;
                    // The money is read by parsing its text, so a number or a numeric string at
                    // index 1 both work.
                    e.updateMoney(long.Parse(param[1].ToString ()),(string)param[3], (string)param[0]); // username, asset type, money
            break;

		default:
			break;
		};
	}

}
