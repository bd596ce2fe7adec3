/// <summary>
/// Id thông báo chung của bàn chơi Xóc Đĩa / Bầu Cua / Roulette (GamePlayXocDiaManager -> các mediator id 4).
/// Các số trùng với số viết thẳng trong GamePlayXocDiaView và với tên trong NotificationEvent (Bầu Cua).
/// </summary>
public static class GamePlayNotify
{
    // view gửi mỗi khung hình: xử lý lệnh kế tiếp của server (GamePlayXocDiaView 62)
    public const uint REQUEST_START_GAME = 62u;
    public const uint PLAYER_BET = 701u;
    public const uint PLAYER_EXIT_ROOM = 702u;
    public const uint RESPONSE_EXIT_ROOM = 703u;
    public const uint ADD_PLAYER_WAITING = 119u;
    public const uint REMOVE_PLAYER_WAITING = 120u;
    public const uint ADD_BANKER = 704u;
    // thông báo tiền của GameManager {userName, money, player, currency}
    public const uint UPDATE_INFO = NotifyConst.UPDATEUI_EEVENT_ID;
    // TopMenuGPView 13u: hỏi xác nhận thoát phòng
    public const uint CONFIRM_OUT_ROOM = 13u;
    // GamePlayXocDiaView 122: thoát phòng
    public const uint END_GAME_CONFIRM_OUT_ROOM = 122u;
    // HelpPokerView (bàn Poker)
    public const uint SHOW_POPUP_HELP_POKER = 351u;
}
