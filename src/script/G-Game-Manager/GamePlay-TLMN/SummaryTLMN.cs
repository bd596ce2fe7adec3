using Sfs2X.Util;

/// <summary>
/// Tổng kết của một người chơi khi hết ván: tiền thắng / thua và bài còn trên tay.
/// </summary>
public class SummaryTLMN
{
    public string userName { get; set; }
    public long moneyExchange { get; set; }
    public ByteArray hand { get; set; } = new ByteArray();
}
