/*
 * Client-side handler for one card-game room. It maps server command bytes to handler methods,
 * turns each incoming SFSObject into a data model, updates the shared playersInGame list and the
 * GameManager singleton, and broadcasts each change through Gate notifications for the views.
 * GAME_ELEMEMT messages are routed a second time by their action byte in OnTurn. Every registered
 * handler ends by setting currentCommand to null. Outgoing moves such as betting, drawing a card
 * and leaving the room go through NetworkEngine as request objects, and finishing a round
 * schedules a delayed reset coroutine on the GameManager.
 */
using System.Collections;
using System.Collections.Generic;
using MVC.entrance.gate;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class GamePlayBaCayManager : GamePlayBase<GamePlayBaCayManager>, System.IDisposable, IRoom
{
    public GamePlayBaCayManager()
    {
    }

    /// <summary>
    /// Reconciles the local player list with a full server snapshot, matching players by username.
    /// It first drops anyone the snapshot no longer lists, sending OnPlayerExitRoom for each, and
    /// then adds snapshot players that are not yet present.
    /// </summary>
    public override void OnRefreshGame(SFSObject obj)
    {
        var model = SFSDataModelFactory.CreateDataModel<UpdateGameModel>(obj);
        for (var i = 0; i < playersInGame.Count; i++)
        {
            var p = System.Array.Find<PlayerModel>(model.players, x => x.userName == playersInGame[i].playerInfo.username);
            if (p == null)
            {
                var removed = playersInGame[i];
                playersInGame.Remove(removed);
                Gate.instance.sendNotification((int) AppNotify.OnPlayerExitRoom, removed);
                // Removing an entry shifts the later entries down one place, so the index steps
                // back to examine the entry now at i; without this the next player would be
                // skipped.
                i--;
            }
        }

        foreach (var m in model.players)
        {
            var p = playersInGame.Find(x => x.playerInfo.username == m.userName);
            if (p == null)
            {
                AddNewPlayer(m);
            }
        }
    }

    /// <summary>
    /// All in-game actions share the GAME_ELEMEMT byte and are split further by their action byte
    /// in OnTurn.
    /// </summary>
    public override void RegisterCommandHandler()
    {
        registerCommandProcess.Add((byte) eProtocals.Um_EVT_USER_ADD, OnPlayerAdd);
        registerCommandProcess.Add((byte) eProtocals.Um_EVT_USER_EXIT_ROOM, OnPlayerExitRoom);
        registerCommandProcess.Add((byte) eProtocals.USER_LOBBY, OnUserLobby);
        registerCommandProcess.Add((byte) eProtocals.Um_MSG_WARNING, OnMessageWarning);
        registerCommandProcess.Add((byte) eProtocals.Um_EVT_ROOM_UPDATE_INFO_MONEY, OnUpdateGame);
        registerCommandProcess.Add((byte) eProtocals.GAME_ELEMEMT, OnTurn);
        registerCommandProcess.Add((byte) eProtocals.KIK_USER, OnKichUser);
        registerCommandProcess.Add((byte) eProtocals.FINISH_GAME, OnFinishGame);
    }

    public void OnKichUser(SFSObject sfsObj)
    {
        UIManager.Instance.ShowMessage(sfsObj.GetUtfString("msg"));
        // Only a kicked local user leaves the room; when someone else is kicked, the open
        // player-info window is closed instead.
        if (sfsObj.GetUtfString("userName") == Singleton<GameManager>.Instance.userInfo.username)
        {
            OnQuitRoom();
        }
        else
        {
            UIManager.Instance.closeWindow("ui_player_info", true);
        }

        currentCommand = null;
    }

    public void OnFinishGame(SFSObject obj)
    {
        var model = SFSDataModelFactory.CreateDataModel<FinishGamePlayBaCayModel>(obj);
        ManagerSingleton<ResultBaCayManager>.Instance.SetData(model);
        UIManager.Instance.openWindow("ui_result_bacay");
        Gate.instance.sendNotification((int) BaCayNotification.ShowResultPopup, model);

        // The coroutine is started through the GameManager singleton's StartCoroutine, and the
        // room reset fires about nine seconds later.
        Singleton<GameManager>.Instance.StartCoroutine(RestartGame());
        currentCommand = null;
    }

    /// <summary>
    /// Waits 4 + 4 + 1 = 9 seconds in total and then tells the views to reset the room. If
    /// GameManager.isRegisOut is set at that point, the flag is cleared and the quit notification
    /// is sent.
    /// </summary>
    public IEnumerator RestartGame()
    {
        yield return new WaitForSeconds(4f);
        yield return new WaitForSeconds(4f);
        yield return new WaitForSeconds(1f);
        Gate.instance.sendNotification((int) BaCayNotification.reset_room);
        if (Singleton<GameManager>.Instance.isRegisOut)
        {
            Singleton<GameManager>.Instance.isRegisOut = false;
            Gate.instance.sendNotification((int) BaCayNotification.OnQuitRoom);
        }
    }

    /// <summary>
    /// Applies a deal update. For the local player it appends only card ids it does not already
    /// hold, so repeated updates do not duplicate cards. Other players' hands are rebuilt as
    /// handSize blank cards: for example, handSize 3 gives three BaCayCard objects with no InitCard
    /// call.
    /// </summary>
    public void OnUpdateHand(SFSObject sfsobj)
    {
        var model = SFSDataModelFactory.CreateDataModel<UpdateHandModel>(sfsobj);
        var p = model.players;
        foreach (var x in p)
        {
            if (x.userName == currentPlayer.playerInfo.username)
            {
                foreach (var y in model.hand.Bytes)
                {
                    var p1 = y;
                    if (currentPlayer.playerCards.Find(x1 => x1.cardId == p1) == null)
                    {
                        var card = new BaCayCard();
                        card.InitCard(y, ESide.Side_0);
                        currentPlayer.playerCards.Add(card);
                        currentPlayer.point = model.point;
                    }
                }
            }
            else
            {
                var player = playersInGame.Find(x1 => x1.playerInfo.username == x.userName);
                if (player != null)
                {
                    player.playerCards.Clear();
                    for (var i = 0; i < x.handSize; i++)
                    {
                        var card = new BaCayCard();
                        player.playerCards.Add(card);
                    }
                }
            }
        }

        Gate.instance.sendNotification((int) BaCayNotification.update_player_cards);
        currentCommand = null;
    }

    /// <summary>
    /// Dispatches a GAME_ELEMEMT message by its action byte. A message without an action key, or
    /// with an unlisted action, does nothing except clear currentCommand.
    /// </summary>
    private void OnTurn(SFSObject obj)
    {
        if (obj.ContainsKey("action"))
        {
            switch ((ActionGameBaCay) obj.GetByte("action"))
            {
                case ActionGameBaCay.NONE:
                    HandBanker(obj);
                    break;
                case ActionGameBaCay.BETTING:
                    Betting(obj); //xả betting
                    break;
                case ActionGameBaCay.UPDATEHAND: // thông tin chia bài
                    OnUpdateHand(obj);
                    break;
                case ActionGameBaCay.CHANGE_STATE: // thông báo thay đổi state, ng chơi và thời gian (show text trong màn hình game)
                    HandleChangeState(obj);
                    break;
                case ActionGameBaCay.CUOPCHUONG: // xác định ai cướp cái, nếu là user đang nhận thì sẽ có 2 button active
                    UpdateBanker(obj);
                    break;
                case ActionGameBaCay.BOCCAI:
                    HandBocCai(obj);
                    break;
                case ActionGameBaCay.CHANGE_GAMEPLAY:
                    HandChangeGameplay(obj);
                    break;

                default:
                    break;
            }
        }

        currentCommand = null;
    }

    /// <summary>
    /// Sends the banker's username to the views only when the message carries a banker key.
    /// </summary>
    private void HandBanker(SFSObject obj)
    {
        if (obj.ContainsKey("banker"))
        {
            Gate.instance.sendNotification((int) BaCayNotification.NotifiMasterInfo, obj.GetUtfString("banker"));
        }
    }

    public void HandChangeGameplay(SFSObject obj)
    {
        Gate.instance.sendNotification((int) OtherNotify.ChangeGameplay, obj.GetByte("gameType"));
        currentCommand = null;
    }

    public void HandBocCai(SFSObject obj)
    {
        Gate.instance.sendNotification((int) BaCayNotification.BocCaiDone, obj.GetByte("cardId"));
        currentCommand = null;
    }

    public void SendBocCai()
    {
        NetworkEngine.SendGamePlayExtensionRequest(new ActionBocBai());
    }

    public void SendBetting(byte bettingtype, long money)
    {
        NetworkEngine.SendGamePlayExtensionRequest(new SendBettingBaCay(bettingtype, money));
    }

    /// <summary>
    /// Marks every player whose username matches as master and sends one notification per match; if
    /// the userName key is missing, nothing changes.
    /// </summary>
    public void UpdateBanker(SFSObject obj)
    {
        if (obj.ContainsKey("userName"))
        {
            foreach (var p in playersInGame)
            {
                if (p.playerInfo.username == obj.GetUtfString("userName"))
                {
                    p.SetMaster();
                    Gate.instance.sendNotification((int) BaCayNotification.UpdatePlayerState, p);
                }
            }
        }

        currentCommand = null;
    }

    /// <summary>
    /// With a username present, the payload is a three-item array of time, gameState and userName.
    /// Without one it is a two-item array, and without a time key nothing is sent.
    /// </summary>
    public void HandleChangeState(SFSObject obj)
    {
        if (obj.ContainsKey("time") && obj.ContainsKey("userName"))
        {
            Gate.instance.sendNotification((int) BaCayNotification.OnPlayerChangeState, new object[]
            {
                obj.GetLong("time"), obj.GetByte("gameState"), obj.GetUtfString("userName")
            });
        }
        else if (obj.ContainsKey("time"))
        {
            Gate.instance.sendNotification((int) BaCayNotification.OnPlayerChangeState, new object[]
            {
                obj.GetLong("time"), obj.GetByte("gameState")
            });
        }

        currentCommand = null;
    }

    public void Betting(SFSObject obj)
    {
        Gate.instance.sendNotification((int) BaCayNotification.PlayerBettingDone, new object[]{obj.GetUtfString("userName"), obj.GetLong("money") });
        currentCommand = null;
    }

    void ShowDelayStartGame(long timer) //thông tin đếm ngược game start
    {
        currentCommand = null;
    }


    private void OnUpdateGame(SFSObject sfsObject)
    {
        var model = SFSDataModelFactory.CreateDataModel<UpdateGameModel>(sfsObject);
        // A null currency keeps the previous value; likewise, a betting value of zero or less
        // keeps the old betRoom.
        if (model.currency != null)
        {
            currency = model.currency;
        }

        // OrderBy on a bool key puts false before true, so the local user's entry is handled
        // first. The rest keep their relative order because OrderBy is stable.
        foreach (var m in System.Linq.Enumerable.OrderBy(model.players, x => x.userName != Singleton<GameManager>.Instance.userInfo.username))
        {
            var p = playersInGame.Find(x => x.playerInfo.username == m.userName);
            if (p != null)
            {
                p.playerState = m.state;
                p.playerInfo.money = m.money;
                if (m.isBanker)
                {
                    p.SetMaster();
                }
            }
            else
            {
                AddNewPlayer(m);
            }
        }

        Singleton<GameManager>.Instance.bettingtype = model.gameType;
        if (model.betting > 0)
        {
            Singleton<GameManager>.Instance.betRoom = model.betting;
        }

        Gate.instance.sendNotification((int) AppNotify.UpdateGame, model);

        currentCommand = null;
    }

    private void OnMessageWarning(SFSObject sfsObject)
    {
        var model = SFSDataModelFactory.CreateDataModel<MessageInGameModel>(sfsObject);
        UIManager.Instance.ShowWarning(sfsObject.GetUtfString("content"));

        currentCommand = null;
    }

    private void OnPlayerAdd(SFSObject sfsObject)
    {
        var model = SFSDataModelFactory.CreateDataModel<PlayerAddModel>(sfsObject);
        AddNewPlayer(model.player);
        currentCommand = null;
    }

    private void OnUserLobby(SFSObject sfsobject)
    {
        var model = SFSDataModelFactory.CreateDataModel<InviteModel>(sfsobject);
        ManagerSingleton<InviteManager>.Instance.SetData(model.users);
        UIManager.Instance.openWindow("ui_invite");
        currentCommand = null;
    }

    /// <summary>
    /// Builds an IPlayer from a server model and seats it relative to the local player. It appends
    /// the player to playersInGame unless that username is already present, and sends OnPlayerJoin
    /// in either case.
    /// </summary>
    void AddNewPlayer(PlayerModel model)
    {
        var userInfo = new UserInfo();
        userInfo.username = model.userName;
        userInfo.displayName = model.displayName;
        userInfo.money = model.money;
        userInfo.avatar = model.avatar;
        var side = 0;
        // Seats 0 to 8 are counted from the local player, who stays on Side_0, and adding 9 keeps
        // the value non-negative. For example, local slot 3 and other slot 1 give (9 + 1 - 3) % 9
        // = 7, which is Side_7. Before currentPlayer exists, every player lands on Side_0.
        if (currentPlayer != null && model.userName != (string) Singleton<GameManager>.Instance.userInfo.username)
            side = (9 + model.slotIndex - currentPlayer.slotServer) % 9;

        // The enum name is built as text, so a side value with no matching ESide member makes
        // Enum.Parse throw.
        IPlayer slot = new PlayerTLMN((ESide) System.Enum.Parse(typeof(ESide), "Side_" + side), userInfo);
        slot.playerState = model.state;
        slot.slotServer = model.slotIndex;
        if (model.isBanker)
        {
            slot.SetMaster();
        }

        if (playersInGame.Find(x => x.playerInfo.username == slot.playerInfo.username) == null)
        {
            playersInGame.Add(slot);
        }

        Gate.instance.sendNotification((int) BaCayNotification.OnPlayerJoin, slot);
    }

    /// <summary>
    /// Nothing happens unless the message holds a player object whose userName matches a listed
    /// player.
    /// </summary>
    public void OnPlayerExitRoom(SFSObject sfsObj)
    {
        if (sfsObj.ContainsKey("player"))
        {
            var player = sfsObj.GetSFSObject("player");
            if (player.ContainsKey("userName"))
            {
                var p = playersInGame.Find(x => x.playerInfo.username == player.GetUtfString("userName"));
                if (p != null)
                {
                    playersInGame.Remove(p);
                    Gate.instance.sendNotification((int) AppNotify.OnPlayerExitRoom, p);
                }
            }
        }

        currentCommand = null;
    }

    /// <summary>
    /// Always sends the leave request. Only when no lobby room is recorded does it load the Hall
    /// scene and clear the singleton instance.
    /// </summary>
    public void OnQuitRoom()
    {
        NetworkEngine.SendMessage(new Sfs2X.Requests.LeaveRoomRequest(Singleton<GameManager>.Instance.room));
        if (Singleton<GameManager>.Instance.currentLobbyRoom == null)
        {
            Singleton<GameManager>.Instance.LoadLevel(ESceneName.Hall);
            _instance = null;
        }
    }

    public void OnQuitRoomConfirm()
    {
        UIManager.Instance.ShowConfirm(eDialogSureType.eQuitRoom, "Bạn thoát phòng khi đang chơi sẽ bị xử thua.\nBạn có chắc chắn muốn thoát");
    }

    public void OnJoinZoom(Room room)
    {
        // A room whose group id is none of the four listed sends the client to the Lobby scene and
        // clears the singleton instance.
        if (room.GroupId != "7" && room.GroupId != "8" && room.GroupId != "9" && room.GroupId != "11")
        {
            Singleton<GameManager>.Instance.LoadLevel(ESceneName.Lobby);
            _instance = null;
        }
    }

    public void Dispose()
    {
    }

    /// <summary>
    /// Explicit IRoom implementation that exposes the inherited playersInRoom list rather than
    /// playersInGame.
    /// </summary>
    List<IPlayer> IRoom.playersInRoom
    {
        get { return playersInRoom; }
    }
}
