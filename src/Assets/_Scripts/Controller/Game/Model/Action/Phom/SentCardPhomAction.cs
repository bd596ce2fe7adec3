/// <summary>
/// Game-element request for the SENT action, carrying one card byte together with a card array.
/// </summary>
public class SentCardPhomAction : ActionBase
{
    public SentCardPhomAction(byte Card, byte[] Cards)
    {
        command = (byte) eProtocals.GAME_ELEMEMT;
        action = (byte) ePhomAction.SENT;
        card = Card;
        cards = Cards;
    }

    public byte card { get; set; }
    public byte[] cards { get; set; }
}
