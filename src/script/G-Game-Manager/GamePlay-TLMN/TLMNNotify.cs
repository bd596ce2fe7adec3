/// <summary>
/// Id thông báo mà GamePlayTLMNManager gửi cho bàn bài (cùng số với ID / NotificationID).
/// </summary>
public static class TLMNNotify
{
    /// <summary>
    /// Every id here is cast from the ID enum or copied from NotificationID, so changing those
    /// sources changes these values.
    /// </summary>
    public const uint NOTIFY_PLAYER_JOIN_BOARD = (uint)ID.ON_ADD_SLOT;
    public const uint NOTIFY_PLAYER_EXIT_ROOM = (uint)ID.ON_REMOVE_SLOT;
    public const uint NOTIFY_CHANGE_TURN = (uint)ID.ON_TURN;
    public const uint GET_PLAYER_NAME_DANH_GIAY = (uint)ID.ON_INPUT;
    public const uint NOTIFY_DELAY_AFTER_REFRESH = (uint)ID.ON_TIMER;
    public const uint NOTIFY_PLAYER_RESULT = (uint)ID.ON_FINISH_CARD;
    public const uint NOTIFY_FINISH_GAME = (uint)ID.ON_FINISH_CARD_EFFECT;
    public const uint NOTIFY_DELAY_NEW_GAME = (uint)ID.ON_NEGATIVE_EFFECT;
    public const uint NOTIFY_UPDATE_GAME = (uint)ID.GAME_UPDATE;
    /// <summary>
    /// Has the same value as MessageConstant.NOTIFY_REMOVE_CHIP, since both come from
    /// ID.ON_CLEAR_STATE, so a listener for one also receives the other.
    /// </summary>
    public const uint NOTIFY_REMOVE_CHIP = (uint)ID.ON_CLEAR_STATE;
    public const uint REFRESH_CARD = (uint)ID.ON_DISCARD_FOR_RESUME;
    public const uint NOTIFY_AUTO_GIVE_UP = NotificationID.GAMEPLAY_SHOW_BTNBAOSAM;
    public const uint NOTIFY_HIEN_SONG_TRANG = NotificationID.GAMEPLAY_PLAYER_BAOSAM;
}
