/// <summary>
/// Asks for the online lobby users of the game currently selected in the hall.
/// </summary>
public class GetUserLobby : ActionBase
{
    public GetUserLobby()
    {
        this.command  = Fields.REQUEST.GET_USER_LOBBY_ONLINE;
        this.gameId = Singleton<GameManager>.Instance.hallScenceSelect.gameId;
    }
    public int gameId { get; set; }
}
