/// <summary>
/// Sets the game-element command and an action byte, plus a money amount when the two-argument
/// constructor is used.
/// </summary>
public class StatusPokerRequest : ActionBase
{
    public StatusPokerRequest(byte _action, long _money)
    {
        command = (byte) eProtocals.GAME_ELEMEMT;
        action = _action;
        money = _money;
    }

    public StatusPokerRequest(byte _action)
    {
        command = (byte) eProtocals.GAME_ELEMEMT;
        action = _action;
    }

    public long money { get; set; }
}
