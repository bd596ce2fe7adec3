/*
 * Client-side controller for a Xi To card table. It maps server command bytes to handler methods,
 * turns each SFSObject payload into a data model, updates the shared playersInGame list and card
 * lists, and passes results to the view as Gate notifications. UPDATE_GAME rebuilds the seating,
 * then reuses the same payload to refresh hands. Player actions such as start, discard and skip go
 * out as extension requests. Each handler ends by setting currentCommand to null.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using MVC.entrance.gate;
using MVC.interfaces;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;
using Sfs2X.Util;
using UnityEngine;

public class GamePlayXitoManager : GamePlayBase<GamePlayXitoManager>, IDisposable, IRoom
{
    public int game_type = 7;

    #region Kernel game
    public GamePlayXitoManager() : base()
    {
    }
	public override void RegisterCommandHandler()
	{
		// Each ECommand byte is bound to exactly one handler, and a second Add with the same key
		// would throw. SEND_CHAT_TABLE carries the in-game actions handled by OnGamePlay.
		registerCommandProcess.Add((byte)ECommand.NOTIFY_WARNING, OnMessageWarning);
		registerCommandProcess.Add((byte)ECommand.UPDATE_HAND, OnUpdateHand);
		registerCommandProcess.Add((byte)ECommand.PLAYER_ADD, OnPlayerAdd);
        registerCommandProcess.Add((byte)ECommand.UPDATE_GAME, OnUpdateGame);
        registerCommandProcess.Add((byte)ECommand.FINISH_GAME, OnFinishGame);
        registerCommandProcess.Add((byte)ECommand.GAME_DELAY_FINISH, OnDelayStartGame);
        registerCommandProcess.Add((byte)ECommand.PLAYER_EXIT, OnPlayerExitRoom);
		registerCommandProcess.Add((byte)ECommand.INVITE, OnUserLobby);
		registerCommandProcess.Add((byte)ECommand.UPDATE_HOST, OnUpdateMaster);
		registerCommandProcess.Add((byte)ECommand.KICK_USER, OnKichUser);
		registerCommandProcess.Add((byte)ECommand.SEND_CHAT_TABLE, OnGamePlay);
		registerCommandProcess.Add((byte)ECommand.HANDLER_UPDATE_MONEY_XITO, OnHandUpdateMoneyXiTo);
    }

    void OnHandUpdateMoneyXiTo(SFSObject obj){
		UpdateMoneyPokerModel request = SFSDataModelFactory.CreateDataModel<UpdateMoneyPokerModel>(obj);

		// The notification is sent only when the payload names a user; either way the command is
		// closed.
		if(request.userName!= null) 
			Gate.instance.sendNotification((uint)Notify.UPDATE_MONEY_XITO,new object[]{request.userName,request.money});
		this.currentCommand = null;
    }

    public override void OnRefreshGame(SFSObject obj)
    {
        UpdateDataXiToModel request = SFSDataModelFactory.CreateDataModel<UpdateDataXiToModel>(obj);
    }

	/// <summary>
	/// Syncs the local seating with the server's full player list. Players missing from that list
	/// lose their card GameObjects and are removed. Missing players are then added, and the shared
	/// time and bet values are broadcast.
	/// </summary>
	void OnRefreshWaitting(UpdateDataXiToModel model){

		// Players to drop are collected first because playersInGame cannot be modified while it is
		// being enumerated.
		List<IPlayer> listPlayerKick = new List<IPlayer>();
		foreach (IPlayer item in playersInGame) {
			bool isFind = false;
			foreach (PlayerModel playerModel in model.alldata.players) {
				if(playerModel.userName == item.playerInfo.username){
					isFind = true;
					break;
				}
			}
			if(!isFind){
				listPlayerKick.Add(item);
			}
		}
		foreach (IPlayer item in listPlayerKick) {
			foreach (var card in item.playerCards) {
				if(card.gameObj!= null) 
					UnityEngine.Object.Destroy(card.gameObj);
			}
			playersInGame.Remove(item);
			Gate.instance.sendNotification((uint)Notify.REMOVE_PLAYER,item);
		}
		// The local user is seated before anyone else. AddNewPlayer only computes a relative slot
		// once currentPlayer is non-null.
		foreach (var playerModel in model.alldata.players) {
			if (playerModel.userName.Equals(Singleton<GameManager>.Instance.userInfo.username)) {
				IPlayer me = playersInGame.Find(x => x.playerInfo.username == playerModel.userName);
				if (me == null)
					AddNewPlayer(playerModel, model);
				break;
			}
		}
		foreach (var playerModel in model.alldata.players) {
			IPlayer player = playersInGame.Find( x=> x.playerInfo.username == playerModel.userName);

			if(player ==null)
					AddNewPlayer(playerModel,model);
		}

		if(currentPlayer!=null){
			UIManager.Instance.closeWaitting();
		}

		// Milliseconds are truncated to whole seconds, so 15500 becomes 15.
		Gate.instance.sendNotification((uint)Notify.NOTIFY_TIMEMILIS,(int)TimeSpan.FromMilliseconds(model.data.time).TotalSeconds);
		Gate.instance.sendNotification((uint)Notify.NOTIFY_BETMONEY,model.data.betting);
	}

	void OnGamePlay(SFSObject obj){
		ActionGameXiToModel action = SFSDataModelFactory.CreateDataModel<ActionGameXiToModel>(obj);

		// All betting moves share one notification whose payload is [userName, money, action,
		// totalBetting]. The mediator unboxes these by position.
		switch ((ActionGameXiTo)action.action) {
		case ActionGameXiTo.BET:
		case ActionGameXiTo.ALL_IN:
		case ActionGameXiTo.CALL:
		case ActionGameXiTo.CHECK:
		case ActionGameXiTo.FOLD:
		case ActionGameXiTo.BET_1_2:
		case ActionGameXiTo.BET_1_4:
		case ActionGameXiTo.BET_X2:
			Gate.instance.sendNotification((uint)Notify.HANDLER_ACTION_PLAYER,new object[] { action.data.userName, action.data.money, action.action ,action.allData.totalBetting});
			break;
		case ActionGameXiTo.CHANGE_STATE:
			Gate.instance.sendNotification((uint)Notify.HANDLER_CHANGE_STATE,action);
			// A state change can also deal cards, so the same payload is passed to OnUpdateHand as
			// a hand update.
			OnUpdateHand(obj);
			break;
		case ActionGameXiTo.CHANGE_TURN:
			Gate.instance.sendNotification((uint)Notify.HANDLER_CHANGE_TURN,new object[]{action.data.userName,action.data.time,action.data.allowedActions.Bytes,action.data.minBetting,action.data.maxBetting});
			break;
		case ActionGameXiTo.BUY_PRIVATE_MONEY:
			Gate.instance.sendNotification((uint)Notify.UPDATE_MONEY_XITO,new object[]{action.data.userName,action.data.money});
			if(Singleton<GameManager>.Instance.userInfo.username.Equals(action.data.userName)){
				UIManager.Instance.closeWindow("ui_BuyMoneyJoinTable", true);
			}
			break;
		case ActionGameXiTo.BUY_PRIVATE_MONEY_REQUIRED:
			if(Singleton<GameManager>.Instance.userInfo.username.Equals(action.data.userName)){
				// The buy-money window is closed and reopened so it shows again even if it was
				// already open. The min and max limits are then sent to it.
				UIManager.Instance.closeWindow("ui_BuyMoneyJoinTable", true);
				UIManager.Instance.openWindow("ui_BuyMoneyJoinTable");
				Gate.instance.sendNotification((uint)Notify.NOTIFY_OPEN_BUY_MONEY,new object[]{action.data.minMoney,action.data.maxMoney});
			}
			break;
		case ActionGameXiTo.CHOOSE_PUBLIC_CARD:
			Gate.instance.sendNotification((uint)Notify.SHOW_CARD_OPEN,new object[]{action.userName,action.card});
			this.currentCommand = null;
			// Returning here skips the UPDATE_TOTAL_ALL broadcast below, which every other action
			// reaches.
			return;
		default:
			break;
		}

		Gate.instance.sendNotification((uint)Notify.UPDATE_TOTAL_ALL,new object[]{ action.allData.totalBetting,action.allData.callBetting});
		this.currentCommand = null;
	}

	/// <summary>
	/// Sends the ids of every local card in the Pickup state. An empty selection sends an empty
	/// array, which is the same request OnSkip builds.
	/// </summary>
	public void OnDiscard()
	{
		List<byte> cardSelect = new List<byte>();

		foreach (var card in currentPlayer.playerCards)
		{
			if (card.state == CardState.Pickup)
				cardSelect.Add(card.cardId);
		}
		Utility.ShowDebugLog("Send card:" + cardSelect.Count+",player card:"+ currentPlayer.playerCards.Count);
		NetworkEngine.SendGamePlayExtensionRequest(new DiscardAction(cardSelect.ToArray()));
	}
	public void OnDrawCard()
	{	
	}

	public void OnReady()
	{
	}
	public void OnStart()
	{
		NetworkEngine.SendGamePlayExtensionRequest(new CommandRequest((byte)ECommand.START_GAME, new object[]{}));
	}


	public void OnKichUser(SFSObject sfsObj)
	{
		UIManager.Instance.ShowMessage(sfsObj.GetUtfString("msg"));
		// Only a kick aimed at the local user leaves the room. For anyone else, the player-info
		// window is just closed.
		if (sfsObj.GetUtfString("userName") == Singleton<GameManager>.Instance.userInfo.username)
			OnQuitRoom();
		else
		{
			UIManager.Instance.closeWindow("ui_player_info", true);
		}
		this.currentCommand = null;
	}

	public void OnUpdateMaster(SFSObject sfsobj)
	{
		if (sfsobj.ContainsKey("player"))
		{
			ISFSObject player = sfsobj.GetSFSObject("player");

			if (player.ContainsKey("userName"))
			{
				// Every entry whose username matches is marked as master, and each one gets its
				// own UPDATE_MASTER notification.
				foreach (var element in playersInGame)
				{
					if (element.playerInfo.username == player.GetUtfString("userName"))
					{
						element.SetMaster();
						Gate.instance.sendNotification((uint)Notify.UPDATE_MASTER, element);
					}
				}
			}
		}
		this.currentCommand = null;
	}

	public void OnPlayerExitRoom(SFSObject sfsObj)
	{
		if (sfsObj.ContainsKey("player"))
		{
			ISFSObject player = sfsObj.GetSFSObject("player");
			if (player.ContainsKey("userName"))
			{
				string playerName = player.GetUtfString("userName");
				// An exit for a name not in playersInGame is ignored, but the command is still
				// closed.
				IPlayer playerEx = playersInGame.Find(x => x.playerInfo.username == playerName);

				if (playerEx != null)
				{
					playersInGame.Remove(playerEx);
					Gate.instance.sendNotification((uint)Notify.REMOVE_PLAYER, playerEx);
				}
			}
		}
		this.currentCommand = null;

	}
	public void OnSkip()
	{
		NetworkEngine.SendGamePlayExtensionRequest(new DiscardAction(new byte[0]));
	}
    void OnUserLobby(SFSObject sfsobject)
    {
        InviteModel invite=SFSDataModelFactory.CreateDataModel<InviteModel>(sfsobject);
		ManagerSingleton<InviteManager>.Instance.SetData(invite.users);
		UIManager.Instance.openWindow("ui_invite");
		this.currentCommand = null;
    }

	void OnMessageWarning(SFSObject sfsObject)
	{
		MessageInGameModel request = SFSDataModelFactory.CreateDataModel<MessageInGameModel>(sfsObject);
		Utility.ShowDebugLog("content "+ sfsObject.GetUtfString("content"));
		UIManager.Instance.ShowWarning(sfsObject.GetUtfString("content"));
		currentCommand = null;
	}
	void OnPlayerAdd(SFSObject sfsObject)
	{
		PlayerAddModel request = SFSDataModelFactory.CreateDataModel<PlayerAddModel>(sfsObject);
		AddNewPlayer(request.player,null);
		currentCommand = null;
	}
    /// <summary>
    /// Runs only when a local player exists. For that player it records the card count before
    /// merging, adds new card ids and keeps the raw hand and public-card bytes. Opponents with
    /// public cards go through AddCardToEnemy. DRAW_CARDS then carries [new count, old count,
    /// myCards, publicCard].
    /// </summary>
    public virtual void OnUpdateHand(SFSObject sfsObject)
    {
            ActionGameXiToModel model = SFSDataModelFactory.CreateDataModel<ActionGameXiToModel>(sfsObject);
			if(currentPlayer!= null){
				int oldCardInPlayer = 0;
				int newCardInPlayer = 0;
				byte[] myCards = new byte[0];
				byte[] publicCard = new byte[0];
				foreach (var playerModel in model.allData.players) {
					if (playerModel.userName == currentPlayer.playerInfo.username){
					  // Measured before AddCardToCurrentPlayer so the view can tell how many cards
					  // are newly dealt.
					  oldCardInPlayer = (currentPlayer.playerCards == null ? 0 :currentPlayer.playerCards.Count);		
					  if(playerModel.cards!= null){			
							AddCardToCurrentPlayer(playerModel.cards.Bytes);
							myCards = playerModel.cards.Bytes;
					  }
					  if(playerModel.publicCards != null){
						  publicCard = playerModel.publicCards.Bytes;
					  }
						
					}else{
						if (playerModel.publicCards!= null){
							// A player state of 3 is passed as isUpBo, which makes the opponent
							// show face-down cards only.
							AddCardToEnemy(playerModel.userName,playerModel.handSize,playerModel.publicCards.Bytes,(int)playerModel.state==3);
						}
					}
				}
				Gate.instance.sendNotification((uint)Notify.DRAW_CARDS,new object[]{currentPlayer.playerCards.Count,oldCardInPlayer,myCards,publicCard});
				this.currentCommand = null;
			}
    }

    /// <summary>
    /// Adds only ids the local player does not already hold, so repeated hand updates never
    /// duplicate a card.
    /// </summary>
    void AddCardToCurrentPlayer(byte[] cards)
    {
        foreach (var card in cards)
        {
            byte cardId = card;
            if (currentPlayer.playerCards.Find(x => x.cardId == cardId)== null){
				XiToCard tlmnCard = new XiToCard();
				tlmnCard.InitCard(cardId, ESide.Side_0);
				currentPlayer.playerCards.Add(tlmnCard);
			}
        }

    }

	/// <summary>
	/// Grows an opponent's hand up to numberCard using face-down placeholders (id 100) plus the
	/// public cards. Nothing changes once the hand already has numberCard or more cards.
	/// </summary>
	void AddCardToEnemy(string username, int numberCard,byte[] publicCards,bool isUpBo){
		IPlayer enemy = playersInGame.Find(x=>x.playerInfo.username == username);
		if(enemy!=null) {
			if(!(enemy.playerCards.Count >= numberCard)){
				if(enemy.playerCards.Count ==0){					
					// On the first fill, hidden cards make up the gap. With game_type 7,
					// numberCard 7 and 4 public cards, this gives 7-4-1=2 placeholders, and one
					// more is added after the public cards.
					int theoduCard = numberCard - publicCards.Length;
					if(numberCard == game_type){
						theoduCard =game_type - publicCards.Length - 1;
					}
					if(isUpBo){
						// With isUpBo, the whole hand is placeholders and no public cards are
						// shown.
						theoduCard = numberCard;
					}
					for(int i=0;i< theoduCard;i++){
						XiToCard card = new XiToCard();
						card.SetID(100);
						enemy.playerCards.Add(card);
					}
					if(isUpBo){
						return;
					}
				}
				// Only the newest public cards are considered. With 3 cards held, 3 public and
				// numberCard 4, start is 2, so only publicCards[2] is checked. A negative start is
				// skipped by the i >= 0 test.
				int start = enemy.playerCards.Count + publicCards.Length - numberCard;
				bool addedPublicCard = false;
				for(int i= start;i< publicCards.Length;i++){
					if(i >=0){
						bool isFind = false;
						for (int j = 0; j < enemy.playerCards.Count; j++) {
							if(enemy.playerCards[j].cardId == publicCards[i]){
								isFind = true;
							}						
						}
						// Ids already in the hand are not added again.
						if(isFind){
							continue;
						}
						XiToCard card = new XiToCard();
						card.InitCard(publicCards[i], ESide.Side_0);
						enemy.playerCards.Add(card);
						addedPublicCard = true;
					}
				}
				if (numberCard == game_type) {
					XiToCard card = new XiToCard();
					card.SetID(100);
					enemy.playerCards.Add(card);
				}
				
			}
		}else{
			Utility.ShowDebugLog("Player "+username +" null ");
		}
	}
    void OnFinishGame(SFSObject sfsObj)
    {
        ActionGameXiToModel model=SFSDataModelFactory.CreateDataModel<ActionGameXiToModel>(sfsObj);
        Gate.instance.sendNotification((uint)Notify.FINISH_GAME,model);
        // The restart delay runs on GameManager's MonoBehaviour because this manager cannot start
        // coroutines itself.
        Singleton<GameManager>.Instance.StartCoroutine(RestartGame(model.data.time));
		this.currentCommand = null;
	}
	void OnDelayStartGame(SFSObject sfsObj)
	{
		ActionGameXiToModel model=SFSDataModelFactory.CreateDataModel<ActionGameXiToModel>(sfsObj);
		Gate.instance.sendNotification((uint)Notify.NOTIFY_TIMEMILIS,(int)TimeSpan.FromMilliseconds(model.data.time).TotalSeconds);
		this.currentCommand = null;
	}
	IEnumerator RestartGame(float time)
	{
		// The payload time is in milliseconds. For 10000, the wait is 10000/2000+2 = 7 seconds and
		// the view is then sent 3.
		yield return new WaitForSeconds(time/2000+ 2);
		Gate.instance.sendNotification((uint)Notify.NOTIFY_TIME_WAIT_FINISH, (time/2000) - 2);
		// A quit that was registered during the game is carried out here, after the result has
		// been shown, and the flag is cleared first.
		if (Singleton<GameManager>.Instance.isRegisOut)
		{
			Singleton<GameManager>.Instance.isRegisOut = false;
			Gate.instance.sendNotification((uint)Notify.RESET_GAMEPLAY_QUIT_ROOM);
		}
		this.currentCommand = null;
	}
	/// <summary>
	/// After the delay, the player named in the payload is marked as in turn, given the payload
	/// state, and announced to the view. Unknown names are ignored.
	/// </summary>
	IEnumerator ChangeTurn(ISFSObject player, float timewait, bool newturn, float timeTurn)
	{
			yield return new WaitForSeconds(timewait);
			PlayerHandModel model = SFSDataModelFactory.CreateDataModel<PlayerHandModel>(player);
			IPlayer p = playersInGame.Find(x => x.playerInfo.username == model.userName);
			if (p != null)
			{
				p.inTurn = true;
				p.playerState = model.state;
				Gate.instance.sendNotification((uint)Notify.SET_TURN_PLAYER, new object[] { p.playerInfo.username, newturn, timeTurn });
			}
		this.currentCommand = null;
	}
	IEnumerator ChangeTurn(string userName, float timewait, bool newturn, float timeTurn,byte state)
	{
		
		yield return new WaitForSeconds(timewait);
		IPlayer p = playersInGame.Find(x => x.playerInfo.username == userName);
		if (p != null)
		{
			p.inTurn = true;
			p.playerState = state;
			Gate.instance.sendNotification((uint)Notify.SET_TURN_PLAYER, new object[] { p.playerInfo.username, newturn, timeTurn });
		}
		this.currentCommand = null;
	}

	/// <summary>
	/// The game type must be set before OnRefreshWaitting because AddNewPlayer and AddCardToEnemy
	/// compare hand sizes with game_type. A gameType of 0 gives 5 cards and card spacing 45; any
	/// other value gives 7 and 30.
	/// </summary>
	void OnUpdateGame(SFSObject sfsObject){
		UpdateDataXiToModel update = SFSDataModelFactory.CreateDataModel<UpdateDataXiToModel>(sfsObject);
		game_type = update.data.gameType  == 0 ? 5:7;
		XiToCard.KHOANG_CACH = update.data.gameType  == 0 ? 45:30;
		if(update.data.currency != null){
			// The currency is copied to both the TLMN manager singleton and this manager.
			GamePlayTLMNManager.Instance.currency = update.data.currency;
			currency = update.data.currency;
		}
		OnRefreshWaitting(update);
		// A betting value of zero or less leaves GameManager.betRoom unchanged.
		if(update.data.betting>0){
			Singleton<GameManager>.Instance.betRoom = update.data.betting;
		}
		this.currentCommand = null;
		if(currentPlayer!=null){
			UIManager.Instance.closeWaitting();
		}
		Gate.instance.sendNotification((uint)Notify.UPDATE_GAME, update);
		// The same payload is parsed again as an ActionGameXiToModel to restore cards after the
		// seats exist.
		OnUpdateHand(sfsObject);
	}

	/// <summary>
	/// Builds the player and seats it relative to the local player. The local user and any player
	/// added before currentPlayer exists get Side_0. A duplicate username is logged and not added,
	/// but ADD_NEW_SLOT is still sent.
	/// </summary>
	void AddNewPlayer(PlayerModel model,UpdateDataXiToModel updateModel)
	{
		UserInfo userInfo = new UserInfo();
		userInfo.username = model.userName;
		userInfo.displayName = model.displayName;
		userInfo.money = model.money;
		userInfo.avatar = model.avatar;
		
		int slot = 0;
		if(model.userName != Singleton<GameManager>.Instance.userInfo.username &&  currentPlayer!=null&& model.userName != Singleton<GameManager>.Instance.userInfo.username){
			// Server seats are rotated so the local player sits at side 0. If the local player is
			// on seat 3 and this player is on seat 1, (5+1-3)%5 gives Side_3.
			slot = (5 + model.slot - currentPlayer.slotServer)%5;
		}
		IPlayer player = new PlayerTLMN((ESide)Enum.Parse(typeof(ESide), "Side_" + slot), userInfo);
		player.playerState = model.state;
		player.slotServer = model.slot;
		if (model.isMaster)
			player.SetMaster();
		if (playersInGame.Find(x => x.playerInfo.username == player.playerInfo.username) == null){
			playersInGame.Add(player);
		}else{
			Utility.ShowErrorLog("User : "+ player.playerInfo.username +" exist in game");
		}
		// Only opponents with a positive handSize and public cards get cards drawn when they join.
		if(model.userName != Singleton<GameManager>.Instance.userInfo.username && model.handSize >0 && model.publicCards!=null){
			AddCardToEnemy(model.userName,model.handSize,model.publicCards.Bytes,(int)model.state==3);
		}
		Gate.instance.sendNotification((uint)Notify.ADD_NEW_SLOT, new object[]{player,model,updateModel});
	}

	public void OnJoinZoom(Room room){
		// Any room outside groups 7, 8, 9 and 11 sends the client back to the lobby and drops the
		// singleton.
		if(room.GroupId != "7" && room.GroupId != "8" && room.GroupId != "9" && room.GroupId != "11"){
			Singleton<GameManager>.Instance.LoadLevel(ESceneName.Lobby);
			_instance = null;
		}
	}

	public void OnQuitRoomConfirm() {
		UIManager.Instance.ShowConfirm(eDialogSureType.eQuitRoom, "Bạn thoát phòng khi đang chơi sẽ bị xử thua.\nBạn có chắc chắn muốn thoát");
		
	}

	public void OnQuitRoom()
	{
		Utility.ShowDebugLog(Singleton<GameManager>.Instance.hallScenceSelect+" Send Quit room request"+ Singleton<GameManager>.Instance.room);
		NetworkEngine.SendMessage(new LeaveRoomRequest(Singleton<GameManager>.Instance.room));
		// With no lobby room to return to, the client goes to the hall scene and the singleton is
		// cleared so a fresh manager is created next time.
		if (Singleton<GameManager>.Instance.currentLobbyRoom == null)
		{
			Singleton<GameManager>.Instance.LoadLevel(ESceneName.Hall);
			_instance = null;
		}
	}

	public void Dispose()
	{
	}
    public override void RequestRefreshGame()
    {
        this.currentCommand = null;
    }
	#endregion
	/// <summary>
	/// IRoom's list is the base class's playersInRoom, not playersInGame.
	/// </summary>
	List<IPlayer> IRoom.playersInRoom
	{
		get
		{
			return this.playersInRoom;
		}
	}
}
