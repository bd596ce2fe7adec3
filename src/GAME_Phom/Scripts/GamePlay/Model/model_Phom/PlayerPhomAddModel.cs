/// <summary>
/// Lệnh có người vào bàn Phỏm.
/// </summary>
public class PlayerPhomAddModel
{
    public PlayerPhomModel player { get; set; }
}
