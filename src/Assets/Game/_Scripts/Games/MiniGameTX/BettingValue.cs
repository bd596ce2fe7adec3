/// <summary>
/// Các mức cược (chip) theo loại tiền.
/// </summary>
public class BettingValue
{
    public long[] IP { get; set; }
    public long[] XU { get; set; }
}
