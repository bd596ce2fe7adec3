using Sfs2X.Util;

/// <summary>
/// Kết quả của một người khi kết thúc ván Poker / Liêng: bài, 5 lá tốt nhất, tên bộ bài (hoặc "Điểm"), tiền thắng thua.
/// </summary>
public class PlayerWinPoker
{
    public string userName { get; set; }
    public ByteArray cards { get; set; }
    public ByteArray bestCards { get; set; }
    public long moneyExchange { get; set; }
    public string typeCards { get; set; }
    public int point { get; set; }
}
