/// <summary>
/// Game-element request with the U action and no other fields.
/// </summary>
public class UPhomAction : ActionBase
{
    public UPhomAction()
    {
        command = (byte) eProtocals.GAME_ELEMEMT;
        action = (byte) ePhomAction.U;
    }
}
