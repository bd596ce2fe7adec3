/// <summary>
/// Tiền thắng (dương) hoặc thua (âm) của một người khi hết ván.
/// </summary>
public class FinishPlayerModel
{
    public string userName { get; set; }
    public long moneyExchange { get; set; }
}
