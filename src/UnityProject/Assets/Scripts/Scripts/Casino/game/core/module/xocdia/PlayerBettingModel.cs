/// <summary>
/// Một người vừa đặt cược: ai, bao nhiêu, vào cửa nào (lệnh PLAYER_BET của server).
/// </summary>
public class PlayerBettingModel
{
    public string userName { get; set; }
    public long money { get; set; }
    /// <summary>
    /// The door the money went on, a byte like pot.id.
    /// </summary>
    public byte pot { get; set; }
}
