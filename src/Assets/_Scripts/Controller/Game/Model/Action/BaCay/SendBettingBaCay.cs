/// <summary>
/// Outgoing game-element request carrying the BETTING action, a betting type byte and a money
/// amount.
/// </summary>
public class SendBettingBaCay : ActionBase
{
    public SendBettingBaCay(byte _betingtype, long _money)
    {
        command = (byte) eProtocals.GAME_ELEMEMT;
        action = (byte) ActionGameBaCay.BETTING;
        bettingType = _betingtype;
        money = _money;
    }

    public long money { get; set; }
    public byte bettingType { get; set; }
}
