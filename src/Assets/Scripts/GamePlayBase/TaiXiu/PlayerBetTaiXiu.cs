/// <summary>
/// Đặt cửa Tài Xỉu: pot 0 tài, 1 xỉu.
/// </summary>
public class PlayerBetTaiXiu : ActionBase
{
    public PlayerBetTaiXiu(long _money, byte _pot, string _currency)
    {
        this.command = 20;
        this.action = 1;
        this.money = _money;
        this.pot = _pot;
        this.currency = _currency;
    }

    public long money { get; set; }
    public byte pot { get; set; }
    public string currency { get; set; }
}
