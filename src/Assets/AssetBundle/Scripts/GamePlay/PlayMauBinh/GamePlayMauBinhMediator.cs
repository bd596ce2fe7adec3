/*
 * Routes notifications for the Mau Binh table either to the view or to the GamePlayMauBinhManager
 * singleton. listReferNotification declares the ids this mediator handles, and handleNotification
 * casts each notification body to the type the target method expects before calling it. Display
 * cases act on the view directly, while server commands, ready/start, quit and card-order cases go
 * to the manager. Result displays are started as coroutines on the view so they can play out over
 * several frames.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MVC.interfaces;
using MVC.entrance.gate;
using Sfs2X.Entities.Data;
using Sfs2X.Entities;

public class GamePlayMauBinhMediator : ViewMediator
{
	/// <summary>
	/// The id defaults to 4 and is passed with the view to the ViewMediator base constructor.
	/// </summary>
	public GamePlayMauBinhMediator(GamePlayMauBinhView view, uint id = 4)
		: base(id, view)
	{

	}
	/// <summary>
	/// Each id handled in handleNotification appears here, but some listed ids, such as
	/// UpdateCredit and UpdateBetting, have no case and reach the default branch.
	/// </summary>
	public override IList<uint> listReferNotification()
	{
		return new List<uint>() {
			(uint)EGamePlayNotify.DrawCard,
			(uint)EGamePlayNotify.StartReady,
			(uint)EGamePlayNotify.StartGame,
			(uint)EGamePlayNotify.PlayerTurnOut,
			(uint)EGamePlayNotify.AddUser,
			(uint)EGamePlayNotify.PlayerExitRoom,
			(uint)eNotify.GamePlayReceiveCommand,
			(uint)eNotify.OnActionQuitGame,
			(uint)SystemNotificationConstant.ADD_MESSAGE,
			(uint)SystemNotificationConstant.REQUEST_RESTART_GAME,
			(uint)SystemNotificationConstant.DELAY_START_GAME,
			(uint)eNotify.RegisOut,
			(uint)eNotify.ClearGame,
			(uint)eNotify.Player_Set_Master,
			(uint)SystemNotificationConstant.REQUEST_SHOW_USER_RESULT,
			(uint)EGamePlayNotify.RestartGame,
			(uint)EGamePlayNotify.ShowEfect,
			(uint)eNotify.ShowDelayFinish,
			(uint)EGamePlayNotify.Updategame,
			(uint)EGamePlayNotify.UpdateGame,
			(uint)EGamePlayNotify.UpdateCredit,
			(uint)EGamePlayNotify.UpdateUserInfo,
			(uint)eNotify.ClearColor,
			(uint)eNotify.GamePlayStartCommand,
			(uint)EGamePlayNotify.UpdateBetting,
			(uint)EGamePlayNotify.PlayerRevice,
			(uint)EGamePlayNotify.GameMauBinhUnpickCard,
			(uint)EGamePlayNotify.GameMauBinhPickCard,
			(uint)EGamePlayNotify.Discard,
			(uint)EGamePlayNotify.SwapCard,
			(uint)EGamePlayNotify.HandleResultTeChi,
			(uint)EGamePlayNotify.ThongBaoThangThua,
			(uint)EGamePlayNotify.HandleResultTeMauBinh,
			(uint)EGamePlayNotify.HandleCardFinish
		};
	}
	public override void handleNotification(INotification notification)
	{
		// The as-cast yields null when the view component is not a GamePlayMauBinhView, and the
		// notification is then dropped without effect.
		GamePlayMauBinhView view = _viewComponent as GamePlayMauBinhView;
		if (view != null)
			switch (notification.notifyId)
			{
				case (uint)EGamePlayNotify.ShowEfect:  //show effect
					view.HandShowMoneyExchange((SFSObject)notification.body);
					break;
				case (uint)EGamePlayNotify.RestartGame:
					ResultMauBinhModel resultModel = (ResultMauBinhModel)notification.body;
					view.ShowEfectWin(resultModel);
					break;
				case (uint)SystemNotificationConstant.REQUEST_SHOW_USER_RESULT:
					view.ShowCardFinish((SummaryTLMN)notification.body);
					break;
				case (uint)eNotify.OnActionQuitGame:
					GamePlayMauBinhManager.Instance.StartProcessCommand();
					break;
				case (uint)eNotify.Player_Set_Master:
					view.UpdateMaster((IPlayer)notification.body);
					break;               
				case (uint)eNotify.GamePlayReceiveCommand:
					GamePlayMauBinhManager.Instance.CommandRecive((SFSObject)notification.body);
					break;
				case (uint)EGamePlayNotify.DrawCard:
					view.DrawCard();
					break;
				case (uint)EGamePlayNotify.StartReady:
					GamePlayMauBinhManager.Instance.OnReady();
					break;
				case (uint)EGamePlayNotify.StartGame:
					GamePlayMauBinhManager.Instance.OnStart();
					break;
				case (uint)EGamePlayNotify.AddUser:
					view.AddSlot((IPlayer)notification.body);
					break;
				case (uint)EGamePlayNotify.PlayerExitRoom:
					view.RemoveSlot((IPlayer)notification.body);
					break;
				case (uint)EGamePlayNotify.PlayerRevice:
					// The body must be an object array holding a string, a bool and a float in
					// that order; unboxing needs the exact type, so a boxed double at index 2
					// throws InvalidCastException.
					object[] body = (object[])notification.body;
					view.Turn((string)body[0], (bool)body[1], (float)body[2]);
					break;
				case (uint)SystemNotificationConstant.ADD_MESSAGE:
					view.DisplayMessageWarning((MessageInGameModel)notification.body);
					break;
				case (uint)SystemNotificationConstant.REQUEST_RESTART_GAME:
					view.RestartGame();
					break;
				case (uint)SystemNotificationConstant.DELAY_START_GAME:
					view.ShowStartTime((int)notification.body);
					break;
				case (uint)eNotify.RegisOut:
					GamePlayMauBinhManager.Instance.OnQuitRoom();
					break;
				case (uint)eNotify.ClearGame:
					GamePlayMauBinhManager.Instance.OnQuitRoomConfirm();
					break;              
				case (uint)eNotify.ShowDelayFinish:
					view.ShowDelayFinish((float)notification.body);
					break;
				case (uint)EGamePlayNotify.Updategame:
					view.HandUpdateGame((UpdateGameModel)notification.body);
					break;
				case (uint)EGamePlayNotify.UpdateUserInfo:
					object[] list = (object[])notification.body;
					// Indexes 0, 1 and 3 are read and index 2 is skipped, so the array needs at
					// least four elements or an IndexOutOfRangeException is thrown.
					view.UpdateUserInfo((string)list[0], (string)list[1], (string)list[3]);
					break;
				case (uint)eNotify.ClearColor:
					view.OnClearState();
					break;
				case (uint)EGamePlayNotify.GameMauBinhUnpickCard:
					view.SetDefaultCardToArray((byte[])notification.body);
					break;
				case (uint)EGamePlayNotify.GameMauBinhPickCard:
					// This reuses the list variable declared in the UpdateUserInfo case, since all
					// switch sections share one scope; it is assigned afresh here before use.
					list = (object[])notification.body;
					GamePlayMauBinhManager.Instance.SendOrderCards((byte[])list[0], (bool)list[1]);
					break;
				case (uint)EGamePlayNotify.Discard:
					list = (object[])notification.body;
					view.Discard((byte[])list[0], (string)list[1], (int)list[2]);
					break;
				case (uint)EGamePlayNotify.SwapCard:
					list = (object[])notification.body;
					// Both elements must be boxed bytes, because unboxing a boxed int as byte
					// throws.
					view.SwapCard((byte)list[0], (byte)list[1]);
					break;
				case (uint)EGamePlayNotify.HandleResultTeChi:
					// Started on the view because StartCoroutine belongs to MonoBehaviour; the
					// coroutine stops if the view's GameObject is disabled or destroyed.
					view.StartCoroutine(view.ShowBinhLung((SummaryMauBinh)notification.body));
					break;
				case (uint)EGamePlayNotify.HandleResultTeMauBinh:
					view.StartCoroutine(view.ShowMauBinh((SummaryMauBinh)notification.body));
					break;
				case (uint)EGamePlayNotify.ThongBaoThangThua:
					list = (object[])notification.body;
					// The array holds a SoSanhChiModel at index 0 and a boxed int at index 1.
					view.StartCoroutine(view.ShowSoSanhChi((SoSanhChiModel)list[0], (int)list[1]));
					break;
				case (uint)EGamePlayNotify.HandleCardFinish:
					view.PlayerFinish((string)notification.body);
					break;
				// Listed ids without a case of their own, and any other id, end here and do
				// nothing.
				default:
					break;
			}
	}
}
