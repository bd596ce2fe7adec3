/// <summary>
/// Id thông báo của bàn Tiến lên (GamePlayTLMNMediator). Cùng thứ tự và cùng số với danh sách số của
/// GamePlayPokerMediator và với NotificationID của Sâm: các mediator bàn bài nhận cùng những thông báo.
/// </summary>
public enum ID : uint
{
    ON_DISCARD = 50,
    ON_READY = 51,
    ON_DRAW_CARD = 52,
    ON_START = 53,
    ON_CARD_CLICK = 54,
    ON_SKIP = 57,
    ON_ADD_SLOT = 58,
    ON_REMOVE_SLOT = 59,
    COMMAND_RECIVE = 61,
    COMMAND_START_PROCESS = 62,
    ON_TURN = 63,
    ON_NOTICE = 64,
    ON_INPUT = 65,
    ON_FINISH = 66,
    ON_TIMER = 104,
    ON_QUIT_ROOM = 122,
    ON_QUIT_ROOM_CONFIRM = 13,
    ON_CHANGE_MASTER = 69,
    ON_FINISH_CARD = 24,
    ON_FINISH_CARD_EFFECT = 25,
    ON_NOTICE_EXCHANGE_CARD = 26,
    ON_NEGATIVE_EFFECT = 67,
    GAME_UPDATE = 15,
    ON_QUIT_ROOM_ASTART = 38,
    ON_AUTO_QUIT_GAMEPLAY = 39,
    ON_UPDATE_USER_INFO = NotifyConst.UPDATEUI_EEVENT_ID,
    ON_CLEAR_STATE = 27,
    ON_DISCARD_FOR_RESUME = 72,
    ON_BETTING_FOR_RESUME = 71
}
