/*
 * Handles server commands for a card table. RegisterCommandHandler maps each command byte to a
 * handler. Each handler turns the SFSObject into a data model through SFSDataModelFactory, updates
 * the shared playersInGame list or reads currentPlayer, and raises Gate notifications that the
 * mediator passes to the view. Most handlers end by setting currentCommand to null. A full game
 * update runs in this order: OnUpdateGame, then OnRefreshWaitting and AddNewPlayer to rebuild the
 * seat list, then OnUpdateHand to sync cards. Outgoing actions (start, discard, skip, leave) go
 * out through NetworkEngine.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Sfs2X.Util;
using Sfs2X.Requests;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using Sfs2X.Entities.Variables;
using System.Linq;
using MVC.entrance.gate;
using MVC.interfaces;
using Sfs2X.Entities.Invitation;


public class GamePlayLiengManager : GamePlayBase<GamePlayLiengManager>, IDisposable, IRoom
{
    public int game_type = 7;
    /// <summary>
    /// Seat count used as the modulus when AddNewPlayer turns server slots into screen sides. Every
    /// result from 0 to number_player_max - 1 must exist as an ESide value named Side_N, because
    /// Enum.Parse throws on a name it cannot find.
    /// </summary>
    public int number_player_max = 7;

    /// <summary>
    /// Fills registerCommandProcess so that each incoming command byte goes to one handler below.
    /// WUSER_LOBBY comes from CMDDefine; every other key comes from CMDDefineGame.
    /// </summary>
    public override void RegisterCommandHandler()
    {
        registerCommandProcess.Add((byte)CMDDefineGame.SEND_MESSSAGE_WARN, OnMessageWarning);
        registerCommandProcess.Add((byte)CMDDefineGame.NEW_HAND, OnUpdateHand);
        registerCommandProcess.Add((byte)CMDDefineGame.ADD_PLAYER, OnPlayerAdd);
        registerCommandProcess.Add((byte)CMDDefineGame.UPDATE_GAME_STATE, OnUpdateGame);
        registerCommandProcess.Add((byte)CMDDefineGame.FINISH_GAME, OnFinishGame);
        registerCommandProcess.Add((byte)CMDDefineGame.SEND_DELAY_START_GAME, OnDelayStartGame);
        registerCommandProcess.Add((byte)CMDDefineGame.EXIT, OnPlayerExitRoom);
        registerCommandProcess.Add((byte)CMDDefine.WUSER_LOBBY, OnUserLobby);
        registerCommandProcess.Add((byte)CMDDefineGame.KICK_USER, OnKichUser);
        registerCommandProcess.Add((byte)CMDDefineGame.UPDATE_MASTER, OnUpdateMaster);
        registerCommandProcess.Add((byte)CMDDefineGame.GAME_PLAY_ZOOM, OnGamePlay);
        registerCommandProcess.Add((byte)CMDDefineGame.UPDATE_IN_GAME, OnHandUpdateMoney);
    }

    /// <summary>
    /// Sends one player's new balance as an object array of {userName, money}, the shape the
    /// mediator's HandUpdateMoney case unpacks as a string and a long. A payload without a user
    /// name is dropped, but currentCommand is still cleared.
    /// </summary>
    private void OnHandUpdateMoney(SFSObject obj)
    {
        UpdateMoneyPokerModel model = SFSDataModelFactory.CreateDataModel<UpdateMoneyPokerModel>(obj);
        if (model.userName != null)
        {
            Gate.instance.sendNotification((uint)eNotifiId.HandUpdateMoney, new object[] { model.userName, model.money });
        }
        currentCommand = null;
    }

    public override void OnRefreshGame(SFSObject obj)
    {
        UpdateDataXiToModel model = SFSDataModelFactory.CreateDataModel<UpdateDataXiToModel>(obj);
    }

    /// <summary>
    /// Makes playersInGame match the server's player list in three passes: remove local entries the
    /// server no longer lists, add the local user, then add everyone else. The local user goes
    /// first because AddNewPlayer only turns other seats relative to currentPlayer when
    /// currentPlayer is not null; without that, they all land on side 0.
    /// </summary>
    void OnRefreshWaitting(UpdateDataModel model, SFSObject obj)
    {
        // Players to drop are collected first and removed in a second loop, because a List cannot
        // be changed while foreach is walking it.
        List<IPlayer> removePlayer = new List<IPlayer>();
        foreach (IPlayer p in playersInGame)
        {
            bool exist = false;
            foreach (PlayerModel pm in model.alldata.players)
            {
                if (pm.userName == p.playerInfo.username)
                {
                    exist = true;
                    break;
                }
            }
            if (!exist)
            {
                removePlayer.Add(p);
            }
        }
        foreach (IPlayer player in removePlayer)
        {
            // The card GameObjects are destroyed before the player leaves the list, so they do not
            // stay in the scene after the entry is gone.
            foreach (ICard obj_ in player.playerCards)
            {
                if (obj_.gameObj != null)
                {
                    GameObject.Destroy(obj_.gameObj);
                }
            }
            playersInGame.Remove(player);
            Gate.instance.sendNotification((uint)eNotifiId.ReFreshSlot_, player);

        }
        foreach (PlayerModel user in model.alldata.players)
        {
            if (user.userName.Equals(GameManager.Instance.userInfo.username))
            {
                IPlayer tmpPlayer = this.playersInGame.Find(x => x.playerInfo.username == user.userName);
                if (tmpPlayer == null)
                {
                    AddNewPlayer(user, model);
                    // When the local user is added here with state 1, the same SFSObject is also
                    // read as a ChangeTurnModel and sent as a turn change. State 3 and every other
                    // state send nothing.
                    switch (user.state)
                    {
                        case 1:
                            ChangeTurnModel chageTurn = SFSDataModelFactory.CreateDataModel<ChangeTurnModel>(obj);
                            Gate.instance.sendNotification((uint)eNotifiId.HandChangeTurn, chageTurn);
                            break;
                        case 3:
                            break;
                        default:
                            break;
                    }
                }
                // Stops after the local user's entry, whether or not it was added.
                break;
            }
        }
        // Adds every listed player still missing from playersInGame. The Find check skips the
        // local user added above and anyone already seated.
        foreach (PlayerModel user in model.alldata.players)
        {
            IPlayer tmpPlayer = this.playersInGame.Find(x => x.playerInfo.username == user.userName);
            if (tmpPlayer == null)
            {
                AddNewPlayer(user, model);
            }
        }

        if (currentPlayer != null)
        {
            UIManager.Instance.closeWaitting();
        }
    }

    // Nhận thông tin game trả về
    void OnGamePlay(SFSObject obj)
    {
        // The six betting actions share one HandChangeStatus notification carrying the whole
        // ActionGamePokerModel. State changes and turn changes read the same SFSObject again, each
        // into its own model.
        ActionGamePokerModel actionGame = SFSDataModelFactory.CreateDataModel<ActionGamePokerModel>(obj);
        switch ((ActionGamePoker)actionGame.action)
        {

            case ActionGamePoker.BET:
            case ActionGamePoker.RAISE:
            case ActionGamePoker.ALL_IN:
            case ActionGamePoker.CALL:
            case ActionGamePoker.CHECK:
            case ActionGamePoker.FOLD:
                Gate.instance.sendNotification((uint)eNotifiId.HandChangeStatus, actionGame);
                break;
            case ActionGamePoker.CHANGE_STATE:
                ChageStateModel chageState = SFSDataModelFactory.CreateDataModel<ChageStateModel>(obj);
                Gate.instance.sendNotification((uint)eNotifiId.HandChangeState, chageState);
                break;
            case ActionGamePoker.CHANGE_TURN:
                ChangeTurnModel chageTurn = SFSDataModelFactory.CreateDataModel<ChangeTurnModel>(obj);
                Gate.instance.sendNotification((uint)eNotifiId.HandChangeTurn, chageTurn);
                break;
            case ActionGamePoker.BUY_PRIVATE_MONEY:
                Gate.instance.sendNotification((uint)eNotifiId.HandUpdateMoney, new object[] { actionGame.data.userName, actionGame.data.money });
                // code bao trong dialog mua xu khi chờ ván
                if (GameManager.Instance.userInfo.username.Equals(actionGame.data.userName))
                {
                    UIManager.Instance.closeWindow("ui_BuyMoneyJoinTable", true);
                }
                break;
            case ActionGamePoker.BUY_PRIVATE_MONEY_REQUIRED:
                break;
            case ActionGamePoker.END_TURN:
                Gate.instance.sendNotification((uint)eNotifiId.HandEndTurn, actionGame);
                break;
            case ActionGamePoker.CUT_MONEY:
                Gate.instance.sendNotification((uint)eNotifiId.HandCutMoney, actionGame);
                break;
            default:
                break;
        }
        // Every action, matched or not, is followed by OnUpdateHand on the same object, so card
        // counts are synced after each game event.
        OnUpdateHand(obj);
        currentCommand = null;
    }


    public void OnDiscard()
    {
        // Collects the ids of the local player's cards that are in the Pickup state. With none
        // picked up, an empty array is sent, the same request OnSkip makes.
        List<byte> cards = new List<byte>();
        foreach (ICard card in currentPlayer.playerCards)
        {
            if (card.state == CardState.Pickup)
            {
                cards.Add(card.cardId);
            }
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
        // Sends the PLAY command with no arguments. The mediator calls this for the NewPlay
        // notification.
        NetworkEngine.SendGamePlayExtensionRequest(new CommandRequest((byte)CMDDefineGame.PLAY, new object[0]));
    }

    // Nhận thông tin kích người chơi

    public void OnKichUser(SFSObject sfsObj)
    {
        // Every client shows the server's message. Only the kicked user leaves the room through
        // OnQuitRoom; the others close the player-info window.
        UIManager.Instance.ShowMessage(sfsObj.GetUtfString("msg"));
        if (sfsObj.GetUtfString("userName") == GameManager.Instance.userInfo.username)
        {
            OnQuitRoom();
        }
        else
        {
            UIManager.Instance.closeWindow("ui_player_info", true);
        }
        currentCommand = null;
    }

    public void OnUpdateMaster(SFSObject sfsobj)
    {
        // Any player in playersInGame whose name matches the payload is marked master, and the
        // view is told through HandClearMaster. A missing "player" or "userName" key changes
        // nothing.
        if (sfsobj.ContainsKey("player"))
        {
            ISFSObject player = sfsobj.GetSFSObject("player");
            if (player.ContainsKey("userName"))
            {
                foreach (IPlayer p in this.playersInGame)
                {
                    if (p.playerInfo.username == player.GetUtfString("userName"))
                    {
                        p.SetMaster();
                        Gate.instance.sendNotification((uint)eNotifiId.HandClearMaster, p);
                    }
                }
            }
        }
        currentCommand = null;
    }

    public void OnPlayerExitRoom(SFSObject sfsObj)
    {
        // Removes the leaving player and frees their view slot. An unknown name, or a missing
        // "player" or "userName" key, changes nothing.
        if (sfsObj.ContainsKey("player"))
        {
            ISFSObject player = sfsObj.GetSFSObject("player");
            if (player.ContainsKey("userName"))
            {
                IPlayer tmplayer = this.playersInGame.Find(x => x.playerInfo.username == player.GetUtfString("userName"));
                if (tmplayer != null)
                {
                    playersInGame.Remove(tmplayer);
                    Gate.instance.sendNotification((uint)eNotifiId.ReFreshSlot_, tmplayer);
                }
            }
        }
        currentCommand = null;
    }

    public void OnSkip()
    {
        // Passing is sent as a discard with no cards.
        NetworkEngine.SendGamePlayExtensionRequest(new DiscardAction(new byte[0]));
    }

    void OnUserLobby(SFSObject sfsobject)
    {
        // The lobby user list is stored in InviteManager before the invite window opens.
        InviteModel model = SFSDataModelFactory.CreateDataModel<InviteModel>(sfsobject);
        ManagerSingleton<InviteManager>.Instance.SetData(model.users);
        UIManager.Instance.openWindow("ui_invite");
        currentCommand = null;
    }

    void OnMessageWarning(SFSObject sfsObject)
    {
        MessageInGameModel model = SFSDataModelFactory.CreateDataModel<MessageInGameModel>(sfsObject);
        // The warning text is read from the "content" key of the raw object.
        UIManager.Instance.ShowWarning(sfsObject.GetUtfString("content"));
        currentCommand = null;
    }

    void OnPlayerAdd(SFSObject sfsObject)
    {
        PlayerAddModel model = SFSDataModelFactory.CreateDataModel<PlayerAddModel>(sfsObject);
        // Null is passed because AddNewPlayer never reads its second argument.
        AddNewPlayer(model.player, null);
        currentCommand = null;

    }

    public virtual void OnUpdateHand(SFSObject sfsObject)
    {
        ActionGameXiToModel actionGame = SFSDataModelFactory.CreateDataModel<ActionGameXiToModel>(sfsObject);
        // While currentPlayer is null, nothing is synced and currentCommand is not cleared.
        // Otherwise the local player receives new card ids, every other listed player receives
        // face-down placeholders, and then HandDrawCard redraws the view.
        if (currentPlayer != null)
        {
            byte[] cards = new byte[0];
            foreach (PlayerModel p in actionGame.allData.players)
            {
                if (p.userName == currentPlayer.playerInfo.username)
                {
                    if (p.cards != null)
                    {
                        AddCardToCurrentPlayer(p.cards.Bytes);
                        cards = p.cards.Bytes;
                    }

                }
                else
                {
                    AddCardToEnemy(p.userName, p.handSize);
                }
            }
            Gate.instance.sendNotification((uint)eNotifiId.HandDrawCard);
            currentCommand = null;
        }
    }

    /// <summary>
    /// Adds only ids the local hand does not already hold, and never removes any. For example, hand
    /// {3,5} with an update {3,5,9} gains only card 9, so repeated updates do not create
    /// duplicates.
    /// </summary>
    void AddCardToCurrentPlayer(byte[] cards)
    {
        foreach (byte cardId in cards)
        {
            if (currentPlayer.playerCards.Find(x => x.cardId == cardId) == null)
            {
                XiToCard newCard = new XiToCard();
                newCard.InitCard(cardId, ESide.Side_0);
                currentPlayer.playerCards.Add(newCard);
            }
        }
    }

    /// <summary>
    /// Placeholders are created only when the hand is empty, so a later handSize does not change an
    /// existing count. For example, handSize 3 on an empty hand adds three TLMNCard objects with no
    /// id set. An unknown username is only logged.
    /// </summary>
    void AddCardToEnemy(string username, int numberCard)
    {
        IPlayer player = this.playersInGame.Find(x => x.playerInfo.username == username);
        if (player != null)
        {
            if (player.playerCards.Count == 0)
            {
                for (int i = 0; i < numberCard; i++)
                {
                    TLMNCard newCard = new TLMNCard();
                    player.playerCards.Add(newCard);
                }
            }
        }
        else
        {
            Utility.ShowDebugLog("Player " + username + " null ");
        }

    }

    void OnFinishGame(SFSObject sfsObj)
    {
        FinishPokerModel finish = SFSDataModelFactory.CreateDataModel<FinishPokerModel>(sfsObj);
        Gate.instance.sendNotification((uint)eNotifiId.FinishGame, finish);
        // The restart delay runs as a coroutine started on GameManager, using the time value from
        // the finish data.
        Singleton<GameManager>.Instance.StartCoroutine(RestartGame(finish.data.time));
        currentCommand = null;
    }

    void OnDelayStartGame(SFSObject sfsObj)
    {
        ActionGameXiToModel actionGame = SFSDataModelFactory.CreateDataModel<ActionGameXiToModel>(sfsObj);
        // Turns the millisecond time into whole seconds for the start countdown. For example, 4500
        // ms gives 4.5 seconds, and the int cast makes that 4.
        Gate.instance.sendNotification((uint)eNotifiId.ShowStartGame, (int)TimeSpan.FromMilliseconds(actionGame.data.time).TotalSeconds);
        currentCommand = null;
    }

    /// <summary>
    /// time is a float, so time / 2000 keeps its fraction. With time 10000, the coroutine waits
    /// 10000 / 2000 + 2 = 7 seconds and then sends HandDelayFinish with 10000 / 2000 - 2 = 3.
    /// </summary>
    IEnumerator RestartGame(float time)
    {
        yield return new WaitForSeconds(time / 2000+2);
        Gate.instance.sendNotification((uint)eNotifiId.HandDelayFinish, time / 2000 - 2);
        // When GameManager.isRegisOut is set, it is cleared and QuitRoom is sent. The room is
        // therefore left only after the finish delay, and only once per setting of the flag.
        if (Singleton<GameManager>.Instance.isRegisOut)
        {
            Singleton<GameManager>.Instance.isRegisOut = false;
            Gate.instance.sendNotification((uint)eNotifiId.QuitRoom);

        }
        currentCommand = null;

    }
    /// <summary>
    /// Waits timewait seconds, then reads the player from a PlayerHandModel, marks them in turn
    /// with its state, and sends ShowTurn with a boxed float turn time. A player who has left in
    /// the meantime gets nothing.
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
            Gate.instance.sendNotification((uint)eNotifiId.ShowTurn, new object[] { p.playerInfo.username, newturn, timeTurn });
        }
        currentCommand = null;
    }

    /// <summary>
    /// Works like the overload above, but the name and state are passed in directly instead of
    /// being read from an ISFSObject.
    /// </summary>
    IEnumerator ChangeTurn(string userName, float timewait, bool newturn, float timeTurn, byte state)
    {
        yield return new WaitForSeconds(timewait);
        IPlayer p = playersInGame.Find(x => x.playerInfo.username == userName);
        if (p != null)
        {
            p.inTurn = true;
            p.playerState = state;
            Gate.instance.sendNotification((uint)eNotifiId.ShowTurn, new object[] { p.playerInfo.username, newturn, timeTurn });
        }
        currentCommand = null;
    }
    void OnUpdateGame(SFSObject sfsObject)
    {
        UpdateDataModel model = SFSDataModelFactory.CreateDataModel<UpdateDataModel>(sfsObject);
        // The currency is written both to GamePlayTLMNManager's instance and to this manager, and
        // only when the update carries one.
        if (model.data.currency != null)
        {
            GamePlayTLMNManager.Instance.currency = model.data.currency;
            this.currency = model.data.currency;
        }
        // Seats are rebuilt before HandRefreshGame and OnUpdateHand, so both find every listed
        // player in playersInGame.
        OnRefreshWaitting(model, sfsObject);

        // A betting value of zero or less keeps the previous room bet.
        if (model.data.betting > 0)
        {
            Singleton<GameManager>.Instance.betRoom = model.data.betting;
        }
        currentCommand = null;
        if (currentPlayer != null)
        {
            UIManager.Instance.closeWaitting();
        }
        Gate.instance.sendNotification((uint)eNotifiId.HandRefreshGame, model);
        OnUpdateHand(sfsObject);
    }

    void AddNewPlayer(PlayerModel model, UpdateDataModel updateModel)
    {

        UserInfo user = new UserInfo();
        user.username = model.userName;
        user.displayName = model.displayName;
        user.money = model.money;
        user.avatar = model.avatar;
        int slot = 0;
        // The local user always gets Side_0. Other seats are rotated by the local user's server
        // slot. For example, with 7 seats, local slot 5 and another player's slot 2 give (7 + 2 -
        // 5) % 7 = 4, which is Side_4. Adding number_player_max first keeps the sum from going
        // negative.
        if (!string.Equals(model.userName, GameManager.Instance.userInfo.username) && currentPlayer != null)
        {
            if (model.userName != GameManager.Instance.userInfo.username)
                slot = (number_player_max + model.slot - currentPlayer.slotServer) % number_player_max;
        }

        IPlayer player = new PlayerTLMN((ESide)Enum.Parse(typeof(ESide), "Side_" + slot.ToString()), user);
        player.playerState = model.state;
        player.slotServer = model.slot;
        if (model.isMaster)
        {
            player.SetMaster();
        }
        // A duplicate name is logged and not added. The BindPlayerView notification below is sent
        // in either case.
        if (playersInGame.Find(x => x.playerInfo.username == player.playerInfo.username) == null)
        {
            this.playersInGame.Add(player);
        }
        else
        {
            Utility.ShowErrorLog("User : " + player.playerInfo.username + " exist in game");
        }

        // Face-down cards for other players are added only when handSize is positive and
        // publicCards is present. AddCardToEnemy finds the player just added by username.
        if (!string.Equals(model.userName, GameManager.Instance.userInfo.username) && model.handSize > 0 && model.publicCards != null)
        {
            AddCardToEnemy(model.userName, model.handSize);

        }
        Gate.instance.sendNotification((uint)eNotifiId.BindPlayerView, player);
    }

    // event send khi mua nhanh thanh cong
    public void OnJoinZoom(Room room)
    {
        // In any room group other than "7", "8", "9" or "11", the client loads the Lobby scene and
        // clears the singleton instance.
        if(room.GroupId!="7"&&room.GroupId!="8" &&room.GroupId!= "9"&&room.GroupId != "11")
        {
            Singleton<GameManager>.Instance.LoadLevel(ESceneName.Lobby);
            _instance = null;
        }
    }

    public void OnQuitRoomConfirm()
    {
        // Opens the eQuitRoom confirm dialog. The mediator calls this for KTRConfirm.
        UIManager.Instance.ShowConfirm(eDialogSureType.eQuitRoom, "Bạn thoát phòng khi đang chơi sẽ bị xử thua.\nBạn có chắc chắn muốn thoát");
    }

    public void OnQuitRoom()
    {
        Utility.ShowDebugLog(Singleton<GameManager>.Instance.hallScenceSelect + " Send Quit room request" + Singleton<GameManager>.Instance.room);
        // Sends a LeaveRoomRequest for GameManager's current room. Only when currentLobbyRoom is
        // null does this method also load the Hall scene and clear the singleton.
        NetworkEngine.SendMessage(new LeaveRoomRequest(Singleton<GameManager>.Instance.room));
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
        // No request is sent; this only clears currentCommand.
        currentCommand = null;
    }
    /// <summary>
    /// IRoom.playersInRoom returns the inherited playersInRoom list, not playersInGame.
    /// </summary>
    List<IPlayer> IRoom.playersInRoom => this.playersInRoom;

}
