/// <summary>
/// Mã lệnh (command) của bàn Xì tố và Phỏm trao đổi với extension của server. Cùng số với TLMNCommand / eProtocals
/// cho cùng việc; không dùng 15 (GamePlayBase nhận 15 là thông báo hệ thống).
/// </summary>
public enum ECommand : byte
{
    INVITE = Fields.REQUEST.GET_USER_LOBBY_ONLINE,
    KICK_USER = 14,
    UPDATE_GAMEPLAY = Fields.REQUEST.GAMEPLAY,
    PLAYER_ADD = 22,
    USER_ADD_GAME = 22,
    PLAYER_EXIT = 23,
    USER_EXPT_GAME = 23,
    NOTIFY_WARNING = 24,
    MESSAGE_IN_GAME = 24,
    UPDATE_GAME = Fields.REQUEST.UPDATE_GAME,
    DELAY_START_TIME = 27,
    GAME_DELAY_FINISH = 27,
    UPDATE_HAND = Fields.REQUEST.DEAL_CARD,
    UPDATE_HOST = 29,
    MASTER_CHANGE = 29,
    FINISH_GAME = 30,
    UPDATE_GAME_FINISH = 30,
    HANDLER_UPDATE_MONEY_XITO = 32,
    START_GAME = 33,
    SEND_CHAT_TABLE = 35
}
