/// <summary>
/// Id thông báo của bàn bài (chung Tiến lên / Sâm / Poker), cùng số với ID, NotificationID và danh sách
/// số của GamePlayPokerMediator.
/// </summary>
public static class MessageConstant
{
    public const uint GET_USER_NAME_DRAG_DROP = (uint)ID.ON_DRAW_CARD;
    public const uint NOTIFY_REMOVE_CHIP = (uint)ID.ON_CLEAR_STATE;
    public const uint NOTIFY_TOTAL_CHIP = (uint)ID.ON_BETTING_FOR_RESUME;
    public const uint NOTIFY_USER_CONTINUE_PLAY_GAME = (uint)ID.ON_QUIT_ROOM;
    public const uint NOTIFY_USER_TIMEOUT = NotificationID.GAMEPLAY_SHOW_ONE_CARD;

    // Poker
    public const uint NOTIFY_USER_POKER_UPDATE_MONEY = 331u;
    public const uint NOTIFY_USER_CHANGE_TURN = 333u;
    public const uint NOTIFY_USER_POKER_UPDATE_STATE = 334u;
    public const uint NOTIFY_USER_POKER_UPDATE_MONEY_AFTER_ACTION = 335u;
    public const uint NOTIFY_USER_END_TURN = 336u;
    public const uint NOTIFY_USER_POKER_WAITING_CUTTING_MONEY = 353u;
    /// <summary>Mua tiền vào bàn {minMoney, maxMoney, totalMoney} cho BuyMoneyJoindView</summary>
    public const uint NOTIFY_POKER_MONEY_JOIN_TABLE = 338u;
}
