/// <summary>
/// Game-element request with the TAKE action and no further payload.
/// </summary>
public class TakeCardPhomAction : ActionBase
{
    public TakeCardPhomAction()
    {
        command = (byte) eProtocals.GAME_ELEMEMT;
        action = (byte) ePhomAction.TAKE;
    }
}
