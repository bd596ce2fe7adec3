/// <summary>
/// Id thông báo theo tên của Bầu Cua, cửa sổ mua cửa và các cửa sổ kết quả (Bầu Cua, Ba Cây).
/// Bầu Cua dùng chung GamePlayXocDiaManager nên mỗi tên bằng id tương ứng của Xóc Đĩa / Roulette.
/// </summary>
public static class NotificationEvent
{
    /// <summary>
    /// Equals PLAYER_BET (701), so a mediator listening under either name receives the same
    /// notification.
    /// </summary>
    public const uint PlayerBetting = GamePlayNotify.PLAYER_BET;
    /// <summary>
    /// Shares 62 with REQUEST_START_GAME, which the table view sends every frame to handle the next
    /// server command, so a listener for this name is called each frame.
    /// </summary>
    public const uint PlayerBettingUpdateView = GamePlayNotify.REQUEST_START_GAME;
    public const uint PlayerCancelBettingUpdateView = GamePlayXocDiaNotify.PLAYER_CANCEL_BET;
    public const uint RemovePort = GamePlayXocDiaNotify.SELL_PORT;
    /// <summary>
    /// This is 703 (RESPONSE_EXIT_ROOM), while the next name is 702 (PLAYER_EXIT_ROOM), so the two
    /// kick names must not be swapped.
    /// </summary>
    public const uint KickPlayerSlostUpdateView = GamePlayNotify.RESPONSE_EXIT_ROOM;
    public const uint KickPlayerUpdateView = GamePlayNotify.PLAYER_EXIT_ROOM;
    public const uint PlayerRebet = GamePlayXocDiaNotify.REQUEST_COMMAND;
    public const uint PlayerRebetUpdateView = GamePlayXocDiaNotify.NOTIFI_MASSTER_SELL_PORT;
    public const uint GamePlayStateUpdateView = GamePlayXocDiaNotify.GAME_STATE;
    public const uint PersonChipValueUpdateView = GamePlayXocDiaNotify.INITTIAL_NUMBER_CHIP_VALUE;
    public const uint PersonChipValueSelectUpdateView = GamePlayXocDiaNotify.RESPONSE_SELECT_CHIP_VALUE;
    public const uint PersonCancelBettingUpdateView = GamePlayXocDiaNotify.REQUEST_BET_MONEY_LAST_ROUND;
    public const uint PersonCancelBetting = GamePlayXocDiaNotify.RESPONSE_CANCEL_BET;
    public const uint PlayerBetTwo = GamePlayXocDiaNotify.RESPONSE_DOUBLE_BET;
    public const uint FinishGamePlayXocDiaUpdateView = GamePlayXocDiaNotify.RESPONSE_FINISH_TIME_DATA;
    public const uint GetPot = GamePlayXocDiaNotify.RESPONSE_RATIO;
    public const uint RequestBanker = GamePlayXocDiaNotify.REQUEST_BECOME_BANKER;
    public const uint RequestSitdow = GamePlayXocDiaNotify.REQUEST_SIT;
    public const uint RequestStandUp = GamePlayXocDiaNotify.REQUEST_UP;
    /// <summary>
    /// 119 here and 120 for RemoveUserPlayingUpdateView are the waiting-player ids from
    /// GamePlayNotify.
    /// </summary>
    public const uint AddUserWaittingUpdateView = GamePlayNotify.ADD_PLAYER_WAITING;
    public const uint AddUserSitDownUpdateView = GamePlayXocDiaNotify.ADD_PLAYER_SIT;
    public const uint RemoveUserPlayingUpdateView = GamePlayNotify.REMOVE_PLAYER_WAITING;
    public const uint AddBankerResultUpdateView = GamePlayNotify.ADD_BANKER;
    public const uint GetDataWaitingPlayer = GamePlayXocDiaNotify.GET_PLAYER_WAITING;
    /// <summary>
    /// Same id as GameManager's money update, so the body handled under this name is {userName,
    /// money, player, currency}.
    /// </summary>
    public const uint UpdateListUserCanBanker = GamePlayNotify.UPDATE_INFO;
    /// <summary>
    /// 13 is the TopMenuGPView request to confirm leaving, and 122 on the next line is the leave
    /// itself.
    /// </summary>
    public const uint ReqConfirmQuitRoom = GamePlayNotify.CONFIRM_OUT_ROOM;
    public const uint ReqQuitRoom = GamePlayNotify.END_GAME_CONFIRM_OUT_ROOM;
    /// <summary>
    /// 67 asks for the result data and is shared with the Roulette result window.
    /// </summary>
    public const uint GetDataResultDisplay = GamePlayXocDiaNotify.REQUEST_FINISH_DATA_RETURN;
    /// <summary>
    /// 123 is the "do not show again" toggle, also shared with Roulette.
    /// </summary>
    public const uint ChangeDisplayResult = GamePlayRouletteNotify.UPDATE_STATE_BUTTON_DONE;
    public const uint RemovePortUpdateView = GamePlayXocDiaNotify.UPDATE_LIST_PLAYER;
    public const uint CancelBetBankerUpdateView = GamePlayXocDiaNotify.CONFIRM_REMOVE_BANKER;
    public const uint FinishGameUpdateView = GamePlayXocDiaNotify.RESPONSE_FINISH_DATA_RETURN;

    // cửa sổ mua cửa (ByPortView)
    public const uint RegisterPostionResult = 730u;
    /// <summary>
    /// 731 and 732, like 730 above, are written directly rather than aliased, so matching any other
    /// id in use would send both names to the same listeners.
    /// </summary>
    public const uint ByPotPot = 731u;
    public const uint DestroyPortResultUpdateView = 732u;

    // cửa sổ kết quả Ba Cây
    // ResultBaCayManager gửi GetFinishGamePlayRemainNotification.FINISH_GAME_BACAY_REMAIN
    public const uint FinishGameBayCayUpdateView = (uint)GetFinishGamePlayRemainNotification.FINISH_GAME_BACAY_REMAIN;
    /// <summary>
    /// This is written directly as 734, beside the Ba Cây finish id taken from
    /// GetFinishGamePlayRemainNotification.
    /// </summary>
    public const uint GetDataResultBaCay = 734u;
}
