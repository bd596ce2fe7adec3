/// <summary>
/// Game-element request for the SHOW_OFF action, carrying the given array of card bytes.
/// </summary>
public class ShowOffCardPhomAction : ActionBase
{
    public ShowOffCardPhomAction(byte[] Cards)
    {
        command = (byte) eProtocals.GAME_ELEMEMT;
        action = (byte) ePhomAction.SHOW_OFF;
        cards = Cards;
    }

    public byte[] cards { get; set; }
}
