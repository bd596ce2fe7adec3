using Sfs2X.Util;

/// <summary>
/// Tổng kết ván Phỏm của một người: hạng (-1 thua), điểm, tiền được/mất và bài trên tay.
/// </summary>
public class SummaryResultPhomModel
{
    public string userName { get; set; }
    public int rank { get; set; }
    public int point { get; set; }
    public long moneyExchange { get; set; }
    public ByteArray hand { get; set; }
}
