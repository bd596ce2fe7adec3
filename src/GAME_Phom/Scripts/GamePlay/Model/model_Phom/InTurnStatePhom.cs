/// <summary>
/// Việc người đang tới lượt phải làm (inTurnState của người chơi do server gửi).
/// </summary>
public enum InTurnStatePhom : byte
{
    ITSP_PickCard = 0,  // Bốc hoặc ăn bài
    ITSP_Discard = 1,   // Đánh bài
    ITSP_ShowOff = 2,   // Hạ phỏm
    ITSP_Sent = 3,      // Gửi bài
    ITSP_None = 4       // Không phải làm gì
}
