/// <summary>
/// Tiền thắng/thua của người chơi sau một lượt quay.
/// </summary>
public class PlayerMiniPokerModel
{
    public long moneyExchange { get; set; }
}
