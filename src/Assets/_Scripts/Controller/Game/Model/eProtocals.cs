/// <summary>
/// Mã lệnh (command) trao đổi với extension của server: vào phòng, thao tác trong bàn chơi.
/// </summary>
public enum eProtocals : byte
{
    USER_LOBBY = Fields.REQUEST.GET_USER_LOBBY_ONLINE,
    KIK_USER = 14,
    GAME_ELEMEMT = Fields.REQUEST.GAMEPLAY,
    Um_EVT_USER_ADD = 22,
    Um_EVT_USER_EXIT_ROOM = 23,
    Um_MSG_WARNING = 24,
    Um_EVT_ROOM_UPDATE_INFO_MONEY = Fields.REQUEST.UPDATE_GAME,
    FINISH_GAME = 26,
    Um_EVT_ROOM_JOIN = Fields.REQUEST.JOIN_ROOM,
    Um_EVT_ROOM_JOIN_WITH_BET = Fields.REQUEST.JOIN_ROOM_BETTING
}
