/// <summary>
/// Mã lệnh (command) của bàn Liêng trao đổi với extension của server. Cùng số với TLMNCommand / ECommand
/// cho cùng việc; không dùng 15 (GamePlayBase nhận 15 là thông báo hệ thống).
/// </summary>
public enum CMDDefineGame : byte
{
    KICK_USER = 14,
    ADD_PLAYER = 22,
    EXIT = 23,
    SEND_MESSSAGE_WARN = 24,
    UPDATE_GAME_STATE = Fields.REQUEST.UPDATE_GAME,
    SEND_DELAY_START_GAME = 27,
    NEW_HAND = Fields.REQUEST.DEAL_CARD,
    UPDATE_MASTER = 29,
    FINISH_GAME = 30,
    UPDATE_IN_GAME = 32,
    PLAY = 33,
    GAME_PLAY_ZOOM = 35
}
