/// <summary>
/// Lệnh có người vào bàn chơi.
/// </summary>
public class PlayerAddModel
{
    public PlayerModel player { get; set; }
}
