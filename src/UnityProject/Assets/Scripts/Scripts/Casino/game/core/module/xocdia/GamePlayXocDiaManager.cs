using System.Collections.Generic;
using MVC.entrance.gate;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;

/// <summary>
/// Bàn Xóc Đĩa, Bầu Cua và Roulette (một manager cho ba màn): đổi lệnh của server thành thông báo cho màn chơi;
/// gửi lên server cược, hủy cược, đặt lại ván trước, gấp đôi, xin làm cái, ngồi, đứng dậy, nhà cái hủy cửa;
/// giữ kết quả ván vừa xong của người chơi cho các cửa sổ kết quả.
/// </summary>
public class GamePlayXocDiaManager : GamePlayBase<GamePlayXocDiaManager>, System.IDisposable, IRoom
{
    /// <summary>
    /// Mức phỉnh đang chọn
    /// </summary>
    long currentChipValue;

    /// <summary>
    /// Tiền mình đã đặt ở từng cửa trong ván đang chơi và trong ván trước
    /// </summary>
    Dictionary<byte, long> currentBets = new Dictionary<byte, long>();
    Dictionary<byte, long> lastRoundBets = new Dictionary<byte, long>();

    /// <summary>
    /// Nhà cái hiện tại
    /// </summary>
    string bankerName;

    /// <summary>
    /// Kết quả ván vừa xong của mình (cho các cửa sổ kết quả)
    /// </summary>
    FinishViewModel finishView;

    string myName
    {
        get { return Singleton<GameManager>.Instance.userInfo.username; }
    }

    #region Override
    public override void RegisterCommandHandler()
    {
        registerCommandProcess.Add((byte)XocDiaCommand.WARNING, OnMessageWarning);
        registerCommandProcess.Add((byte)XocDiaCommand.INITTIAL_NUMBER_CHIP_VALUE, OnChipValues);
        registerCommandProcess.Add((byte)XocDiaCommand.RESPONSE_RATIO, OnRatio);
        registerCommandProcess.Add((byte)XocDiaCommand.GAME_STATE, OnGameState);
        registerCommandProcess.Add((byte)XocDiaCommand.PLAYER_BET, OnPlayerBetting);
        registerCommandProcess.Add((byte)XocDiaCommand.RESPONSE_CANCEL_BET, OnCancelBet);
        registerCommandProcess.Add((byte)XocDiaCommand.CONFIRM_REMOVE_BANKER, OnBankerCancelPot);
        registerCommandProcess.Add((byte)XocDiaCommand.NOTIFI_MASSTER_SELL_PORT, OnBankerSellPot);
        registerCommandProcess.Add((byte)XocDiaCommand.BUY_PORT_RESULT, OnBuyPotResult);
        registerCommandProcess.Add((byte)XocDiaCommand.RESPONSE_FINISH_TIME_DATA, OnFinishGame);
        registerCommandProcess.Add((byte)XocDiaCommand.ADD_PLAYER_WAITING, OnAddPlayerWaiting);
        registerCommandProcess.Add((byte)XocDiaCommand.ADD_PLAYER_SIT, OnAddPlayerSit);
        registerCommandProcess.Add((byte)XocDiaCommand.PLAYER_EXIT_ROOM, OnPlayerExitRoom);
        registerCommandProcess.Add((byte)XocDiaCommand.ADD_BANKER, OnAddBanker);
        registerCommandProcess.Add((byte)XocDiaCommand.REMOVE_BANKER, OnRemoveBanker);
    }

    public override void OnRefreshGame(SFSObject obj)
    {
        currentCommand = null;
    }
    #endregion

    #region Lệnh của server
    private void OnMessageWarning(SFSObject obj)
    {
        UIManager.Instance.ShowWarning(obj.GetUtfString("content"));
        currentCommand = null;
    }

    /// <summary>
    /// Các mức phỉnh của bàn (và loại tiền)
    /// </summary>
    private void OnChipValues(SFSObject obj)
    {
        if (obj.ContainsKey("currency"))
        {
            currency = obj.GetUtfString("currency");
        }
        Gate.instance.sendNotification(GamePlayXocDiaNotify.INITTIAL_NUMBER_CHIP_VALUE, obj.GetLongArray("chipValues"));
        currentCommand = null;
    }

