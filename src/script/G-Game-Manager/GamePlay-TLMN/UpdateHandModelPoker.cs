/// <summary>
/// Chia bài Poker: allData.players[] có cards, handSize và type (1 = nhà cái).
/// </summary>
public class UpdateHandModelPoker
{
    public DataPokerModel allData { get; set; }
}
