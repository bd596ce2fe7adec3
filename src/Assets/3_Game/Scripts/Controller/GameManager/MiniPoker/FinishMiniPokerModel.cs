/// <summary>
/// Kết quả một lượt quay: Mini Poker (FINISHGAME "player") và Vòng Quay (GAMEPLAY "result": ô trúng).
/// </summary>
public class FinishMiniPokerModel
{
    public PlayerMiniPokerModel player { get; set; }
    public AwardsVongQuay result { get; set; }
}
