/// <summary>
/// Quay Mini Poker với mức cược và loại tiền.
/// </summary>
public class StartMiniPokerModel : ActionBase
{
    public StartMiniPokerModel(long _betting, string _currency)
    {
        this.command = (byte)GamePlayCommand.GAMEPLAY;
        this.action = (byte)PlayerAction.BETTING;
        this.betting = _betting;
        this.currency = _currency;
    }

    public long betting { get; set; }
    public string currency { get; set; }
}
