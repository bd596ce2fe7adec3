using Sfs2X.Util;

/// <summary>
/// Bài của một người khi so bài Mậu Binh: 13 lá (hoặc lá của một chi), tên bộ, tiền thắng thua.
/// </summary>
public class SummaryMauBinh
{
    public string userName { get; set; }
    public ByteArray hand { get; set; }
    public string type { get; set; }
    public long moneyExchange { get; set; }
}
