/// <summary>
/// Kết thúc ván Poker / Liêng: data.players (PlayerWinPoker), data.pots (người thắng từng pot), data.time.
/// </summary>
public class FinishPokerModel
{
    public Data data { get; set; }
}
