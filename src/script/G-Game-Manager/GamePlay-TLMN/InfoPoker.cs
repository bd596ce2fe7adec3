/// <summary>
/// Tiền cược của một người trong pot chưa chốt.
/// </summary>
public class InfoPoker
{
    public string userName { get; set; }
    public long money { get; set; }
}
