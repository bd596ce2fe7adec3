/// <summary>
/// Đồng bộ bàn Poker / Liêng: data {currency, time, betting, gameState}, alldata {players, communityCards, pots, totalBetting}.
/// </summary>
public class UpdateDataModel
{
    public Data data { get; set; }
    public DataPokerModel alldata { get; set; }
}
