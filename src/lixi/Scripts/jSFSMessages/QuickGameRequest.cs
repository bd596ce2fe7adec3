/// <summary>
/// Quick-game request whose game id is read from the hall scene selection at construction.
/// </summary>
public class QuickGameRequest : RequestBase
{
    public QuickGameRequest()
    {
        this.gameId  = Singleton<GameManager>.Instance.hallScenceSelect.gameId;
        this.command = Fields.REQUEST.QUICK_GAME;
    }
    public int gameId { get; set; }
    public byte command { get; set; }
}
