/// <summary>
/// Một cửa cược và tỉ lệ trả thưởng của nó (1:ratio).
/// </summary>
public class pot
{
    public byte id { get; set; }
    /// <summary>
    /// A byte, so ratios stop at 255. A ratio of 3 pays 3 for each 1 staked.
    /// </summary>
    public byte ratio { get; set; }
}
