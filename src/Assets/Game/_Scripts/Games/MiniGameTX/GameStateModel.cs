using Sfs2X.Util;

/// <summary>
/// Đổi trạng thái ván (có "gameState"): Tài Xỉu, Xóc Đĩa, Bầu Cua, Roulette.
/// time / timeForAnimation tính bằng mili giây.
/// </summary>
public class GameStateModel
{
    public byte gameState { get; set; }
    public float time { get; set; }
    public float timeForAnimation { get; set; }
    // Tài Xỉu: ba mặt xúc xắc
    public ByteArray dices { get; set; }
    // Roulette: ô trúng
    public int result { get; set; }
}
