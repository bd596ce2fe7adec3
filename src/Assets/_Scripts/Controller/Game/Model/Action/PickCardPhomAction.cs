/// <summary>
/// Game-element request with the PICK action and no other fields.
/// </summary>
public class PickCardPhomAction : ActionBase
{
    public PickCardPhomAction()
    {
        command = (byte) eProtocals.GAME_ELEMEMT;
        action = (byte) ePhomAction.PICK;
    }
}
