/// <summary>
/// Quay một lượt Nuôi Gà: mức cược, các dòng chọn và loại tiền (server trả TURN action 0).
/// </summary>
public class StartGPNuoiGaModel : ActionBase
{
    public StartGPNuoiGaModel(long _betting, byte[] _pots, string _currency)
    {
        this.command = Fields.REQUEST.GAMEPLAY;
        this.action = 0;
        this.betting = _betting;
        this.pots = _pots;
        this.currency = _currency;
    }

    public long betting { get; set; }
    public byte[] pots { get; set; }
    public string currency { get; set; }
}
