/// <summary>
/// Gameplay action 1 sending a bet: the logged-in username read at construction, the amount and the
/// pot byte.
/// </summary>
public class PlayerBetXocDia : ActionBase
{
    public PlayerBetXocDia(long _money, byte _port)
    {
        this.command = Fields.REQUEST.GAMEPLAY;
        this.action = 1;
        this.userName = Singleton<GameManager>.Instance.userInfo.username;
        this.money = _money;
        this.pot = _port;
    }
    public string userName { get; set; }
    public long money { get; set; }
    public byte pot { get; set; }
}
