/// <summary>
/// Đồng bộ ván Tài Xỉu (command 25 / 36).
/// </summary>
public class UpdateGameTaiXiuModel
{
    public PotsListTaiXiuModel potsList { get; set; }
    public BettingValue bettingValues { get; set; }
    public long time { get; set; }
    public byte gameState { get; set; }
    // thời gian chờ sang ván sau
    public long idleTime { get; set; }
}
