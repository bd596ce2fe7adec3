/// <summary>
/// Các mức cược theo loại tiền (bettingValues của Mini Poker và Nuôi Gà).
/// </summary>
public class BettingList
{
    public long[] IP { get; set; }
    public long[] XU { get; set; }
}
