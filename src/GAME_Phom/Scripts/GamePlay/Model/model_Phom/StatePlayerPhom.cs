/// <summary>
/// Trạng thái người chơi Phỏm (state của người chơi do server gửi; 1 là đang chơi, chưa tới lượt).
/// </summary>
public enum StatePlayerPhom : byte
{
    SPP_Waiting = 0,    // Đang đợi ván sau
    SPP_InTurn = 2      // Đang tới lượt
}
