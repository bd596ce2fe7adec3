/// <summary>
/// Tiền cược trên một cửa được trả lại: người chơi hủy cược của mình, hoặc nhà cái (userName) hủy cả cửa.
/// </summary>
public class PlayerCancelBetModel
{
    public string userName { get; set; }
    /// <summary>
    /// There is no amount field, so the refund covers the whole door.
    /// </summary>
    public byte pot { get; set; }
}