    /// <summary>
    /// Tỉ lệ trả thưởng của các cửa
    /// </summary>
    private void OnRatio(SFSObject obj)
    {
        pot[] pots = SFSDataModelFactory.CreateDataModel<pot[]>(obj.GetSFSArray("pots").ToJson());
        Gate.instance.sendNotification(GamePlayXocDiaNotify.RESPONSE_RATIO, pots);
        currentCommand = null;
    }

    private void OnGameState(SFSObject obj)
    {
        GameStateModel model = SFSDataModelFactory.CreateDataModel<GameStateModel>(obj);
        Gate.instance.sendNotification(GamePlayXocDiaNotify.GAME_STATE, model);
        currentCommand = null;
    }

    private void OnPlayerBetting(SFSObject obj)
    {
        PlayerBettingModel model = SFSDataModelFactory.CreateDataModel<PlayerBettingModel>(obj);
        if (model.userName == myName)
        {
            long money;
            currentBets.TryGetValue(model.pot, out money);
            currentBets[model.pot] = money + model.money;
        }
        Gate.instance.sendNotification(GamePlayNotify.PLAYER_BET, model);
        currentCommand = null;
    }

    /// <summary>
    /// Người chơi đã hủy cược ở một cửa: phỉnh trả về người đó
    /// </summary>
    private void OnCancelBet(SFSObject obj)
    {
        PlayerCancelBetModel model = SFSDataModelFactory.CreateDataModel<PlayerCancelBetModel>(obj);
        if (model.userName == myName)
        {
            currentBets.Remove(model.pot);
        }
        Gate.instance.sendNotification(GamePlayXocDiaNotify.RESPONSE_CANCEL_BET, model);
        currentCommand = null;
    }

    /// <summary>
    /// Nhà cái hủy một cửa: mọi phỉnh ở cửa đó trả về người đặt
    /// </summary>
    private void OnBankerCancelPot(SFSObject obj)
    {
        PlayerCancelBetModel model = SFSDataModelFactory.CreateDataModel<PlayerCancelBetModel>(obj);
        currentBets.Remove(model.pot);
        Gate.instance.sendNotification(GamePlayXocDiaNotify.CONFIRM_REMOVE_BANKER, model);
        currentCommand = null;
    }

    /// <summary>
    /// Nhà cái bán một cửa {id, pot, money}: ở Bầu Cua người chơi khác được mua cửa đó
    /// </summary>
    private void OnBankerSellPot(SFSObject obj)
    {
        int id = obj.GetInt("id");
        int potId = obj.GetInt("pot");
        long money = obj.GetLong("money");
        Gate.instance.sendNotification(GamePlayXocDiaNotify.NOTIFI_MASSTER_SELL_PORT, new object[] { id, potId, money });
        if (Singleton<GameManager>.Instance.GAME == EGame.BauCua && bankerName != myName)
        {
            UIManager.Instance.openWindow(Fields.UiNameConst.ui_by_port);
            ManagerSingleton<ByPortManager>.Instance.SetData(id, potId, money);
        }
        currentCommand = null;
    }

    /// <summary>
    /// Một người đã mua cửa đang bán {id, userName}
    /// </summary>
    private void OnBuyPotResult(SFSObject obj)
    {
        Gate.instance.sendNotification(NotificationEvent.DestroyPortResultUpdateView, new object[] { obj.GetByte("id"), obj.GetUtfString("userName") });
        currentCommand = null;
    }

