/*
 * Handles the server's game commands for a card table over a SmartFoxServer 2X (Sfs2X) connection.
 * It keeps the player list and each player's cards in step with the server and passes every change
 * to the views as Gate notifications. RegisterCommandHandler maps command bytes to handlers. Each
 * handler turns an SFSObject into a data model, updates playersInGame or currentPlayer, then posts
 * notifications. Refreshes, turn changes and the post-game restart run as coroutines on the
 * GameManager singleton so they can wait before acting. Seats are placed relative to the current
 * user, so that user must be added before the others; several handlers add that user first. Poker
 * and the other games share command bytes but read different models, chosen by GameManager.GAME.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using MVC.entrance.gate;
using MVC.interfaces;
using Sfs2X;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;
using UnityEngine;

/// <summary>
/// Serves as the room for the game scene: GamePlayBase supplies the command map and player lists,
/// and IRoom exposes playersInRoom.
/// </summary>
public class GamePlayTLMNManager : GamePlayBase<GamePlayTLMNManager>, System.IDisposable, IRoom
{
	#region override base class methods
	/// <summary>
	/// Set from the Poker update data's time when the current user is first added in OnUpdateGame,
	/// and passed with that user's allowed actions in AddNewPlayer's NOTIFY_BET.
	/// </summary>
	private long timeCurrentPlayer;
	/// <summary>
	/// When true, a BUY_PRIVATE_MONEY_REQUIRED action for the current user sends a buy request at
	/// once instead of opening the buy window.
	/// </summary>
	public bool isAutoBuyMoney = false;
	/// <summary>
	/// The keys mix TLMNCommand, PhomCommand and ExtensionCmd values cast to byte, so their values
	/// share one key space in registerCommandProcess.
	/// </summary>
	public override void RegisterCommandHandler()
	{
		registerCommandProcess.Add((byte)TLMNCommand.WARNING, OnMessageWarning);
		registerCommandProcess.Add((byte)TLMNCommand.UPDATE_HAND, OnUpdateHand);
		registerCommandProcess.Add((byte)TLMNCommand.ADD_USER, OnPlayerAdd);
		registerCommandProcess.Add((byte)TLMNCommand.UPDATE_GAME, OnUpdateGame);
		registerCommandProcess.Add((byte)TLMNCommand.TURN, OnTurn);
		registerCommandProcess.Add((byte)TLMNCommand.FINISH, OnFinishGame);
		registerCommandProcess.Add((byte)TLMNCommand.DELAY_START, OnDelayStartGame);
		registerCommandProcess.Add((byte)TLMNCommand.EXIT_ROOM, OnPlayerExitRoom);
		registerCommandProcess.Add((byte)TLMNCommand.INVITE_TO_GAME, OnUserLobby);
		registerCommandProcess.Add((byte)TLMNCommand.UPDATE_MASTER, OnUpdateMaster);
		registerCommandProcess.Add((byte)PhomCommand.KICH_USER, OnKichUser);
		registerCommandProcess.Add((byte)ExtensionCmd.CLOSED_COUNTDOWN_HAND, OnHandChatHang);
        registerCommandProcess.Add((byte)TLMNCommand.UPDATE_MONEY_POKER, OnHandUpdateMoneyPoker);
	}

    /// <summary>
    /// Posts the new money only when the model carries a user name; the name and money travel
    /// together as an object array.
    /// </summary>
    private void OnHandUpdateMoneyPoker(SFSObject obj)
    {
        UpdateMoneyPokerModel moneyData = SFSDataModelFactory.CreateDataModel<UpdateMoneyPokerModel>(obj);
        if (moneyData.userName != null)
        {
            Gate.instance.sendNotification(MessageConstant.NOTIFY_USER_POKER_UPDATE_MONEY, new object[] { moneyData.userName, moneyData.money });
        }
        currentCommand = null;
    }

	/// <summary>
	/// Rebuilds the local table after a refresh, chosen by the server's game state. The state is
	/// appended to string.Empty so that both numeric and named forms match; for example, gameState
	/// 5 becomes "5" and takes the playing branch. States that need players on the board first
	/// start OnRefreshWaitting when currentPlayer is null. That coroutine and the second one both
	/// start while currentPlayer is still null, so the second waits one second before it goes on.
	/// Unknown states do nothing.
	/// </summary>
	public override void OnRefreshGame(SFSObject obj)
	{
		RefreshGameTLMNModel model = SFSDataModelFactory.CreateDataModel<RefreshGameTLMNModel>(obj);
		switch (model.gameState + string.Empty)//"2", "waitingDealing" (chờ chia bài)
		{
			case "2":
			case "waitingDealing":
				// States 2 and 1 only bring the player list in line with the server.
				Singleton<GameManager>.Instance.StartCoroutine(OnRefreshWaitting(model));
				break;
			case "1":
			case "waitingForPlayer": //"1", "waitingForPlayer" (chờ đủ số lượng người trong game get & sendgetzone)
				Singleton<GameManager>.Instance.StartCoroutine(OnRefreshWaitting(model));
				break;
			case "5":
			case "playing": //"5", "playing"(đang trong game get & sendgetzone)
				if (currentPlayer == null)
				{
					Singleton<GameManager>.Instance.StartCoroutine(OnRefreshWaitting(model));
				}
				Singleton<GameManager>.Instance.StartCoroutine(OnRefreshPlaying(model));
				break;
			case "6":
			case "finalizing": // có người thức bài nhưng chưa công bố nhưng chưa công bố kết quả trận đấu
				// Chips are removed before OnRefreshFinish clears the cards; it later posts a
				// second chip removal under the MessageConstant key.
				Gate.instance.sendNotification(TLMNNotify.NOTIFY_REMOVE_CHIP);
				if (currentPlayer == null)
				{
					Singleton<GameManager>.Instance.StartCoroutine(OnRefreshWaitting(model));
				}
				Singleton<GameManager>.Instance.StartCoroutine(OnRefreshFinish(model));
				break;
			case "7":
			case "finish": // kết quả trận đấu
				Gate.instance.sendNotification(TLMNNotify.NOTIFY_REMOVE_CHIP);
				if (currentPlayer == null)
				{
					Singleton<GameManager>.Instance.StartCoroutine(OnRefreshWaitting(model));
				}
				Singleton<GameManager>.Instance.StartCoroutine(OnRefreshFinish(model));
				break;
			// State 4 has only a numeric form here, and it goes to OnRefreshBaoSam.
			case "4": // băn sâm
				if (currentPlayer == null)
				{
					Singleton<GameManager>.Instance.StartCoroutine(OnRefreshWaitting(model));
				}
				Singleton<GameManager>.Instance.StartCoroutine(OnRefreshBaoSam(model));
				break;
			default:
				break;
		}
	}
	//
	private IEnumerator OnRefreshWaitting(RefreshGameTLMNModel model)
	{
		if (currentPlayer == null)
		{
			yield return new WaitForSeconds(0f);
		}
        // Players to drop are gathered in a separate list, because removing from playersInGame
        // inside its own foreach would throw.
        List<IPlayer> arrRemove = new List<IPlayer>();
        foreach (IPlayer p in playersInGame)
        {
            bool isCheck = false;
            foreach (PlayerModel a in model.players)
            {
                if (a.userName == p.playerInfo.username)
                {
                    isCheck = true;
                    break;
                }
            }
            if (!isCheck)
            {
                arrRemove.Add(p);
            }
        }
        foreach (IPlayer p in arrRemove)
        {
            foreach (ICard card in p.playerCards)
            {
                if (card.gameObj != null)
                {
                    GameObject.Destroy(card.gameObj);
                }
            }
            playersInGame.Remove(p);
            Gate.instance.sendNotification(TLMNNotify.NOTIFY_PLAYER_EXIT_ROOM, p);
        }
		// This loop only adds the current user, if that user is missing, and stops at the first
		// match.
		foreach (PlayerModel item in model.players)
		{
			if (item.userName.Equals(Singleton<GameManager>.Instance.userInfo.username))
			{
				IPlayer existUser = playersInGame.Find(x => x.playerInfo.username == item.userName);		
				if (existUser == null)
				{
					AddNewPlayer(item);
				}
				break;
			}
		}
		// Second pass: the current user is already present now, so only other missing players are
		// added.
		foreach (PlayerModel item in model.players)
		{
			IPlayer existUser = playersInGame.Find(x => x.playerInfo.username == item.userName);		
			if (existUser == null)
			{
				AddNewPlayer(item);
			}
		}
		if (currentPlayer != null)
		{
			UIManager.Instance.closeWaitting();
		}
		// The time arrives in milliseconds and is cut to whole seconds; for example, 7800 ms
		// becomes 7.
		Gate.instance.sendNotification(TLMNNotify.NOTIFY_DELAY_AFTER_REFRESH, (int)System.TimeSpan.FromMilliseconds(model.time).TotalSeconds);
		Gate.instance.sendNotification(MessageConstant.NOTIFY_TOTAL_CHIP, model.betting);
	}
	/// <summary>
	/// Rebuilds hands when local card counts differ from the server's. For example, if the server's
	/// hand has 13 bytes and the local one has 10 cards, every hand is rebuilt. It dereferences
	/// currentPlayer, so callers run it only after the refresh wait. Counts are checked against
	/// playersInRoom, while AddCardToEnemy fills players found in playersInGame.
	/// </summary>
	private void ChiaLaiBaiKhiRefresh(RefreshGameTLMNModel model)
	{
		
		bool isReload = false;

		// A null hand skips the own-hand check, and it skips the own-hand rebuild below too.
		if(model.hand != null && currentPlayer.playerCards.Count != model.hand.Length)
		{
			isReload = true;
		}
		if(model.players != null)
		{
			foreach(PlayerModel a in model.players)
			{
				IPlayer i = playersInRoom.Find(x =>x.playerInfo.username == a.userName);
				// The current user is skipped here, because that user's count is compared with
				// hand length instead of handSize.
				if(i != null && i.playerInfo.username != currentPlayer.playerInfo.username && i.playerCards.Count != a.handSize)
				{

					isReload = true;
				}
			}
		}
		if(isReload)
		{
			if(model.hand != null)
			{
				// Card game objects are destroyed before the list is cleared; once the entries are
				// gone they can no longer be reached.
				foreach (ICard card in currentPlayer.playerCards)
				{
					if (card.gameObj != null)
					{
						GameObject.Destroy(card.gameObj);
					}
				}
				currentPlayer.playerCards.Clear();
				AddCardToCurrentPlayer(model.hand.Bytes);
			}
			if(model.players != null)
			{

				foreach(PlayerModel a in model.players)
				{
					IPlayer i = playersInRoom.Find(x =>x.playerInfo.username == a.userName);
					if(i != null && i.playerInfo.username != currentPlayer.playerInfo.username)
					{
						foreach (ICard card in i.playerCards)
						{
							if (card.gameObj != null)
							{
								GameObject.Destroy(card.gameObj);
							}
						}
						i.playerCards.Clear();
						// Other players get handSize face-down cards rather than real card ids.
						AddCardToEnemy(i.playerInfo.username,a.handSize);
					}
				}
			}
		}
		if(isReload)
		{
			// The drag-drop refresh is posted only when some hand was rebuilt.
			Gate.instance.sendNotification(MessageConstant.GET_USER_NAME_DRAG_DROP);
		}
	}
	//
	private IEnumerator OnRefreshPlaying(RefreshGameTLMNModel model)
	{
		if (currentPlayer == null)
		{
			yield return new WaitForSeconds(1f);
		}
		if(model.toPlayer!=null)
		{
			// A player flagged isBaoSam is announced through NOTIFY_HIEN_SONG_TRANG before the
			// turn change.
			if(model.toPlayer.isBaoSam)
			{
				Gate.instance.sendNotification(TLMNNotify.NOTIFY_HIEN_SONG_TRANG,model.toPlayer.userName);
			}
			// ChangeTurn still yields once with a zero wait, so it marks the player in turn and
			// posts NOTIFY_CHANGE_TURN with model.turnTime only after this method has finished.
			Singleton<GameManager>.Instance.StartCoroutine(ChangeTurn(model.toPlayer.userName, 0, model.newTurn, model.turnTime,model.toPlayer.state));
		}

		ChiaLaiBaiKhiRefresh(model);
		//
		if (model.trash.Length > 0)
		{
			// Table cards are sent only when the trash array is not empty.
			Gate.instance.sendNotification(TLMNNotify.REFRESH_CARD, model.trash.Bytes);
		}
		if (model.toPlayer != null)
		{
			// This posts NOTIFY_CHANGE_TURN right away with model.time, in addition to the post
			// from the ChangeTurn coroutine started above.
			Gate.instance.sendNotification(TLMNNotify.NOTIFY_CHANGE_TURN, new object[] { model.toPlayer.userName, model.newTurn, (float)model.time });
		}
	}
	/// <summary>
	/// Rebuilds hands, then starts the countdown for this state in whole seconds, with the
	/// milliseconds cut off.
	/// </summary>
	private IEnumerator OnRefreshBaoSam(RefreshGameTLMNModel model)
	{
		if (currentPlayer == null)
		{
			yield return new WaitForSeconds(1f);
		}
		ChiaLaiBaiKhiRefresh(model);
		Gate.instance.sendNotification(TLMNNotify.NOTIFY_AUTO_GIVE_UP, (int)System.TimeSpan.FromMilliseconds(model.time).TotalSeconds);
	}
	/// <summary>
	/// Clears every player's card objects and lists for a finished or finalizing game. The result
	/// itself comes later through OnFinishGame.
	/// </summary>
	private IEnumerator OnRefreshFinish(RefreshGameTLMNModel model)
	{
		if (currentPlayer == null)
		{
			yield return new WaitForSeconds(1f);
		}

		foreach (IPlayer p in playersInRoom)
		{
			foreach (ICard card in p.playerCards)
			{
				if (card.gameObj != null)
				{
					GameObject.Destroy(card.gameObj);
				}
			}
			p.playerCards.Clear();
		}
		Gate.instance.sendNotification(MessageConstant.NOTIFY_REMOVE_CHIP);
	}
	#endregion

	public void OnCardSelect(byte cardId)
	{

	}



	#region Nhận thông điệp từ server
	/// <summary>
	/// Routes the CLOSED_COUNTDOWN_HAND command by game. For Sam, the "action" byte selects the
	/// step: 5 starts a countdown, 6 marks a user timed out, 4 posts NOTIFY_HIEN_SONG_TRANG, and 3
	/// forwards chat; other bytes are ignored. Poker actions go through ActionGamePokerModel. For
	/// any other game, the whole object is forwarded as chat. currentCommand is cleared in every
	/// branch.
	/// </summary>
	private void OnHandChatHang(SFSObject obj)
	{
		if (Singleton<GameManager>.Instance.GAME == EGame.Sam)
		{
			if (obj.ContainsKey("action"))
			{
				if (obj.GetByte("action") == 5)
				{
					if (obj.ContainsKey("time"))
					{

						// The countdown is posted only when "time" is present, cut from
						// milliseconds to whole seconds.
						Gate.instance.sendNotification(TLMNNotify.NOTIFY_AUTO_GIVE_UP, (int)System.TimeSpan.FromMilliseconds(obj.GetInt("time")).TotalSeconds);
					}
				}
				else if (obj.GetByte("action") == 6)
				{
					if (obj.ContainsKey("userName"))
					{
						Gate.instance.sendNotification(MessageConstant.NOTIFY_USER_TIMEOUT, obj.GetUtfString("userName"));
					}
				}
				else if (obj.GetByte("action") == 4)
				{
					if (obj.ContainsKey("userName"))
					{
						Gate.instance.sendNotification(TLMNNotify.NOTIFY_HIEN_SONG_TRANG, obj.GetUtfString("userName"));
					}
				}else if(obj.GetByte("action") == 3)
				{
					Gate.instance.sendNotification(PhomMessage.PHOM_CHAT, obj);
				}
			}
		}else if(Singleton<GameManager>.Instance.GAME == EGame.Poker)
        {
            // Parsed once for the switch; CHANGE_STATE and CHANGE_TURN parse the same object again
            // into their own models.
            ActionGamePokerModel data = SFSDataModelFactory.CreateDataModel<ActionGamePokerModel>(obj);
            switch ((ActionGamePoker)data.action)
            {
                case ActionGamePoker.BET:
                case ActionGamePoker.RAISE:
                case ActionGamePoker.ALL_IN:
                case ActionGamePoker.CALL:
                case ActionGamePoker.CHECK:
                case ActionGamePoker.FOLD:
                    Gate.instance.sendNotification(MessageConstant.NOTIFY_USER_POKER_UPDATE_MONEY_AFTER_ACTION, data);
                    break;
                case ActionGamePoker.CHANGE_STATE:
                    ChageStateModel state = SFSDataModelFactory.CreateDataModel<ChageStateModel>(obj);
                    Gate.instance.sendNotification(MessageConstant.NOTIFY_USER_POKER_UPDATE_STATE, state);
                    break;
                case ActionGamePoker.CHANGE_TURN:
                    ChangeTurnModel model = SFSDataModelFactory.CreateDataModel<ChangeTurnModel>(obj);
                    Gate.instance.sendNotification(MessageConstant.NOTIFY_USER_CHANGE_TURN, model);
                    break;
                case ActionGamePoker.BUY_PRIVATE_MONEY:
                    Gate.instance.sendNotification(MessageConstant.NOTIFY_USER_POKER_UPDATE_MONEY, new object[] { data.data.userName, data.data.money });
                    // The buy window closes only when the current user made the purchase.
                    if (Singleton<GameManager>.Instance.userInfo.username.Equals(data.data.userName))
                    {
                        UIManager.Instance.closeWindow(UI_NAME.ui_BuyMoneyJoinTable.ToString(), true);
                    }
                    break;
                case ActionGamePoker.BUY_PRIVATE_MONEY_REQUIRED:
                    // Only a request for the current user is acted on. With auto-buy, the amount
                    // is the smaller of moneyAutoBuyPoker and maxMoney; for example, 500 against a
                    // maximum of 300 sends 300.
                    if (Singleton<GameManager>.Instance.userInfo.username.Equals(data.data.userName))
                    {
                        if (isAutoBuyMoney)
                        {
                            if (Singleton<GameManager>.Instance.moneyAutoBuyPoker < data.data.maxMoney)
                            {
                                NetworkEngine.SendGamePlayExtensionRequest(new BuyMoneyJoindTableRequest(Singleton<GameManager>.Instance.moneyAutoBuyPoker));
                            }
                            else
                            {
                                NetworkEngine.SendGamePlayExtensionRequest(new BuyMoneyJoindTableRequest(data.data.maxMoney));
                            }
                        }
                        else
                        {
                            // Without auto-buy, the window is opened first and then receives the
                            // min, max and total money it needs.
                            UIManager.Instance.openWindow(UI_NAME.ui_BuyMoneyJoinTable);
                            Gate.instance.sendNotification(MessageConstant.NOTIFY_POKER_MONEY_JOIN_TABLE, new object[] { data.data.minMoney, data.data.maxMoney, data.data.totalMoney });
                        }
                    }
                    break;
                case ActionGamePoker.END_TURN:
                    Gate.instance.sendNotification(MessageConstant.NOTIFY_USER_END_TURN, data);
                    break;
                case ActionGamePoker.CUT_MONEY:
                    Gate.instance.sendNotification(MessageConstant.NOTIFY_USER_POKER_WAITING_CUTTING_MONEY, data);
                    break;
                default:
                    break;
            }
        }
        else
		{
			Gate.instance.sendNotification(PhomMessage.PHOM_CHAT, obj);
		}
		currentCommand = null;
	}

    /// <summary>
    /// Sends the ids of the cards in Pickup state. With none picked up, it sends the same empty
    /// request as OnSkip. currentPlayer must be set.
    /// </summary>
    public void OnDiscard()
    {
        List<byte> listCard = new List<byte>();
        foreach (ICard card in currentPlayer.playerCards)
        {
            if (card.state == CardState.Pickup)
            {
                listCard.Add(card.cardId);
            }
        }
        Utility.ShowDebugLog("Send card:" + listCard.Count + ",player card:" + currentPlayer.playerCards.Count);
        NetworkEngine.SendGamePlayExtensionRequest(
            new DiscardAction(listCard.ToArray()));
    }

    public void OnDrawCard()
    {
    }

    public void OnReady()
    {
    }

    /// <summary>
    /// Asks the server to start a new game; this sends a command byte only, with no data.
    /// </summary>
    public void OnStart()
    {
        NetworkEngine.SendGamePlayExtensionRequest(new CommandRequest(
            (byte)TLMNCommand.PLAY_NEW_GAME));
    }
	/// <summary>
	/// Shows the server's message. The user named in it leaves the room if it is the current user;
	/// otherwise the player info window closes.
	/// </summary>
	public void OnKichUser(SFSObject sfsObj)
	{
		UIManager.Instance.ShowMessage(sfsObj.GetUtfString("msg"));
		if(sfsObj.GetUtfString("userName") == Singleton<GameManager>.Instance.userInfo.username)
		{
			OnQuitRoom();
		}else
		{
			UIManager.Instance.closeWindow(UI_NAME.ui_player_info.ToString(),true);
		}
		currentCommand = null;
	}
	/// <summary>
	/// Marks every player in playersInGame whose name matches the "player" object as master; the
	/// loop does not stop at the first match.
	/// </summary>
	public void OnUpdateMaster(SFSObject sfsobj)
	{
		if (sfsobj.ContainsKey("player"))
		{
			ISFSObject userData = sfsobj.GetSFSObject("player");

			if (userData.ContainsKey("userName"))
			{
				foreach(IPlayer p in playersInGame)
				{
					if (p.playerInfo.username == userData.GetUtfString("userName"))
					{
						p.SetMaster();
						Gate.instance.sendNotification(PhomMessage.PHOM_UPDATE_MASTER, p);
					}
				}
			}
		}
		currentCommand = null;
	}
	/// <summary>
	/// Removes the named player from playersInGame and tells the views; names not found are
	/// ignored.
	/// </summary>
	public void OnPlayerExitRoom(SFSObject sfsObj)
	{
		if (sfsObj.ContainsKey("player"))
		{
			ISFSObject player = sfsObj.GetSFSObject("player");
			if(player.ContainsKey("userName"))
			{
				IPlayer p = playersInGame.Find(x => x.playerInfo.username == player.GetUtfString("userName"));
				if (p != null)
				{
					playersInGame.Remove(p);
					Gate.instance.sendNotification(TLMNNotify.NOTIFY_PLAYER_EXIT_ROOM, p);
				}
			}
		}
		currentCommand = null;
	}

    /// <summary>
    /// An empty discard is how a pass is sent.
    /// </summary>
    public void OnSkip()
    {
        NetworkEngine.SendGamePlayExtensionRequest(new DiscardAction(new byte[0]));
    }

    /// <summary>
    /// Stores the lobby users for InviteManager before opening the invite window that shows them.
    /// </summary>
    private void OnUserLobby(SFSObject sfsobject)
    {
        InviteModel inviteModel = SFSDataModelFactory.CreateDataModel<InviteModel>(sfsobject);
        ManagerSingleton<InviteManager>.Instance.SetData(inviteModel.users);
        UIManager.Instance.openWindow(UI_NAME.ui_invite);
        currentCommand = null;
    }

    /// <summary>
    /// The warning text is read from the raw "content" key, not from the parsed model.
    /// </summary>
    private void OnMessageWarning(SFSObject sfsObject)
    {
        MessageInGameModel model = SFSDataModelFactory.CreateDataModel<MessageInGameModel>(sfsObject);
        UIManager.Instance.ShowWarning(sfsObject.GetUtfString("content"));
        currentCommand = null;
    }

    /// <summary>
    /// Adds the joining player through AddNewPlayer, so the seat and hand-size handling are the
    /// same as in a refresh.
    /// </summary>
    private void OnPlayerAdd(SFSObject sfsObject)
    {
        PlayerAddModel model = SFSDataModelFactory.CreateDataModel<PlayerAddModel>(sfsObject);
        AddNewPlayer(model.player);
        currentCommand = null;
    }

    /// <summary>
    /// Deals hands from the server. Poker reads each player's own cards and marks the player with
    /// type 1 as dealer. Other games take the current user's cards from the shared model.hand and
    /// give the others handSize placeholders. Nothing is dealt while currentPlayer is null, but the
    /// drag-drop refresh is posted in every case.
    /// </summary>
    public virtual void OnUpdateHand(SFSObject sfsObject)
    {
        if (Singleton<GameManager>.Instance.GAME.Equals(EGame.Poker))
        {
            UpdateHandModelPoker model = SFSDataModelFactory.CreateDataModel<UpdateHandModelPoker>(sfsObject);
            if (currentPlayer != null)
            {
                foreach (PlayerModel item in model.allData.players)
                {
                    if (item.userName == currentPlayer.playerInfo.username)
                    {
                        if (item.cards != null)
                        {
                            AddCardToCurrentPlayer(item.cards.Bytes);
                        }
                    }
                    else
                    {
                        AddCardToEnemy(item.userName, item.handSize);
                    }
                    if (item.type == 1)
                    {
                        Utility.ShowErrorLog("Dealer " + item.userName);
                        Gate.instance.sendNotification(PokerNotify.NOTIFY_DEALER, item.userName);
                    }
                }
            }
        }
        else
        {
            UpdateHandModel model = SFSDataModelFactory.CreateDataModel<UpdateHandModel>(sfsObject);
            if (currentPlayer != null)
            {
                foreach (PlayerHandModel item in model.players)
                {
                    if (item.userName == currentPlayer.playerInfo.username)
                    {
                        if (model.hand != null)
                        {
                            AddCardToCurrentPlayer(model.hand.Bytes);
                        }
                    }
                    else
                    {
                        AddCardToEnemy(item.userName, item.handSize);
                    }
                }
            }
        }
        Gate.instance.sendNotification(MessageConstant.GET_USER_NAME_DRAG_DROP);
        currentCommand = null;
    }

    /// <summary>
    /// Adds only card ids not already held, so a repeated update creates no duplicates; cards
    /// missing from the array are kept. A one-card array also posts NOTIFY_USER_TIMEOUT, and an
    /// empty array adds nothing.
    /// </summary>
    private void AddCardToCurrentPlayer(byte[] cards)
    {
        foreach (byte cardId in cards)
        {
            if (currentPlayer.playerCards.Find(x => x.cardId == cardId) == null)
            {
                TLMNCard card = new TLMNCard();
                card.InitCard(cardId, ESide.Side_0);
                currentPlayer.playerCards.Add(card);
            }
            if (cards.Length == 1)
            {
                Gate.instance.sendNotification(MessageConstant.NOTIFY_USER_TIMEOUT, currentPlayer.playerInfo.username);
            }
        }
    }

    /// <summary>
    /// Replaces the player's list with numberCard blank TLMNCard objects. Clear drops only the list
    /// entries; ChiaLaiBaiKhiRefresh destroys their game objects before it calls this. A count of
    /// zero or less leaves the list empty, and a count of 1 posts NOTIFY_USER_TIMEOUT. An unknown
    /// name is only logged.
    /// </summary>
    private void AddCardToEnemy(string username, int numberCard)
    {
        IPlayer p = playersInGame.Find(x => x.playerInfo.username == username);
        if (p != null)
        {
            p.playerCards.Clear();
            for (int i = 0; i < numberCard; i++)
            {
                TLMNCard card = new TLMNCard();
                p.playerCards.Add(card);
            }
            if (numberCard == 1)
            {
                Gate.instance.sendNotification(MessageConstant.NOTIFY_USER_TIMEOUT, username);
            }
        }
        else
        {
            Utility.ShowDebugLog("Player " + username + " null ");
        }
    }

    /// <summary>
    /// Applies a turn. If there is a last player with cards, that player leaves the turn, takes the
    /// new state, and the played cards are announced with the remaining hand size. The next
    /// player's turn then starts after 1 second so the play is shown first. Without a last player,
    /// the turn starts with a zero wait.
    /// </summary>
    private void OnTurn(SFSObject sfsObject)
    {
        if (sfsObject.ContainsKey("lastPlayer"))
        {
            ISFSObject lastPlayer = sfsObject.GetSFSObject("lastPlayer");
            if (sfsObject.ContainsKey("cards"))
            {
                IPlayer p = playersInGame.Find(x => x.playerInfo.username == lastPlayer.GetUtfString("userName"));
                if (p != null)
                {
                    p.inTurn = false;
                    p.playerState = lastPlayer.GetByte("state");
                }
                byte[] cards = sfsObject.GetByteArray("cards").Bytes;
                Gate.instance.sendNotification(TLMNNotify.GET_PLAYER_NAME_DANH_GIAY, new object[] { cards, lastPlayer.GetUtfString("userName"), lastPlayer.GetInt("handSize") });
            }
            if (sfsObject.ContainsKey("toPlayer"))
            {
                Singleton<GameManager>.Instance.StartCoroutine(ChangeTurn(sfsObject.GetSFSObject("toPlayer"), 1f, sfsObject.GetBool("newTurn"), sfsObject.GetInt("time")));
            }
        }
        else if (sfsObject.ContainsKey("toPlayer"))
        {
            Singleton<GameManager>.Instance.StartCoroutine(ChangeTurn(sfsObject.GetSFSObject("toPlayer"), 0f, sfsObject.GetBool("newTurn"), sfsObject.GetInt("time")));
        }
        currentCommand = null;
    }

    /// <summary>
    /// Poker posts the result model alone. Other games store the model for FinishGPTLMNManager,
    /// show the last cards played, and post each other player's summary before NOTIFY_FINISH_GAME.
    /// For those games currentCommand is cleared by RestartGame, not here.
    /// </summary>
    private void OnFinishGame(SFSObject sfsObj)
    {
        if (Singleton<GameManager>.Instance.GAME.Equals(EGame.Poker))
        {
            FinishPokerModel model = SFSDataModelFactory.CreateDataModel<FinishPokerModel>(sfsObj);
            Gate.instance.sendNotification(TLMNNotify.NOTIFY_PLAYER_RESULT, model);
            currentCommand = null;
        }
        else
        {
            FinishTLMNModel model = SFSDataModelFactory.CreateDataModel<FinishTLMNModel>(sfsObj);
            ManagerSingleton<FinishGPTLMNManager>.Instance.SetData(model);
            if (model.cards != null)
            {
                if (model.lastPlayer != null)
                {
                    // When there is no last player, the first action with a target player is shown
                    // instead, and the card count is sent in place of a hand size.
                    Gate.instance.sendNotification(TLMNNotify.GET_PLAYER_NAME_DANH_GIAY, new object[] { model.cards.Bytes, model.lastPlayer.userName, model.lastPlayer.handSize });
                }
                else if (model.result.actions.Length > 0)
                {
                    for (int i = 0; i < model.result.actions.Length; i++)
                    {
                        string targetPlayer = model.result.actions[i].targetPlayer;
                        if (!string.IsNullOrEmpty(targetPlayer))
                        {
                            Gate.instance.sendNotification(TLMNNotify.GET_PLAYER_NAME_DANH_GIAY, new object[] { model.cards.Bytes, model.result.actions[i].targetPlayer, model.cards.Length });
                            break;
                        }
                    }
                }
            }
            if (model.result.summary.Length > 0)
            {
                foreach (SummaryTLMN summary in model.result.summary)
                {
                    // The current user's own summary is skipped; only other players get a
                    // NOTIFY_PLAYER_RESULT.
                    if (summary.userName != Singleton<GameManager>.Instance.userInfo.username)
                    {
                        Gate.instance.sendNotification(TLMNNotify.NOTIFY_PLAYER_RESULT, summary);
                    }
                }
            }
            Gate.instance.sendNotification(TLMNNotify.NOTIFY_FINISH_GAME, model);
            Singleton<GameManager>.Instance.StartCoroutine(RestartGame(model.time));
        }
    }

    /// <summary>
    /// Both branches post the delay in whole seconds; Poker reads the time from its action model's
    /// data.
    /// </summary>
    private void OnDelayStartGame(SFSObject sfsObj)
    {
        if (Singleton<GameManager>.Instance.GAME.Equals(EGame.Poker))
        {
            ActionGamePokerModel model = SFSDataModelFactory.CreateDataModel<ActionGamePokerModel>(sfsObj);
            Gate.instance.sendNotification(TLMNNotify.NOTIFY_DELAY_AFTER_REFRESH, (int)System.TimeSpan.FromMilliseconds(model.data.time).TotalSeconds);
        }
        else
        {
            Gate.instance.sendNotification(TLMNNotify.NOTIFY_DELAY_AFTER_REFRESH, (int)System.TimeSpan.FromMilliseconds(sfsObj.GetInt("time")).TotalSeconds);
        }
        currentCommand = null;
    }

    /// <summary>
    /// Time is in milliseconds. For example, 10000 closes the result window, waits 5 s, reopens the
    /// window, and posts a 10-second countdown. It then waits 9.5 + 2 = 11.5 s, for 16.5 s in all,
    /// before it handles a pending isRegisOut and clears currentCommand.
    /// </summary>
    private IEnumerator RestartGame(float time)
    {
        UIManager.Instance.closeWindow(Constant.UI_RESULT_TLMN, true);
        yield return new WaitForSeconds(5f);
        UIManager.Instance.openWindow(Constant.UI_RESULT_TLMN);
        Gate.instance.sendNotification(TLMNNotify.NOTIFY_DELAY_NEW_GAME, time / 1000f);
        yield return new WaitForSeconds(time / 1000f - 0.5f);
        yield return new WaitForSeconds(2);
        if (Singleton<GameManager>.Instance.isRegisOut)
        {
            Singleton<GameManager>.Instance.isRegisOut = false;
            Gate.instance.sendNotification(MessageConstant.NOTIFY_USER_CONTINUE_PLAY_GAME);
        }
        currentCommand = null;
    }
	/// <summary>
	/// The player is looked up after the wait, so a player added during the wait is found. Unknown
	/// names only clear currentCommand.
	/// </summary>
	private IEnumerator ChangeTurn(ISFSObject player,float timewait,bool newturn ,float timeTurn)
	{
		yield return new WaitForSeconds(timewait);
		PlayerHandModel model = SFSDataModelFactory.CreateDataModel<PlayerHandModel>(player);
		IPlayer p = playersInGame.Find(x => x.playerInfo.username == model.userName);
		if (p != null)
		{
			p.inTurn = true;
			p.playerState = model.state;
			Gate.instance.sendNotification(TLMNNotify.NOTIFY_CHANGE_TURN, new object[] { p.playerInfo.username, newturn, timeTurn});
		}
		currentCommand = null;
	}

	/// <summary>
	/// Same as the other overload, but the name and state are given directly instead of being
	/// parsed from an SFSObject.
	/// </summary>
	private IEnumerator ChangeTurn(string userName, float timewait,bool newturn,float timeTurn,byte state)
	{
		yield return new WaitForSeconds(timewait);
		IPlayer p = playersInGame.Find(x => x.playerInfo.username == userName);
		if (p != null)
		{
			p.inTurn = true;
			p.playerState = state;
			Gate.instance.sendNotification(TLMNNotify.NOTIFY_CHANGE_TURN, new object[] { p.playerInfo.username, newturn, timeTurn});
		}
		currentCommand = null;
	}
	/// <summary>
	/// Applies a full game update. Existing players get the server's state, money and master flag,
	/// and missing ones are added. betRoom changes only for a positive bet, and currentCommand is
	/// cleared before the notifications.
	/// </summary>
	private void OnUpdateGame(SFSObject sfsObject)
	{
        if (Singleton<GameManager>.Instance.GAME.Equals(EGame.Poker))
        {
            UpdateDataModel model = SFSDataModelFactory.CreateDataModel<UpdateDataModel>(sfsObject);
            if (model.data.currency != null)
            {
                currency = model.data.currency;
            }
            foreach (PlayerModel item in model.alldata.players)
            {
                // In Poker the current user is added first. timeCurrentPlayer is set just before,
                // so AddNewPlayer's NOTIFY_BET carries it.
                if (item.userName.Equals(Singleton<GameManager>.Instance.userInfo.username))
                {
                    IPlayer existUser = playersInGame.Find(x => x.playerInfo.username == item.userName);
                    if (existUser == null)
                    {
                        timeCurrentPlayer = model.data.time;
                        AddNewPlayer(item);
                    }
                    break;
                }
            }
            foreach (PlayerModel item in model.alldata.players)
            {
                IPlayer existUser = playersInGame.Find(x => x.playerInfo.username == item.userName);
                if (existUser != null)
                {
                    existUser.playerState = item.state;
                    existUser.playerInfo.money = item.money;
                    if (item.isMaster)
                    {
                        existUser.SetMaster();
                    }
                }
                else
                {
                    AddNewPlayer(item);
                }
            }
            if (model.data.betting > 0)
            {
                Singleton<GameManager>.Instance.betRoom = model.data.betting;
            }

            currentCommand = null;
            if (currentPlayer != null)
            {
                UIManager.Instance.closeWaitting();
            }
            // Community cards and pots are posted only when both are present.
            if (model.alldata.communityCards != null && model.alldata.pots != null)
            {
                Gate.instance.sendNotification(PokerNotify.NOTIFY_UDATE, new object[] { model.alldata.communityCards, model.alldata.pots, model.data.gameState});
            }
            
            Gate.instance.sendNotification(TLMNNotify.NOTIFY_UPDATE_GAME, model);
        }
        else
        {
            UpdateGameModel model = SFSDataModelFactory.CreateDataModel<UpdateGameModel>(sfsObject);
            if (model.currency != null)
            {
                currency = model.currency;
            }

            // OrderBy on a bool key puts false first, so the current user comes before everyone
            // else; the stable sort keeps the server order for the rest.
            foreach (PlayerModel item in model.players.OrderBy(x => x.userName != Singleton<GameManager>.Instance.userInfo.username))
            {
                IPlayer existUser = playersInGame.Find(x => x.playerInfo.username == item.userName);
                if (existUser != null)
                {

                    existUser.playerState = item.state;
                    existUser.playerInfo.money = item.money;
                    if (item.isMaster)
                    {
                        existUser.SetMaster();
                    }
                }
                else
                {
                    AddNewPlayer(item);
                }
            }
            if (model.betting > 0)
            {
                Singleton<GameManager>.Instance.betRoom = model.betting;
            }

            currentCommand = null;
            if (currentPlayer != null)
            {
                UIManager.Instance.closeWaitting();
            }
            Gate.instance.sendNotification(TLMNNotify.NOTIFY_UPDATE_GAME, model);
        }
	}
	/// <summary>
	/// Creates a player and picks its local side. The current user is always Side_0. In Poker,
	/// another player's side is (9 + slot - mySlot) % 9; for example, my slot 7 and their slot 2
	/// give 4, which is Side_4. Without a current player, the raw slot is used.
	/// </summary>
	private void AddNewPlayer(PlayerModel model)
	{
		UserInfo info = new UserInfo();
		info.username = model.userName;
		info.displayName = model.displayName;
		info.money = model.money;
		info.avatar = model.avatar;
		int i = 0;
		if (model.userName != Singleton<GameManager>.Instance.userInfo.username)
		{
			if (Singleton<GameManager>.Instance.GAME.Equals(EGame.Poker))
			{
				if (currentPlayer != null)
				{
					i = (9 + model.slot - currentPlayer.slotServer) % 9;
				}
				else 
				{
					i = model.slot;
				}
			}
			else
			{
				// The other games use four seats, and the cases work out to (slot - mySlot + 4) %
				// 4; for example, my slot 2 and their slot 0 give 2. A slot equal to mine or out
				// of range leaves i at 0. This path dereferences currentPlayer, so the current
				// user must already be present.
				switch (currentPlayer.slotServer)
				{
				case 0:
					i = model.slot;
					break;
				case 1:
					if (model.slot == 0)
					{
						i = 3;
					}
					if (model.slot == 2)
					{
						i = 1;
					}
					if (model.slot == 3)
					{
						i = 2;
					}
					break;
				case 2:
					if (model.slot == 0)
					{
						i = 2;
					}
					if (model.slot == 1)
					{
						i = 3;
					}
					if (model.slot == 3)
					{
						i = 1;
					}
					break;
				case 3:
					if (model.slot == 0)
					{
						i = 1;
					}
					if (model.slot == 1)
					{
						i = 2;
					}
					if (model.slot == 2)
					{
						i = 3;
					}
					break;
				default:
					break;
				}
			}
		}
		// The side is parsed from its name, so "Side_" plus i must name an ESide member.
		IPlayer player = new PlayerTLMN((ESide)System.Enum.Parse(typeof(ESide), "Side_" + i), info);
		player.playerState = model.state;
		player.slotServer = model.slot;
		if (model.isMaster)
		{
			player.SetMaster();
		}
		// A duplicate name is logged and not added, but the join notification below is still
		// posted for the new object.
		if(playersInGame.Find(x=>x.playerInfo.username == player.playerInfo.username) == null)
		{
			playersInGame.Add(player);
		}else
		{
			Utility.ShowErrorLog("User : " + player.playerInfo.username + " exist in game");
		}
		// Other players who already hold cards get placeholders. In Poker, the current user gets
		// real cards and, when there are any, the allowed bet actions.
		if (model.userName != Singleton<GameManager>.Instance.userInfo.username && model.handSize>0)
		{
			AddCardToEnemy(model.userName, model.handSize);
		}
		Gate.instance.sendNotification(TLMNNotify.NOTIFY_PLAYER_JOIN_BOARD, player);
        if (Singleton<GameManager>.Instance.GAME.Equals(EGame.Poker) && model.userName.Equals(Singleton<GameManager>.Instance.userInfo.username))
        {
            if(model.cards!=null)
            {
                AddCardToCurrentPlayer(model.cards.Bytes);
            }
            if(model.allowedActions!=null && model.allowedActions.Length>0)
            {
                Gate.instance.sendNotification(PokerNotify.NOTIFY_BET, new object[] { model.allowedActions.Bytes, timeCurrentPlayer, model.minBetting, model.maxBetting });

            }

        }
	}
	/// <summary>
	/// Returns to the lobby and clears the singleton when the room's GroupId is not one of the four
	/// listed.
	/// </summary>
	public void OnJoinZoom(Room room)
	{
		if(room.GroupId != "7"
			&& room.GroupId != "8"
			&& room.GroupId != "9"
			&& room.GroupId != "11")
		{
			Singleton<GameManager>.Instance.LoadLevel(ESceneName.Lobby);
			_instance = null;
		}
	}
	/// <summary>
	/// Shows the eQuitRoom confirmation dialog; the actual leave is handled by OnQuitRoom.
	/// </summary>
	public void OnQuitRoomConfirm()
	{
		UIManager.Instance.ShowConfirm(eDialogSureType.eQuitRoom, "Bạn thoát phòng khi đang chơi sẽ bị xử thua.\nBạn có chắc chắn muốn thoát");
	}

	/// <summary>
	/// Sends the leave request. Only when there is no lobby room does it load the hall scene and
	/// clear the singleton.
	/// </summary>
	public void OnQuitRoom()
	{
		Utility.ShowDebugLog(Singleton<GameManager>.Instance.hallScenceSelect + " Send Quit room request" + Singleton<GameManager>.Instance.room);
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
	/// <summary>
	/// Explicit IRoom implementation that exposes the player list from the base class.
	/// </summary>
	List<IPlayer> IRoom.playersInRoom { get { return this.playersInRoom; } }
}
