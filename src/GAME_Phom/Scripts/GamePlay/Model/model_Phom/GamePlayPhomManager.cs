/*
 * Handles Phom game-room traffic from the server and sends the player's moves back to it.
 * RegisterCommandHandler maps each incoming command byte to a handler. Most handlers parse the
 * SFSObject into a model, then update the shared playersInGame list and each player's playerCards,
 * and push an ENotify notification through Gate to the UI. Nearly every handler ends by clearing
 * currentCommand. The request methods build action objects and send them through
 * NetworkEngine.SendGamePlayExtensionRequest, and results come back only through the handlers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Sfs2X.Core;
using Sfs2X.Entities.Data;
using Sfs2X.Util;
using UnityEngine;

public class GamePlayPhomManager : GamePlayBase<GamePlayPhomManager>, IDisposable, IRoom
{
    /// <summary>
    /// Explicit IRoom implementation that hands IRoom callers the base class's playersInRoom list.
    /// </summary>
    List<IPlayer> IRoom.playersInRoom => playersInRoom;

    #region MonoBehaviour Methods
    /// <summary>
    /// Each key is registered once through Add, so calling this twice on the same dictionary would
    /// throw if registerCommandProcess is a standard Dictionary.
    /// </summary>
    public override void RegisterCommandHandler()
    {
        registerCommandProcess.Add((byte)ECommand.MESSAGE_IN_GAME, OnMessageWarning);
        registerCommandProcess.Add((byte)ECommand.UPDATE_HAND, OnUpdateHand);
        registerCommandProcess.Add((byte)ECommand.USER_ADD_GAME, OnPlayerAdd);
        registerCommandProcess.Add((byte)ECommand.UPDATE_GAME, OnUpdateGame);
        registerCommandProcess.Add((byte)ECommand.USER_EXPT_GAME, OnPlayerExitRoom);
        registerCommandProcess.Add((byte)ECommand.MASTER_CHANGE, OnUpdateMaster);
        registerCommandProcess.Add((byte)ECommand.DELAY_START_TIME, OnDelayStartGame);
        registerCommandProcess.Add((byte)ECommand.UPDATE_GAMEPLAY, OnUpdatGamePlay);
        registerCommandProcess.Add((byte)ECommand.UPDATE_GAME_FINISH, OnFinishGame);
    }

    public override void OnRefreshGame(SFSObject obj)
    {

    }
    public void OnEventHandler(BaseEvent evt)
    {
        base.OnEventHandler(evt);
    }

    /// <summary>
    /// Rooms in groups "7", "8", "9" and "11" keep the current scene. Any other group loads the
    /// Lobby and clears the singleton instance.
    /// </summary>
    public void OnJoinZoom(Sfs2X.Entities.Room room)
    {
        if (room.GroupId == "7" || room.GroupId == "8" || room.GroupId == "9" || room.GroupId == "11") return;
        Singleton<GameManager>.Instance.LoadLevel(ESceneName.Lobby);
        _instance = null;
    }
    public void Dispose()
    {

    }
    void Start()
    {
	}

    void Update()
    {
    }
    #region update game
    private void OnPlayerAdd(SFSObject sfsObject)
    {
        PlayerPhomAddModel model = SFSDataModelFactory.CreateDataModel<PlayerPhomAddModel>(sfsObject);
        AddNewPlayer(model.player);
        currentCommand = null;
    }

    /// <summary>
    /// Builds a PlayerPhom from server data and puts the server slot on a screen side, so the local
    /// player is always Side_0.
    /// </summary>
    private void AddNewPlayer(PlayerPhomModel model)
    {
        UserInfo phomInfo = new UserInfo();
        phomInfo.username = model.userName;
        phomInfo.displayName = model.displayName;
        phomInfo.money = model.money;
        phomInfo.avatar = model.avatar;


        // Side 0 is kept for the local user and for anyone added while currentPlayer is null.
        int side = 0;
        if (model.userName != Singleton<GameManager>.Instance.userInfo.username && currentPlayer != null)
        {
            // For slots 1 to 3 this rotation equals (slot - localSlot + 4) % 4. For example, with
            // the local player in slot 2 and another player in slot 0, the result is Side_2. With
            // local slot 0 the server slot is used directly.
            switch (currentPlayer.slotServer)
            {
                case 0:
                    side = model.slot;
                    break;
                case 1:
                    if (model.slot == 0) side = 3;
                    if (model.slot == 2) side = 1;
                    if (model.slot == 3) side = 2;
                    break;
                case 2:
                    {
                        if (model.slot == 0) side = 2;
                        if (model.slot == 1) side = 3;
                        if (model.slot == 3) side = 1;
                    }
                    break;
                case 3:
                    {
                        if (model.slot == 0) side = 1;
                        if (model.slot == 1) side = 2;
                        if (model.slot == 2) side = 3;
                    }
                    break;
                default:
                    break;
            }

        }

        // The side is parsed by name, so "Side_" plus the number must match an ESide member, or
        // Enum.Parse throws.
        IPlayer player = new PlayerPhom((ESide)Enum.Parse(typeof(ESide), "Side_" + side), phomInfo);
        player.playerState = model.state;
        player.slotServer = model.slot;
        if (model.isMaster)
        {
            player.SetMaster();
        }
        // Usernames are the identity key. A duplicate is only logged and left out, but the
        // UpdatePlayer notification below is still sent for the new object.
        if (playersInGame.Find(x => x.playerInfo.username == player.playerInfo.username) == null)
        {
            playersInGame.Add(player);
        }
        else
        {
            Utility.ShowErrorLog("User : " + player.playerInfo.username + " exist in game");
        }
        MVC.entrance.gate.Gate.instance.sendNotification((uint)ENotify.UpdatePlayer, player);
    }

    private void OnMessageWarning(SFSObject sfsObject)
    {
        MessageInGameModel messModel = (MessageInGameModel)SFSDataModelFactory.CreateDataModel<MessageInGameModel>(sfsObject);
        // The text shown to the user is read directly from the "content" key of the packet.
        string content = sfsObject.GetUtfString("content");
        MVC.entrance.gate.Gate.instance.sendNotification((uint)ENotify.OnSubmitFail, content);
        currentCommand = null;
    }

    /// <summary>
    /// Hand data is applied only once currentPlayer exists. Otherwise nothing happens, and
    /// currentCommand is left set.
    /// </summary>
    public void OnUpdateHand(SFSObject sfsObject)
    {
        UpdateGamePhomModel model = SFSDataModelFactory.CreateDataModel<UpdateGamePhomModel>(sfsObject);

        if (currentPlayer != null)
        {
            foreach (var item in model.allData.players)
            {
                if (item.userName == currentPlayer.playerInfo.username)
                {
                    // The local player receives real card ids.
                    AddCardToCurrentPlayer(item.cards.Bytes);
                }
                else
                {
                    // Opponents receive only a count, which is turned into blank cards.
                    AddCardToEnemy(item.userName, item.handSize);
                }
            }
            MVC.entrance.gate.Gate.instance.sendNotification((uint)ENotify.DealCard);
            currentCommand = null;
        }
    }

    /// <summary>
    /// Adds each card id not already in the local hand. Repeated updates with the same ids add
    /// nothing, and existing cards are never removed here.
    /// </summary>
    void AddCardToCurrentPlayer(byte[] cards)
    {
        foreach (byte item in cards)
        {
            byte cardId = item;
            if (currentPlayer.playerCards.Find(x => x.cardId == cardId) == null)
            {
                PhomCard _phomcard = new PhomCard();
                _phomcard.InitCard(cardId, ESide.Side_0);
                currentPlayer.playerCards.Add(_phomcard);
            }
        }
    }

    /// <summary>
    /// Rebuilds an opponent's hand from scratch as numberCard blank PhomCards. A count of zero or
    /// less leaves the hand empty, and an unknown username is only logged.
    /// </summary>
    void AddCardToEnemy(string username, int numberCard)
    {
        var userInRoom = playersInGame.Find(x => x.playerInfo.username == username);
        if (userInRoom != null)
        {
            userInRoom.playerCards.Clear();
            for (int i = 0; i < numberCard; i++)
            {
                PhomCard _phomcard = new PhomCard();
                userInRoom.playerCards.Add(_phomcard);
            }
        }
        else
        {
            Utility.ShowDebugLog("Player " + username + " null ");
        }

    }

    public void OnReady()
    {

    }
    public void OnStart()
    {
        // The start button sends the PAT_OrderHands action code.
        CommandRequest model = new CommandRequest((byte)PhomActionType.PAT_OrderHands);
        NetworkEngine.SendGamePlayExtensionRequest(model);
    }

    public void OnSkip()
    {
        // Skipping is sent as a discard with an empty card array.
        DiscardAction model = new DiscardAction(new byte[] { });
        NetworkEngine.SendGamePlayExtensionRequest(model);
    }

    public void ClearPlayersInGame()
    {
        if (playersInGame != null)
        {
            playersInGame.Clear();
        }
    }
    /// <summary>
    /// Handles a full room snapshot. It stores the currency, syncs the player list, updates the
    /// room bet, and then tells the UI a new round starts.
    /// </summary>
    private void OnUpdateGame(SFSObject sfsObject)
    {
        UpdateGamePhomModel model = SFSDataModelFactory.CreateDataModel<UpdateGamePhomModel>(sfsObject);
        GamePlayBase<GamePlayPhomManager>.Instance.currency = model.data.currency;
        OnRefreshWaitting(model);
        // A betting value of zero or less keeps the previous betRoom.
        if (model.data.betting > 0)
        {
            Singleton<GameManager>.Instance.betRoom = model.data.betting;
        }
        currentCommand = null;
        if (currentPlayer != null)
        {
            UIManager.Instance.closeWaitting();
        }

        MVC.entrance.gate.Gate.instance.sendNotification((uint)ENotify.GameStartNewRound, model);
    }

    /// <summary>
    /// Syncs playersInGame with the snapshot in three passes: remove players who are gone, add the
    /// local user, then add everyone else who is missing.
    /// </summary>
    private void OnRefreshWaitting(UpdateGamePhomModel model)
    {
        // Departed players are collected first so that playersInGame is not changed while it is
        // being enumerated.
        List<IPlayer> removePlayer = new List<IPlayer>();
        foreach (var item in playersInGame)
        {
            bool exist = false;
            foreach (var playerData in model.allData.players)
            {
                if (playerData.userName == item.playerInfo.username)
                {
                    exist = true;
                    break;
                }
            }
            if (!exist)
            {
                removePlayer.Add(item);
            }
        }

        foreach (var item in removePlayer)
        {
            // Card GameObjects of a removed player are destroyed so none stay in the scene. Cards
            // with no gameObj are skipped.
            foreach (var card in item.playerCards)
            {
                if (card.gameObj != null)
                {
                    GameObject.Destroy(card.gameObj);
                }
            }
            playersInGame.Remove(item);
            //move to UI
            MVC.entrance.gate.Gate.instance.sendNotification((uint)ENotify.RemovePlayer, item);
        }

        // The local user's entry is added ahead of the others.
        foreach (var playerModel in model.allData.players)
        {
            if (playerModel.userName.Equals(Singleton<GameManager>.Instance.userInfo.username))
            {
                PlayerPhomModel playerData = playerModel;
                IPlayer userInRoom = playersInGame.Find(x => x.playerInfo.username == playerData.userName);
                if (userInRoom == null)
                {
                    AddNewPlayer(playerData);
                }
                break;
            }
        }

        // Everyone still missing is added here. The local user was already added by the pass
        // above, so the Find check skips them.
        foreach (var item in model.allData.players)
        {
            PlayerPhomModel playerData = item;
            IPlayer userInRoom = playersInGame.Find(x => x.playerInfo.username == playerData.userName);
            if (userInRoom == null)
            {
                AddNewPlayer(playerData);
            }
        }
        if (currentPlayer != null)
        {
            UIManager.Instance.closeWaitting();
        }
    }

    /// <summary>
    /// Removes the player named in "player"."userName" and notifies the UI. Missing keys or an
    /// unknown name change nothing, but currentCommand is still cleared.
    /// </summary>
    public void OnPlayerExitRoom(SFSObject sfsObj)
    {
        if (sfsObj.ContainsKey("player"))
        {
            ISFSObject player = sfsObj.GetSFSObject("player");
            if (player.ContainsKey("userName"))
            {
                IPlayer otherPlayer = playersInGame.Find(x => x.playerInfo.username == player.GetUtfString("userName"));
                if (otherPlayer != null)
                {
                    playersInGame.Remove(otherPlayer);
                    MVC.entrance.gate.Gate.instance.sendNotification((uint)ENotify.RemovePlayer, otherPlayer);
                }
            }
        }
        currentCommand = null;
    }

    /// <summary>
    /// Calls SetMaster and notifies the UI for every entry matching "player"."userName". No other
    /// player is changed here.
    /// </summary>
    public void OnUpdateMaster(SFSObject sfsobj)
    {
        if (sfsobj.ContainsKey("player"))
        {
            ISFSObject player = sfsobj.GetSFSObject("player");
            if (player.ContainsKey("userName"))
            {
                foreach (var item in playersInGame)
                {
                    if (item.playerInfo.username == player.GetUtfString("userName"))
                    {
                        item.SetMaster();
                        MVC.entrance.gate.Gate.instance.sendNotification((uint)ENotify.UpdateMasterPlayer, item);
                    }
                }
            }

        }
        currentCommand = null;
    }
    private void OnDelayStartGame(SFSObject sfsObj)
    {
        // Server time is in milliseconds and is cut to whole seconds. For example, 4500 ms becomes
        // 4.5 and then 4. The UI receives an object array of that count and the "dealer" string.
        MVC.entrance.gate.Gate.instance.sendNotification((uint)ENotify.DelayStartGame, new object[]
        {
            (int)TimeSpan.FromMilliseconds(sfsObj.GetLong("time")).TotalSeconds,
            sfsObj.GetUtfString("dealer")
        });
        currentCommand = null;
    }
    #endregion
    #region update action game
    /// <summary>
    /// Turn updates are handled only when the active game is Phom and the packet has an "action"
    /// byte. currentCommand is cleared in every case.
    /// </summary>
    private void OnUpdatGamePlay(SFSObject obj)
    {
        if (Singleton<GameManager>.Instance.GAME == EGame.Phom)
        {
            if (obj.ContainsKey("action"))
            {
                PhomActionType action = (PhomActionType)obj.GetByte("action");
                UpdateGamePhomModel model = SFSDataModelFactory.CreateDataModel<UpdateGamePhomModel>(obj);
                // Every action first pushes the whole data snapshot as UpdateData, before any
                // notification for that action.
                MVC.entrance.gate.Gate.instance.sendNotification((uint)ENotify.UpdateData, model.allData);
                switch (action)
                {

                    case PhomActionType.PAT_Discard:
                        MVC.entrance.gate.Gate.instance.sendNotification((uint)ENotify.DiscardReponse, new object[] { model.data.userName, model.data.card });
                        break;
                    case PhomActionType.PAT_Take:
                        MVC.entrance.gate.Gate.instance.sendNotification((uint)ENotify.TakeCard, model.data);
                        break;
                    // PAT_OrderHands and PAT_U produce only the UpdateData notification above.
                    case PhomActionType.PAT_OrderHands:
                        break;
                    case PhomActionType.PAT_PickCard:
                        MVC.entrance.gate.Gate.instance.sendNotification((uint)ENotify.PickCardReponse, new object[] { model.data.userName, model.GetPickCardCur() });
                        break;
                    case PhomActionType.PAT_Sent:
                        MVC.entrance.gate.Gate.instance.sendNotification((uint)ENotify.SentCardReponse, model.data);
                        break;
                    case PhomActionType.PAT_ShowOff:
                        // Show-off responses carry the username, the shown phom list, and the
                        // cards that user has taken, as reported by the model.
                        MVC.entrance.gate.Gate.instance.sendNotification((uint)ENotify.ShowOffCardReponse, new object[] { model.data.userName, model.data.phomList, model.GetTakeCardsWithName(model.data.userName) });
                        break;
                    case PhomActionType.PAT_AutoShowOff:
                        MVC.entrance.gate.Gate.instance.sendNotification((uint)ENotify.AutoShowOffCardReponse, new object[] { model.data.userName, model.data.phomList, model.GetTakeCardsWithName(model.data.userName) });
                        break;
                    case PhomActionType.PAT_ChangeTurn:
                        MVC.entrance.gate.Gate.instance.sendNotification((uint)ENotify.ChangePlayerCam, model);
                        break;
                    case PhomActionType.PAT_U:
                        break;
                    default:
                        break;
                }
            }
        }

        else
        {

        }
        currentCommand = null;
    }
    #endregion
    #region request game
    public void OnDiscardRequest(byte cardId)
    {
        DiscardPhomAction model = new DiscardPhomAction(cardId);
        NetworkEngine.SendGamePlayExtensionRequest(model);
    }

    public void OnPickcardRequest()
    {
        PickCardPhomAction model = new PickCardPhomAction();
        NetworkEngine.SendGamePlayExtensionRequest(model);
    }

    public void OnTakeCardRequest()
    {
        TakeCardPhomAction model = new TakeCardPhomAction();
        NetworkEngine.SendGamePlayExtensionRequest(model);
    }

    public void OnSentCardRequest(byte card, byte[] cards)
    {
        SentCardPhomAction model = new SentCardPhomAction(card, cards);
        NetworkEngine.SendGamePlayExtensionRequest(model);
    }

    public void OnUCardRequest()
    {
        UPhomAction model = new UPhomAction();
        NetworkEngine.SendGamePlayExtensionRequest(model);
    }

    /// <summary>
    /// Leaving is requested from the server. The Hall scene loads here only when there is no lobby
    /// room, and the singleton is cleared then.
    /// </summary>
    public void OnQuitRoom()
    {
        Utility.ShowDebugLog(Singleton<GameManager>.Instance.hallScenceSelect + " Send Quit room request" + Singleton<GameManager>.Instance.room);
        NetworkEngine.SendMessage(new Sfs2X.Requests.LeaveRoomRequest(Singleton<GameManager>.Instance.room));
        if (Singleton<GameManager>.Instance.currentLobbyRoom == null)
        {
            Singleton<GameManager>.Instance.LoadLevel(ESceneName.Hall);
                _instance = null;
        }
    }
    public void OnQuitRoomConfirm()
    {
        // Asks for confirmation through an eQuitRoom dialog. The message warns that leaving during
        // a game counts as a loss.
        UIManager.Instance.ShowConfirm(eDialogSureType.eQuitRoom, "Bạn thoát phòng khi đang chơi sẽ bị xử thua.\nBạn có chắc chắn muốn thoát");
    }

    public void OnRequsetShowOff(byte[] cards)
    {
        var model = new ShowOffCardPhomAction(cards);
        NetworkEngine.SendGamePlayExtensionRequest(model);
    }
    #endregion
    #region response game
    /// <summary>
    /// The finish time arrives in milliseconds and is turned into seconds for the restart delay.
    /// The coroutine runs on GameManager, so it keeps running even if this manager's instance is
    /// cleared.
    /// </summary>
    private void OnFinishGame(SFSObject obj)
    {
        UpdateFinishGamePhomModel model = SFSDataModelFactory.CreateDataModel<UpdateFinishGamePhomModel>(obj);
        MVC.entrance.gate.Gate.instance.sendNotification((uint)ENotify.FinishGame, model);
        Singleton<GameManager>.Instance.StartCoroutine(RestartGame(model.allData.time / 1000f));

    }
    /// <summary>
    /// Waits the finish time plus 3 seconds. For example, 5000 ms gives 5 + 3 = 8 seconds. If a
    /// leave was registered during the game, it resets the flag and starts the exit.
    /// </summary>
    private IEnumerator RestartGame(float time)
    {
        yield return new WaitForSeconds(time + 3.0f);
        if (Singleton<GameManager>.Instance.isRegisOut)
        {
            Singleton<GameManager>.Instance.isRegisOut = false;
            MVC.entrance.gate.Gate.instance.sendNotification((uint)ENotify.OnExitRoomAction);
        }
        // currentCommand is cleared only after the wait, so it stays set for the whole end-of-game
        // delay.
        currentCommand = null;
    }
    #endregion
    #endregion
}
