/// <summary>
/// Lệnh hành động trong ván Poker / Liêng: action (ActionGamePoker), data của người hành động, allData của bàn.
/// </summary>
public class ActionGamePokerModel
{
    public byte action { get; set; }
    public Data data { get; set; }
    public DataPokerModel allData { get; set; }
}