    private void OnFinishGame(SFSObject obj)
    {
        FinishXocDiaModel model = SFSDataModelFactory.CreateDataModel<FinishXocDiaModel>(obj);

        long moneyFinish = 0;
        if (model.players != null)
        {
            FinishPlayerModel me = System.Array.Find(model.players, x => x.userName == myName);
            if (me != null)
            {
                moneyFinish = me.moneyExchange;
            }
        }
        if (model.banker != null && model.banker.userName == myName)
        {
            moneyFinish = model.banker.moneyExchange;
        }

        finishView = new FinishViewModel();
        finishView.moneyFinish = moneyFinish;
        finishView.slotBetting = new Dictionary<byte, long>(currentBets);
        finishView.dices = model.dices != null ? model.dices.Bytes : new byte[0];
        finishView.result = model;
        ManagerSingleton<ResultRouletteManager>.Instance.SetData(model);

        lastRoundBets = currentBets;
        currentBets = new Dictionary<byte, long>();

        Gate.instance.sendNotification(GamePlayXocDiaNotify.RESPONSE_FINISH_TIME_DATA, model);
        currentCommand = null;
    }

    /// <summary>
    /// Một người vào phòng hoặc đứng dậy: vào danh sách chờ
    /// </summary>
    private void OnAddPlayerWaiting(SFSObject obj)
    {
        PlayerModel model = SFSDataModelFactory.CreateDataModel<PlayerModel>(obj.GetSFSObject("player"));
        RemovePlayer(model.userName);
        IPlayer player = CreatePlayer(model, ESide.Side_0, -1);
        playersInGame.Add(player);
        Gate.instance.sendNotification(GamePlayNotify.ADD_PLAYER_WAITING, player);
        currentCommand = null;
    }

    /// <summary>
    /// Một người ngồi vào ghế slotIndex (nhà cái ngồi ghế nhà cái)
    /// </summary>
    private void OnAddPlayerSit(SFSObject obj)
    {
        PlayerModel model = SFSDataModelFactory.CreateDataModel<PlayerModel>(obj.GetSFSObject("player"));
        RemovePlayer(model.userName);
        IPlayer player;
        if (model.isBanker)
        {
            player = CreatePlayer(model, EPlayerSide.MASSTER_SIDE, model.slotIndex);
            player.SetMaster();
            bankerName = model.userName;
        }
        else
        {
            player = CreatePlayer(model, ESide.Side_0 + model.slotIndex, model.slotIndex);
        }
        playersInGame.Add(player);
        Gate.instance.sendNotification(GamePlayXocDiaNotify.ADD_PLAYER_SIT, player);
        currentCommand = null;
    }

    private void OnPlayerExitRoom(SFSObject obj)
    {
        RemovePlayer(obj.GetUtfString("userName"));
        currentCommand = null;
    }

    private void OnAddBanker(SFSObject obj)
    {
        bankerName = obj.GetUtfString("userName");
        IPlayer player = playersInGame.Find(x => x.playerInfo.username == bankerName);
        if (player != null)
        {
            player.SetMaster();
        }
        Gate.instance.sendNotification(GamePlayNotify.ADD_BANKER, bankerName);
        currentCommand = null;
    }

    /// <summary>
    /// Nhà cái rời ghế nhà cái
    /// </summary>
    private void OnRemoveBanker(SFSObject obj)
    {
        string userName = obj.GetUtfString("userName");
        if (bankerName == userName)
        {
            bankerName = null;
        }
        Gate.instance.sendNotification(GamePlayXocDiaNotify.UPDATE_LIST_PLAYER, userName);
        currentCommand = null;
    }

    IPlayer CreatePlayer(PlayerModel model, ESide side, int slot)
    {
        UserInfo userInfo = new UserInfo();
        userInfo.username = model.userName;
        userInfo.displayName = model.displayName;
        userInfo.money = model.money;
        userInfo.avatar = model.avatar;
        IPlayer player = new PlayerTLMN(side, userInfo);
        player.slotServer = slot;
        return player;
    }

    /// <summary>
    /// Bỏ người chơi khỏi ghế (cả ghế nhà cái) và khỏi danh sách chờ
    /// </summary>
    void RemovePlayer(string userName)
    {
        IPlayer player = playersInGame.Find(x => x.playerInfo.username == userName);
        if (player != null)
        {
            playersInGame.Remove(player);
            Gate.instance.sendNotification(GamePlayNotify.PLAYER_EXIT_ROOM, player);
            Gate.instance.sendNotification(GamePlayNotify.REMOVE_PLAYER_WAITING, player);
        }
        if (userName != null && userName == bankerName)
        {
            bankerName = null;
            Gate.instance.sendNotification(GamePlayXocDiaNotify.UPDATE_LIST_PLAYER, userName);
        }
    }
    #endregion

