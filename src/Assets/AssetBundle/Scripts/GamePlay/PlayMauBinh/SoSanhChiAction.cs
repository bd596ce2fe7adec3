/// <summary>
/// Một lần ăn chi: sourcePlayer thua targetPlayer "point" chi; isSapHam khi bị sập hầm.
/// </summary>
public class SoSanhChiAction
{
    public string sourcePlayer { get; set; }
    public string targetPlayer { get; set; }
    public int point { get; set; }
    public bool isSapHam { get; set; }
}
