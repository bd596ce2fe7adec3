/// <summary>
/// Một pot tiền cược: đã chốt (isDone) thì có người góp và người thắng, chưa chốt thì có tiền cược của từng người.
/// </summary>
public class Pots
{
    public byte id { get; set; }
    public long money { get; set; }
    public bool isDone { get; set; }
    public string[] contributors { get; set; }
    public string[] winners { get; set; }
    public InfoPoker[] info { get; set; }
}
