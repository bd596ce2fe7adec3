/// <summary>
/// Id thông báo của bàn Phỏm (GamePlayPhomMediator nghe; GamePlayPhomManager và màn chơi gửi).
/// Các id chung của bàn bài mang cùng số với bảng id gameplay (TLMN/Sâm); phần riêng của Phỏm từ 1901.
/// </summary>
public enum ENotify : uint
{
    ConfirmQuitRoomRequest = 13,    // Nút thoát của TopMenuGPView (13u)
    GameStartNewRound = 15,         // Cập nhật bàn
    FinishGame = 25,                // Kết thúc ván
    Discard = 50,                   // Yêu cầu đánh bài
    DealCard = 52,                  // Chia bài
    StartGame = 53,                 // Bắt đầu ván
    OnSkipGame = 57,                // Bỏ lượt
    UpdatePlayer = 58,              // Thêm người vào ghế
    RemovePlayer = 59,              // Bỏ người khỏi ghế
    GetInfoUser = NotifyConst.UPDATEUI_EEVENT_ID,   // Tiền người chơi thay đổi (MainMiniGameManager.Notify.UPDATEMONEY của GameManager)
    ConfirmGame = 62,               // Xử lý lệnh kế tiếp (gửi mỗi frame)
    ChangePlayerCam = 63,           // Đổi lượt
    OnSubmitFail = 64,              // Server báo lỗi thao tác
    DiscardReponse = 65,            // Đã đánh bài
    UpdateMasterPlayer = 69,        // Đổi chủ phòng
    DelayStartGame = 104,           // Đếm ngược bắt đầu
    OnExitRoomAction = 122,         // Rời phòng
    PickCardRequest = 1901,
    PickCardReponse = 1902,
    TakeCardRequest = 1903,
    TakeCard = 1904,
    ShowOffCardRequest = 1905,
    ShowOffCardReponse = 1906,
    AutoShowOffCardReponse = 1907,
    SentCardRequest = 1908,
    SentCardReponse = 1909,
    UCardRequest = 1910,
    UCardReponse = 1911,
    UpdateData = 1912,
    OnQuitRoomRequest = 1913
}
