/// <summary>
/// Mã lệnh của Hall trao đổi với extension của server.
/// </summary>
public enum ELobbyCommand : byte
{
    LOBBY_GET_HALL = Fields.REQUEST.GET_LISTGAME,
    LOBBY_NOTIFICATION = 15,
    LOBBY_GET_HALL_NEW = Fields.REQUEST.GET_LIST_MINI_GAME,
    LOBBY_CREATE_ROOM = Fields.REQUEST.REQUEST_CREATE_GAME,
    LOBBY_OPEN_GAME = MVC.entrance.gate.Command.P2M_OPEN_MINIGAME
}
