/// <summary>
/// Mã lệnh (command) của bàn Mậu Binh trao đổi với extension của server. Cùng số với TLMNCommand / ECommand cho cùng việc.
/// </summary>
public enum SFSMessageConstant : byte
{
    MSG_CODE_USER_LIST_LOBBY = Fields.REQUEST.GET_USER_LOBBY_ONLINE,
    MSG_CODE_KICK_USER = 14,
    MSG_CODE_TURN = Fields.REQUEST.GAMEPLAY,
    MSG_CODE_PLAYER_ADD = 22,
    MSG_CODE_USER_EXIT_ROOM = 23,
    MSG_CODE_ERROR = 24,
    MSG_CODE_UPDATE_GAME = Fields.REQUEST.UPDATE_GAME,
    MSG_CODE_DELAY_START_GAME = 27,
    MSG_CODE_UPDATE_HAND = Fields.REQUEST.DEAL_CARD,
    MSG_CODE_UPDATE_MASTER = 29,
    MSG_CODE_FINISH = 30,
    MSG_CODE_START = 33,
    MSG_CODE_ACTION = 35
}