    #region Yêu cầu của người chơi
    public void OnPlayerSelectChip(long chipValue)
    {
        currentChipValue = chipValue;
    }

    /// <summary>
    /// Đặt phỉnh đang chọn vào cửa pot
    /// </summary>
    public void PlayerBet(int pot)
    {
        if (currentChipValue > 0)
        {
            NetworkEngine.SendGamePlayExtensionRequest(new PlayerBetXocDia(currentChipValue, (byte)pot));
        }
    }

    /// <summary>
    /// Hủy cược của mình ở cửa pot
    /// </summary>
    public void OnPlayerCancelBet(int pot)
    {
        NetworkEngine.SendGamePlayExtensionRequest(new MasterCancelRequest((byte)pot, (byte)XocDiaAction.CANCEL_BET));
    }

    /// <summary>
    /// Nhà cái hủy (bán) cửa pot
    /// </summary>
    public void OnMasterSellPort(int pot)
    {
        NetworkEngine.SendGamePlayExtensionRequest(new MasterCancelRequest((byte)pot));
    }

    /// <summary>
    /// Đặt lại đúng các cửa và số tiền của ván trước
    /// </summary>
    public void OnPlayerReBet()
    {
        foreach (KeyValuePair<byte, long> bet in lastRoundBets)
        {
            NetworkEngine.SendGamePlayExtensionRequest(new PlayerBetXocDia(bet.Value, bet.Key));
        }
    }

    /// <summary>
    /// Đặt thêm đúng số tiền đã có ở một cửa (gấp đôi)
    /// </summary>
    public void DoubleBet(PlayerBetXocDia bet)
    {
        NetworkEngine.SendGamePlayExtensionRequest(bet);
    }

    public void RequestBanker()
    {
        NetworkEngine.SendGamePlayExtensionRequest(new ActionBase() { command = Fields.REQUEST.GAMEPLAY, action = (byte)XocDiaAction.BECOME_BANKER });
    }

    public void RequestSit()
    {
        NetworkEngine.SendGamePlayExtensionRequest(new ActionBase() { command = Fields.REQUEST.GAMEPLAY, action = (byte)XocDiaAction.SIT });
    }

    public void RequestUp()
    {
        NetworkEngine.SendGamePlayExtensionRequest(new ActionBase() { command = Fields.REQUEST.GAMEPLAY, action = (byte)XocDiaAction.STAND_UP });
    }

    /// <summary>
    /// Gửi kết quả ván vừa xong cho cửa sổ kết quả đang hỏi
    /// </summary>
    public void GetDataFinish()
    {
        if (finishView != null)
        {
            Gate.instance.sendNotification(GamePlayXocDiaNotify.RESPONSE_FINISH_DATA_RETURN, finishView);
        }
    }

    public void OnQuitRoomConfirm()
    {
        UIManager.Instance.ShowConfirm(eDialogSureType.eQuitRoom, "Bạn thoát phòng khi đang chơi sẽ bị xử thua.\nBạn có chắc chắn muốn thoát");
    }

    public void OnQuitRoom()
    {
        NetworkEngine.SendMessage(new Sfs2X.Requests.LeaveRoomRequest(Singleton<GameManager>.Instance.room));
        if (Singleton<GameManager>.Instance.currentLobbyRoom == null)
        {
            Singleton<GameManager>.Instance.LoadLevel(ESceneName.Hall);
            _instance = null;
        }
    }
    #endregion

    public void OnJoinZoom(Room room)
    {
        if (room.GroupId != "7" && room.GroupId != "8" && room.GroupId != "9" && room.GroupId != "11")
        {
            Singleton<GameManager>.Instance.LoadLevel(ESceneName.Lobby);
            _instance = null;
        }
    }

    public void Dispose()
    {
    }

    List<IPlayer> IRoom.playersInRoom
    {
        get { return playersInRoom; }
    }
}
