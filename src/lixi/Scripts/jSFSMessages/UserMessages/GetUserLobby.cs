public class GetUserLobby : ActionBase
{
    public GetUserLobby()
    {
        this.command  = 12;
        this.gameId = Singleton<GameManager>.Instance.hallScenceSelect.gameId;
    }
    public int gameId { get; set; }
}
