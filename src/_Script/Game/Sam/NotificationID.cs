/// <summary>
/// Id thông báo của bàn Sâm (GamePlaySamMediator) và cửa sổ kết quả (FinishGPTLMNMediator).
/// Những id chung của bàn bài mang cùng số với ID (Tiến lên) và danh sách số của GamePlayPokerMediator.
/// </summary>
public static class NotificationID
{
    public const uint GAMEPLAYTLMN_DISCARD = (uint)ID.ON_DISCARD;
    public const uint GAMEPLAYTLMN_READY = (uint)ID.ON_READY;
    public const uint GAMEPLAYTLMN_Draw = (uint)ID.ON_DRAW_CARD;
    public const uint GAMEPLAYTLMN_SKIP = (uint)ID.ON_SKIP;
    public const uint GAMEPLAYTLMN_SLOT_ADD = (uint)ID.ON_ADD_SLOT;
    public const uint GAMEPLAYTLMN_SLOT_REMOVE = (uint)ID.ON_REMOVE_SLOT;
    public const uint SERVER_GAMEPLAYTLMN = (uint)ID.COMMAND_RECIVE;
    public const uint GAMEPLAYTLMN_RESULT_CARDS = (uint)ID.COMMAND_START_PROCESS;
    public const uint GAMEPLAYTLMN_TURN = (uint)ID.ON_TURN;
    public const uint GAMEPLAYTLMN_CARD_CLICK = (uint)ID.ON_CARD_CLICK;
    public const uint GAMEPLAYTLMN_WARNING_MSG = (uint)ID.ON_NOTICE;
    public const uint GAMEPLAYTLMN_DISCARD_DISPLAY = (uint)ID.ON_INPUT;
    public const uint GAMEPLAYTLMN_RESTARTGAME = (uint)ID.ON_FINISH;
    public const uint START_TIME = (uint)ID.ON_TIMER;
    public const uint CONFIRM_QUIT_ROOM = (uint)ID.ON_QUIT_ROOM;
    public const uint CONFIRM_QUIT_ROOM_XOCDIA = (uint)ID.ON_QUIT_ROOM_CONFIRM;
    public const uint GAMEPLAYTLMN_UPDATE_MASTER = (uint)ID.ON_CHANGE_MASTER;
    public const uint GAMEPLAYTLMN_CARD_FINISH = (uint)ID.ON_FINISH_CARD;
    public const uint GAMEPLAYTLMN_EFECT_WIN = (uint)ID.ON_FINISH_CARD_EFFECT;
    public const uint GAMEPLAYTLMN_RESULT_MONEYEXCHANGE = (uint)ID.ON_NOTICE_EXCHANGE_CARD;
    public const uint GAMEPLAYTLMN_DELAY_FINISH = (uint)ID.ON_NEGATIVE_EFFECT;
    public const uint GAMEPLAYTLMN_PlayCardsResult = (uint)ID.GAME_UPDATE;
    public const uint GAMEPLAYTLMN_GETINFO = (uint)ID.ON_UPDATE_USER_INFO;
    public const uint GAMEPLAYTLMN_CLEAR_STATE = (uint)ID.ON_CLEAR_STATE;
    public const uint GAMEPLAYTLMN_DISCARD_WHEN_RESUME = (uint)ID.ON_DISCARD_FOR_RESUME;
    public const uint GAMEPLAYTLMN_BETTING_INFO = (uint)ID.ON_BETTING_FOR_RESUME;

    // Riêng Sâm
    /// <summary>Thời gian báo Sâm (giây): hiện nút báo Sâm</summary>
    public const uint GAMEPLAY_SHOW_BTNBAOSAM = 73u;
    /// <summary>Người chơi còn một lá (userName)</summary>
    public const uint GAMEPLAY_SHOW_ONE_CARD = 74u;
    /// <summary>Người chơi đã báo Sâm (userName)</summary>
    public const uint GAMEPLAY_PLAYER_BAOSAM = 75u;

    /// <summary>Dữ liệu kết thúc ván cho cửa sổ kết quả (FinishTLMNModel)</summary>
    public const uint FINISH_DATA = 76u;
}
