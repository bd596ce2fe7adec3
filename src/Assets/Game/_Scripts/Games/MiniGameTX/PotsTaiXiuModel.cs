/// <summary>
/// Một cửa Tài Xỉu: pot 0 tài, 1 xỉu; size số người đặt, money tổng tiền.
/// </summary>
public class PotsTaiXiuModel
{
    public string currency { get; set; }
    public byte pot { get; set; }
    public long size { get; set; }
    public long money { get; set; }
}
