/// <summary>
/// Hành động trong ván Phỏm (action của lệnh UPDATE_GAMEPLAY); yêu cầu gửi đi (ePhomAction) mang cùng số.
/// PAT_OrderHands còn là lệnh bắt đầu ván mà chủ phòng gửi (cùng số với ECommand.START_GAME).
/// </summary>
public enum PhomActionType : byte
{
    PAT_None = 0,
    PAT_PickCard = 1,       // Bốc bài
    PAT_Take = 2,           // Ăn bài
    PAT_Discard = 3,        // Đánh bài
    PAT_ShowOff = 4,        // Hạ phỏm
    PAT_Sent = 5,           // Gửi bài
    PAT_U = 6,              // Ù
    PAT_AutoShowOff = 7,    // Server tự hạ phỏm
    PAT_ChangeTurn = 8,     // Đổi lượt
    PAT_OrderHands = ECommand.START_GAME
}
