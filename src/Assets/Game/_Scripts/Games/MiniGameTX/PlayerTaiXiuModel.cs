/// <summary>
/// Tiền thắng/thua của người chơi trong ván Tài Xỉu.
/// </summary>
public class PlayerTaiXiuModel
{
    public string userName { get; set; }
    public long moneyExchange { get; set; }
}
