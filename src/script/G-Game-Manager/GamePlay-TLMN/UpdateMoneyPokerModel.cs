/// <summary>
/// Tiền trên bàn của một người thay đổi (Poker / Liêng / Xì Tố).
/// </summary>
public class UpdateMoneyPokerModel
{
    public string userName { get; set; }
    public long money { get; set; }
}
