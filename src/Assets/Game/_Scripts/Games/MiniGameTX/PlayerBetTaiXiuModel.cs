/// <summary>
/// Tài Xỉu, command 20 có "action": 9 phiên mới (potsList), 1 người chơi đặt cửa.
/// </summary>
public class PlayerBetTaiXiuModel
{
    public byte action { get; set; }
    public PotsListTaiXiuModel potsList { get; set; }
    public string userName { get; set; }
    public string currency { get; set; }
    public byte pot { get; set; }
    public long money { get; set; }
}
