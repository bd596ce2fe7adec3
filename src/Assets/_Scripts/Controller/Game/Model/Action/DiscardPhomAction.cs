/// <summary>
/// Game-element request for the DISCARD action, carrying a single card byte.
/// </summary>
public class DiscardPhomAction : ActionBase
{
    public DiscardPhomAction(byte _card)
    {
        command = (byte) eProtocals.GAME_ELEMEMT;
        action = (byte) ePhomAction.DISCARD;
        card = _card;
    }

    public byte card { get; set; }
}
