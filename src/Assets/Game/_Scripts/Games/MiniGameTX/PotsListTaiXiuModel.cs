/// <summary>
/// Cửa cược Tài Xỉu theo loại tiền.
/// </summary>
public class PotsListTaiXiuModel
{
    public PotsTaiXiuModel[] IP { get; set; }
    public PotsTaiXiuModel[] XU { get; set; }
}
