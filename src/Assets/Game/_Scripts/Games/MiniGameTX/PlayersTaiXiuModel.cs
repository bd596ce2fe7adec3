/// <summary>
/// Kết quả của mình theo loại tiền.
/// </summary>
public class PlayersTaiXiuModel
{
    public PlayerTaiXiuModel IP { get; set; }
    public PlayerTaiXiuModel XU { get; set; }
}
