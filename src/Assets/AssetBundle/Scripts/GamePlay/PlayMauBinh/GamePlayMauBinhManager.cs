/*
 * Runs the client side of a Mau Binh table: server messages are routed by byte code to handlers,
 * which build data models from each SFSObject, update the seated players and their card lists, and
 * tell the UI what changed through gate notifications. A full-state refresh picks a path from the
 * game state and runs it as coroutines on the GameManager. Local actions such as discarding,
 * starting and sending an arranged hand go out as extension requests through NetworkEngine. Each
 * handler ends by setting the shared currentCommand to null, OnFinishGame doing so through its
 * RestartGame coroutine.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using gate = MVC.entrance.gate;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;
using Sfs2X.Entities;
using Sfs2X.Util;

public class GamePlayMauBinhManager : GamePlayBase<GamePlayMauBinhManager>, IDisposable, IRoom
{
	/// <summary>
	/// Split of the local hand, rebuilt from the raw card bytes each time the hand is dealt in
	/// OnUpdateHand or rebuilt in ChiaLaiBaiKhiRefresh.
	/// </summary>
	public ChiMauBinh allChi;
	/// <summary>
	/// Maps each server message code to its handler; registering a code twice would make the
	/// dictionary-style Add throw, so each code appears once.
	/// </summary>
	public override void RegisterCommandHandler()
	{
		registerCommandProcess.Add((byte)SFSMessageConstant.MSG_CODE_ERROR, OnMessageWarning);

		registerCommandProcess.Add((byte)SFSMessageConstant.MSG_CODE_UPDATE_HAND, OnUpdateHand);
		registerCommandProcess.Add((byte)SFSMessageConstant.MSG_CODE_PLAYER_ADD, OnPlayerAdd);
		registerCommandProcess.Add((byte)SFSMessageConstant.MSG_CODE_UPDATE_GAME, OnUpdateGame);
		registerCommandProcess.Add((byte)SFSMessageConstant.MSG_CODE_TURN, OnTurn);
		registerCommandProcess.Add((byte)SFSMessageConstant.MSG_CODE_FINISH, OnFinishGame);
		registerCommandProcess.Add((byte)SFSMessageConstant.MSG_CODE_DELAY_START_GAME, OnDelayStartGame);
		registerCommandProcess.Add((byte)SFSMessageConstant.MSG_CODE_USER_EXIT_ROOM, OnPlayerExitRoom);
		registerCommandProcess.Add((byte)SFSMessageConstant.MSG_CODE_USER_LIST_LOBBY, OnUserLobby);
		registerCommandProcess.Add((byte)SFSMessageConstant.MSG_CODE_UPDATE_MASTER, OnUpdateMaster);
		registerCommandProcess.Add((byte)SFSMessageConstant.MSG_CODE_KICK_USER, OnKichUser);

		registerCommandProcess.Add((byte)SFSMessageConstant.MSG_CODE_ACTION, OnHandlePlay);
	}
	#region Refresh game - handle conflit message game

	public override void OnRefreshGame(SFSObject obj)
	{
		RefreshGameTLMNModel onRefreshModel = SFSDataModelFactory.CreateDataModel<RefreshGameTLMNModel>(obj);
		// Appending string.Empty turns the state into text, so both the numeric codes and the
		// state names match the same case.
		switch (onRefreshModel.gameState + string.Empty)
		{
			case "2": //"waitingDealing":
			case "waitingDealing":
				Singleton<GameManager>.Instance.StartCoroutine(OnRefreshWaitting(onRefreshModel));
				break;
			case "1": //"waitingForPlayer":
			case "waitingForPlayer":
				Singleton<GameManager>.Instance.StartCoroutine(OnRefreshWaitting(onRefreshModel));
				break;
			case "5": //"playing":
			case "playing":
				// With no local player yet, both coroutines start: OnRefreshWaitting waits 0
				// seconds and OnRefreshPlaying waits 1 second, so players are seated before the
				// hand is rebuilt.
				if (currentPlayer == null)
					Singleton<GameManager>.Instance.StartCoroutine(OnRefreshWaitting(onRefreshModel));
				Singleton<GameManager>.Instance.StartCoroutine(OnRefreshPlaying(onRefreshModel));
				break;
			case "6"://"finalizing":
			case "finalizing":
				gate.Gate.instance.sendNotification((uint)eNotify.ClearColor);
				if (currentPlayer == null)
					Singleton<GameManager>.Instance.StartCoroutine(OnRefreshWaitting(onRefreshModel));
				Singleton<GameManager>.Instance.StartCoroutine(OnRefreshFinish(onRefreshModel));
				break;
			case "7": //finish
			case "finish": //finish
				gate.Gate.instance.sendNotification((uint)eNotify.ClearColor);
				if (currentPlayer == null)
					Singleton<GameManager>.Instance.StartCoroutine(OnRefreshWaitting(onRefreshModel));
				Singleton<GameManager>.Instance.StartCoroutine(OnRefreshFinish(onRefreshModel));
				break;
			case "8":
			case "4":
				if (currentPlayer == null)
					Singleton<GameManager>.Instance.StartCoroutine(OnRefreshWaitting(onRefreshModel));
				Singleton<GameManager>.Instance.StartCoroutine(OnRefreshPlaying(onRefreshModel));
				break;
		}
		currentCommand = null;
	}
	private IEnumerator OnRefreshWaitting(RefreshGameTLMNModel model)
	{
		// Delays one frame only when there is no local player; otherwise the body runs on the
		// first step.
		if (currentPlayer == null)
			yield return new WaitForSeconds(0f);
		// Drops every seated player the server no longer lists, destroying their card objects
		// before removing them so no card sprites stay on screen.
		foreach (IPlayer item in playersInGame.FindAll(x => Array.FindIndex(model.players, y => y.userName == x.playerInfo.username) < 0))
		{
			foreach (ICard card in item.playerCards)
			{
				if (card.gameObj != null) UnityEngine.Object.Destroy(card.gameObj);
			}
			playersInGame.Remove(item);
			gate.Gate.instance.sendNotification((uint)EGamePlayNotify.PlayerExitRoom, item);
		}
		// The local user is added before anyone else because AddNewPlayer places other players
		// relative to currentPlayer.slotServer.
		foreach (PlayerModel player in model.players)
		{
			if (player.userName.Equals(Singleton<GameManager>.Instance.userInfo.username))
			{
				var existPlayer = playersInGame.Find(x => x.playerInfo.username == player.userName);
				if (existPlayer == null)
				{
					AddNewPlayer(player);
				}
				break;
			}
		}

		foreach (PlayerModel playerModel in model.players)
		{
			var existPlayer = playersInGame.Find(x => x.playerInfo.username == playerModel.userName);
			if (existPlayer == null)
			{
				AddNewPlayer(playerModel);
			}
		}
		if (currentPlayer != null)
			UIManager.Instance.closeWaitting();

		if (model.betting > 0)
		{
			Singleton<GameManager>.Instance.betRoom = model.betting;
		}
		// model.time is in milliseconds and the cast truncates, e.g. 4500 ms gives a 4 second
		// countdown.
		gate.Gate.instance.sendNotification((uint)SystemNotificationConstant.DELAY_START_GAME, (int)TimeSpan.FromMilliseconds(model.time).TotalSeconds);
		gate.Gate.instance.sendNotification((uint)EGamePlayNotify.UpdateBetting, model.betting);
	}
	/// <summary>
	/// Rebuilds hands only when a count differs from the server's, e.g. 13 local cards against a
	/// 10-card model.hand, or an opponent showing 13 cards with handSize 12; matching counts leave
	/// the cards untouched.
	/// </summary>
	private void ChiaLaiBaiKhiRefresh(RefreshGameTLMNModel model)
	{
		bool isDestroyHand = false;//phan biet khi nao thi fai chia lai bai;

		if (model.hand != null)
		{
			if (currentPlayer.playerCards.Count != model.hand.Length)
			{
				isDestroyHand = true;
			}
		}

		if (model.players != null)
		{
			foreach (PlayerModel modelPlayer in model.players)
			{
				IPlayer player = playersInRoom.Find(x => x.playerInfo.username == modelPlayer.userName);
				// Opponents are compared by count only, because their cards are face-down
				// placeholders without ids.
				if (player != null && player.playerInfo.username != currentPlayer.playerInfo.username)
				{
					if (player.playerCards.Count != modelPlayer.handSize)
					{
						isDestroyHand = true;
					}
				}
			}
		}

		if (isDestroyHand)
		{
			if (model.hand != null)
			{
				foreach (ICard card in currentPlayer.playerCards)
				{
					if (card.gameObj != null) UnityEngine.Object.Destroy(card.gameObj);
				}
				// Clearing first matters: AddCardToCurrentPlayer only adds ids that are not
				// already in the list and never removes any.
				currentPlayer.playerCards.Clear();

				allChi = new ChiMauBinh(model.hand.Bytes); //init lai ptu
				AddCardToCurrentPlayer(model.hand.Bytes);
			}

			if (model.players != null)
			{
				foreach (PlayerModel modelPlayer in model.players)
				{
					IPlayer player = playersInRoom.Find(x => x.playerInfo.username == modelPlayer.userName);
					if (player != null && player.playerInfo.username != currentPlayer.playerInfo.username)
					{
						foreach (ICard card in player.playerCards)
						{
							if (card.gameObj != null) UnityEngine.Object.Destroy(card.gameObj);
						}
						player.playerCards.Clear();
						AddCardToEnemy(player.playerInfo.username, modelPlayer.handSize);
					}
				}
			}
		}



		// The redraw and unpick notifications are sent only after a rebuild, so an unchanged hand
		// keeps its current pick state.
		if (isDestroyHand)
		{
			gate.Gate.instance.sendNotification((uint)EGamePlayNotify.DrawCard);

			if (model.hand != null)
				gate.Gate.instance.sendNotification((uint)EGamePlayNotify.GameMauBinhUnpickCard, model.hand.Bytes);
		}
	}
	private IEnumerator OnRefreshPlaying(RefreshGameTLMNModel model)
	{
		if (currentPlayer == null)
			yield return new WaitForSeconds(1f);

		ChiaLaiBaiKhiRefresh(model);
		// The turn countdown is one second shorter than the server time.
		gate.Gate.instance.sendNotification((uint)EGamePlayNotify.PlayerRevice, new object[] { currentPlayer.playerInfo.username, true, model.time - 1f });
	}

	private IEnumerator OnRefreshFinish(RefreshGameTLMNModel model)
	{
		if (currentPlayer == null)
			yield return new WaitForSeconds(1f);
		// On a finishing or finished table all card objects are destroyed and every hand is
		// emptied, for opponents as well as the local player.
		foreach (IPlayer player in playersInRoom)
		{
			foreach (ICard card in player.playerCards)
			{
				if (card.gameObj != null) UnityEngine.Object.Destroy(card.gameObj);
			}
			player.playerCards.Clear();
		}

		gate.Gate.instance.sendNotification((uint)eNotify.ClearColor);
	}
	#endregion
	#region Core
	public void OnCardSelect(byte cardId)
	{

	}
	/// <summary>
	/// Handles in-round actions only while the current game is Mau Binh; for any other game the raw
	/// object is forwarded as an effect notification.
	/// </summary>
	private void OnHandlePlay(SFSObject obj)
	{
		if (Singleton<GameManager>.Instance.GAME == EGame.MauBinh)
		{
			switch (obj.GetByte("action"))
			{
				case (int)eEplaystate.eStart:
					// Starts the local player's arranging timer, one second shorter than the
					// server's time value.
					gate.Gate.instance.sendNotification((uint)EGamePlayNotify.PlayerRevice, new object[] { currentPlayer.playerInfo.username, true, (float)(obj.GetInt("time") - 1) });
					break;
				case (int)eEplaystate.eSweepBinhLung:
					SoSanhChiModel soSanhChi = SFSDataModelFactory.CreateDataModel<SoSanhChiModel>(obj);
					// The second element tells the UI which sweep happened: 0 here, 1 for
					// eSweepMauBinh and 2 for eSweepAll.
					gate.Gate.instance.sendNotification((uint)EGamePlayNotify.ThongBaoThangThua, new object[] { soSanhChi, 0 });
					break;
				case (int)eEplaystate.eSweepMauBinh:
					soSanhChi = SFSDataModelFactory.CreateDataModel<SoSanhChiModel>(obj);
					gate.Gate.instance.sendNotification((uint)EGamePlayNotify.ThongBaoThangThua, new object[] { soSanhChi, 1 });
					break;
				case (int)eEplaystate.eSweepAll:
					soSanhChi = SFSDataModelFactory.CreateDataModel<SoSanhChiModel>(obj);
					gate.Gate.instance.sendNotification((uint)EGamePlayNotify.ThongBaoThangThua, new object[] { soSanhChi, 2 });
					break;
				case (int)eEplaystate.eCompareChi:
					SummaryMauBinh result = SFSDataModelFactory.CreateDataModel<SummaryMauBinh>(obj);
					gate.Gate.instance.sendNotification((uint)EGamePlayNotify.HandleResultTeChi, result);
					break;
				case (int)eEplaystate.eCompareMauBinh:
					result = SFSDataModelFactory.CreateDataModel<SummaryMauBinh>(obj);
					gate.Gate.instance.sendNotification((uint)EGamePlayNotify.HandleResultTeMauBinh, result);
					break;
				case (int)eEplaystate.eCardFinish:
					gate.Gate.instance.sendNotification((uint)EGamePlayNotify.HandleCardFinish, obj.GetUtfString("userName"));
					break;
			}
		}
		else
			gate.Gate.instance.sendNotification((uint)EGamePlayNotify.ShowEfect, obj);
		currentCommand = null;
	}

	/// <summary>
	/// Sends the ids of every card in the Pickup state; with none picked it sends an empty array,
	/// the same request OnSkip sends.
	/// </summary>
	public void OnDiscard()
	{
		List<byte> cards = new List<byte>();
		foreach (ICard card in currentPlayer.playerCards)
			if (card.state == CardState.Pickup)
			{
				cards.Add(card.cardId);
			}
		Utility.ShowDebugLog("Send card:" + cards.Count + ",player card:" + currentPlayer.playerCards.Count);
		NetworkEngine.SendGamePlayExtensionRequest(new DiscardAction(cards.ToArray()));
	}
	public void OnDrawCard()
	{

	}

	public void OnReady()
	{

	}
	public void OnStart()
	{
		NetworkEngine.SendGamePlayExtensionRequest(new CommandRequest((byte)SFSMessageConstant.MSG_CODE_START));
	}
	public void OnKichUser(SFSObject sfsObj)
	{
		UIManager.Instance.ShowMessage(sfsObj.GetUtfString("msg"));
		// Only the kicked user leaves the room; other clients close the player info window.
		if (sfsObj.GetUtfString("userName") == Singleton<GameManager>.Instance.userInfo.username)
		{
			OnQuitRoom();
		}
		else
		{
			UIManager.Instance.closeWindow("ui_player_info", true); // Update menu chức năng nếu có window player info 
		}
		currentCommand = null;
	}

	public void OnUpdateMaster(SFSObject sfsobj)
	{
		if (sfsobj.ContainsKey("player"))
		{
			ISFSObject player = sfsobj.GetSFSObject("player");
			if (player.ContainsKey("userName"))
			{
				// Marks every seated player whose name matches, without clearing the flag on any
				// previous master.
				foreach (IPlayer iplayer in playersInGame)
				{
					if (iplayer.playerInfo.username == player.GetUtfString("userName"))
					{
						iplayer.SetMaster();

						gate.Gate.instance.sendNotification((uint)eNotify.Player_Set_Master, iplayer);

					}
				}
			}
		}
		currentCommand = null;
	}
	public void OnPlayerExitRoom(SFSObject sfsObj)
	{
		if (sfsObj.ContainsKey("player"))
		{
			ISFSObject player = sfsObj.GetSFSObject("player");
			if (player.ContainsKey("userName"))
			{
				// An unknown name is ignored, so a repeated exit message does nothing.
				IPlayer removePlayer = playersInGame.Find(x => x.playerInfo.username == player.GetUtfString("userName"));
				if (removePlayer != null)
				{
					playersInGame.Remove(removePlayer);
					gate.Gate.instance.sendNotification((uint)EGamePlayNotify.PlayerExitRoom, removePlayer);
				}
			}
		}
		currentCommand = null;
	}
	public void OnSkip()
	{
		NetworkEngine.SendGamePlayExtensionRequest(new DiscardAction(new byte[0]));
	}

	private void OnUserLobby(SFSObject sfsobject)
	{
		InviteModel model = SFSDataModelFactory.CreateDataModel<InviteModel>(sfsobject);
		ManagerSingleton<InviteManager>.Instance.SetData(model.users);
		UIManager.Instance.openWindow(uiPanelName.ui_invite.ToString());
		currentCommand = null;
	}
	void OnMessageWarning(SFSObject sfsObject)
	{
		MessageInGameModel model = SFSDataModelFactory.CreateDataModel<MessageInGameModel>(sfsObject);
		Utility.ShowDebugLog("content " + sfsObject.GetUtfString("content"));
		UIManager.Instance.ShowWarning(sfsObject.GetUtfString("content"));
		currentCommand = null;
	}
	void OnPlayerAdd(SFSObject sfsObject)
	{
		PlayerAddModel model = SFSDataModelFactory.CreateDataModel<PlayerAddModel>(sfsObject);
		AddNewPlayer(model.player);
		currentCommand = null;
	}
	/// <summary>
	/// The local hand is taken from model.hand, and every other listed player gets placeholder
	/// cards from handSize.
	/// </summary>
	public virtual void OnUpdateHand(SFSObject sfsObject)
	{
		UpdateHandModel model = SFSDataModelFactory.CreateDataModel<UpdateHandModel>(sfsObject);
		foreach (PlayerHandModel playerModel in model.players)
		{
			if (currentPlayer != null && playerModel.userName == currentPlayer.playerInfo.username)
			{
				allChi = new ChiMauBinh(model.hand.Bytes);
				AddCardToCurrentPlayer(model.hand.Bytes);
			}
			else
				AddCardToEnemy(playerModel.userName, playerModel.handSize);
		}
		gate.Gate.instance.sendNotification((uint)EGamePlayNotify.DrawCard);

		// Sent with model.hand even when the local player is not in the list, so this line expects
		// a hand in every update.
		gate.Gate.instance.sendNotification((uint)EGamePlayNotify.GameMauBinhUnpickCard, model.hand.Bytes);
		currentCommand = null;
	}
	/// <summary>
	/// Adds each card id once, e.g. cards {5, 5, 9} on an empty hand give two cards. The smooth-add
	/// notification fires only when exactly one card arrives.
	/// </summary>
	public void AddCardToCurrentPlayer(byte[] cards)
	{
		foreach (byte cardId in cards)
		{
			if (currentPlayer.playerCards.Find(x => x.cardId == cardId) == null)
			{
				MauBinhCard card = new MauBinhCard();
				card.InitCard(cardId, ESide.Side_0);
				currentPlayer.playerCards.Add(card);
			}
			if (cards.Length == 1)
				gate.Gate.instance.sendNotification((uint)eNotify.AddCardSmooth, currentPlayer.playerInfo.username);
		}
	}

	/// <summary>
	/// Replaces the opponent's hand with numberCard blank cards that are not initialised with an
	/// id; 0 leaves the hand empty.
	/// </summary>
	private void AddCardToEnemy(string username, int numberCard)
	{
		IPlayer player = playersInGame.Find(x => x.playerInfo.username == username);
		if (player != null)
		{
			player.playerCards.Clear();
			for (int i = 0; i < numberCard; i++)
			{
				MauBinhCard card = new MauBinhCard();
				player.playerCards.Add(card);
			}
			// Animates the add only for a single-card deal.
			if (numberCard == 1)
				gate.Gate.instance.sendNotification((uint)eNotify.AddCardSmooth, username); //add car smooth
		}
		else
			Utility.ShowDebugLog("Player " + username + " null ");
	}

	private void OnTurn(SFSObject sfsObject)
	{
		if (sfsObject.ContainsKey("lastPlayer"))
		{
			ISFSObject lastPlayer = sfsObject.GetSFSObject("lastPlayer");
			if (sfsObject.ContainsKey("cards"))
			{
				// This local currentPlayer hides the field of the same name and refers to the
				// player who just acted, not the local user.
				IPlayer currentPlayer = playersInGame.Find(x => x.playerInfo.username == lastPlayer.GetUtfString("userName"));
				if (currentPlayer != null)
				{
					currentPlayer.inTurn = false;
					currentPlayer.playerState = lastPlayer.GetByte("state");
				}
				ByteArray cards = sfsObject.GetByteArray("cards");
				// Passes the played card bytes, the acting user's name and their remaining hand
				// size to the discard animation.
				gate.Gate.instance.sendNotification((uint)EGamePlayNotify.Discard, new object[]{cards.Bytes,lastPlayer.GetUtfString("userName"),
												lastPlayer.GetInt("handSize")});
			}
		}
		currentCommand = null;
	}

	private void OnFinishGame(SFSObject sfsObj)
	{
		ResultMauBinhModel model = SFSDataModelFactory.CreateDataModel<ResultMauBinhModel>(sfsObj);
		gate.Gate.instance.sendNotification((uint)EGamePlayNotify.RestartGame, model);
		// currentCommand is not cleared here; RestartGame clears it after its 5 second wait.
		Singleton<GameManager>.Instance.StartCoroutine(RestartGame(model.time));
	}

	private void OnDelayStartGame(SFSObject sfsObj)
	{
		// Converts the millisecond delay to whole seconds, dropping any fraction.
		gate.Gate.instance.sendNotification((uint)SystemNotificationConstant.DELAY_START_GAME, (int)TimeSpan.FromMilliseconds(sfsObj.GetInt("time")).TotalSeconds);
		currentCommand = null;
	}
	private IEnumerator RestartGame(float time)
	{

		yield return new WaitForSeconds(5f);

		// A leave registered during the round is carried out now and the flag is reset so it fires
		// only once.
		if (Singleton<GameManager>.Instance.isRegisOut)
		{
			Singleton<GameManager>.Instance.isRegisOut = false;
			gate.Gate.instance.sendNotification((uint)eNotify.RegisOut);
		}
		// time is in milliseconds, so 15000 shows a 15 second delay.
		gate.Gate.instance.sendNotification((uint)eNotify.ShowDelayFinish, time / 1000);

		currentCommand = null;
	}
	private void OnUpdateGame(SFSObject sfsObject)
	{
		UpdateGameModel model = SFSDataModelFactory.CreateDataModel<UpdateGameModel>(sfsObject);
		if (model.currency != null)
		{
			// The currency is written to the TLMN manager's singleton, not to this manager.
			GamePlayTLMNManager.Instance.currency = model.currency;
		}
		// Sorting on the bool key puts the local user first, since false orders before true, so
		// other players can be seated relative to the local seat.
		foreach (PlayerModel player in System.Linq.Enumerable.OrderBy(model.players, x => x.userName != Singleton<GameManager>.Instance.userInfo.username))
		{
			IPlayer existPlayer = playersInGame.Find(x => x.playerInfo.username == player.userName);
			if (existPlayer != null)
			{
				// Known players get their state and money updated; unknown ones are created.
				existPlayer.playerState = player.state;
				existPlayer.playerInfo.money = player.money;
				if (player.isMaster)
				{
					existPlayer.SetMaster();
				}
			}
			else
			{
				AddNewPlayer(player);
			}
		}
		if (model.betting > 0)
		{
			Singleton<GameManager>.Instance.betRoom = model.betting;
		}
		currentCommand = null;
		if (currentPlayer != null)
			UIManager.Instance.closeWaitting();

		gate.Gate.instance.sendNotification((uint)EGamePlayNotify.Updategame, model);
	}

	/// <summary>
	/// Builds a player from the server model, seats them, registers them and gives opponents
	/// placeholder cards for their hand size.
	/// </summary>
	private void AddNewPlayer(PlayerModel model)
	{
		UserInfo userInfo = new UserInfo();
		userInfo.username = model.userName;
		userInfo.displayName = model.displayName;
		userInfo.money = model.money;
		userInfo.avatar = model.avatar;
		int slot = 0;
		// Other players need currentPlayer set, since their seat is derived from its slotServer;
		// the local user always lands on Side_0.
		if (model.userName != Singleton<GameManager>.Instance.userInfo.username)
		{
			// Rotates server seats so the local seat becomes 0: side = (serverSlot - localSlot +
			// 4) % 4. With the local player at server slot 2, slot 0 maps to side 2, slot 1 to
			// side 3 and slot 3 to side 1.
			switch (currentPlayer.slotServer)
			{
				case 0:
					slot = model.slot;
					break;
				case 1:
					if (model.slot == 0) slot = 3;
					if (model.slot == 2) slot = 1;
					if (model.slot == 3) slot = 2;
					break;
				case 2:
					if (model.slot == 0) slot = 2;
					if (model.slot == 1) slot = 3;
					if (model.slot == 3) slot = 1;
					break;
				case 3:
					if (model.slot == 0) slot = 1;
					if (model.slot == 1) slot = 2;
					if (model.slot == 2) slot = 3;
					break;
			}

		}
		// The side name is built from the computed slot, so slot must be 0 to 3 for the parse to
		// match an ESide value.
		IPlayer player = new PlayerMauBinh01((ESide)Enum.Parse(typeof(ESide), "Side_" + slot), userInfo);
		player.playerState = model.state;
		player.slotServer = model.slot;
		if (model.isMaster)
		{
			player.SetMaster();
		}
		// A duplicate name is logged, and the player is not added to playersInGame a second time,
		// but the AddUser notification below is still sent for the new object.
		if (playersInGame.Find(x => x.playerInfo.username == player.playerInfo.username) == null)
		{
			playersInGame.Add(player);
		}
		else
		{
			Utility.ShowErrorLog("User : " + player.playerInfo.username + " exist in game");
		}
		if (model.userName != Singleton<GameManager>.Instance.userInfo.username && model.handSize > 0)
		{
			AddCardToEnemy(model.userName, model.handSize);
		}
		gate.Gate.instance.sendNotification((uint)EGamePlayNotify.AddUser, player);
	}

	#endregion
	#region Common
	public void OnJoinZoom(Room room)
	{
		// Compares the room's group id with the text of each allowed type's byte value; any other
		// group sends the client to the lobby and clears the singleton instance.
		if (room.GroupId != "" + (byte)EGameType.Zoom2 && room.GroupId != "" + (byte)EGameType.Zoom3 && room.GroupId != "" + (byte)EGameType.Zoom4 && room.GroupId != "" + (byte)EGameType.Silver)
		{
			Singleton<GameManager>.Instance.LoadLevel(ESceneName.Lobby);
			_instance = null;
		}
	}
	public void OnQuitRoomConfirm()
	{
		UIManager.Instance.ShowConfirm(eDialogSureType.eQuitRoom, "Bạn thoát phòng khi đang chơi sẽ bị xử thua.\nBạn có chắc chắn muốn thoát");
	}
	public void OnQuitRoom()
	{
		Utility.ShowDebugLog(Singleton<GameManager>.Instance.hallScenceSelect + " Send Quit room request");
		// The leave request is always sent; the scene changes to the hall only when there is no
		// lobby room to return to.
		NetworkEngine.SendMessage(new LeaveRoomRequest(Singleton<GameManager>.Instance.room));
		if (Singleton<GameManager>.Instance.currentLobbyRoom == null)
		{
			Singleton<GameManager>.Instance.LoadLevel(ESceneName.Hall);
			_instance = null;
		}
	}
	#endregion
	public void Dispose()
	{
	}

	#region mau BInh
	/// <summary>
	/// Sends the arranged card order; isFinish marks the arrangement as final rather than an
	/// intermediate update.
	/// </summary>
	public void SendOrderCards(byte[] cards, bool isFinish)
	{
		NetworkEngine.SendGamePlayExtensionRequest(new OrderCardMauBinhRequest(cards,isFinish));
	}

	/// <summary>
	/// Explicit IRoom implementation that exposes the base playersInRoom list itself, so callers
	/// change the same list.
	/// </summary>
	List<IPlayer> IRoom.playersInRoom
	{
		get
		{
			return playersInRoom;
		}
	}
	#endregion



	private static Dictionary<string, int> cardRankValues;
}
