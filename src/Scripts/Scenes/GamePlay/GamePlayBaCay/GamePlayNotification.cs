/// <summary>
/// Id thông báo chung của bàn chơi (cùng số với AppNotify và bảng id gameplay).
/// </summary>
public enum GamePlayNotification : uint
{
    // popup chọn kiểu chơi nhận {gameId, money, currency, isSolo}: cùng id TableItem gửi
    EVENT_BEFORE_CONFIRM_JOIN_MERGE_ROOM = Constant.GATE_NOTIFY_POKER,
    QUIT_ROOM_CONFIRM = 13,                 // nút thoát của TopMenuGPView (13u)
    RES_UPDATE_GAME = AppNotify.UpdateGame,
    REQUEST_QUIT_GAME = 38,                 // ID.ON_QUIT_ROOM_ASTART
    REQUEST_ADD_COMMAND_TO_QUEUE = 62,      // ID.COMMAND_START_PROCESS: gửi mỗi frame
    PLAYING_CHAT = 171,                     // tin nhắn chat trong bàn (GamePlayBase)
    UPDATE_MONEY_FROM_OTHER_TO = 1511,
    UPDATE_MONEY_FROM_USER_TO = 1512,
    UPDATE_MONEY_FROM_OTHER_TO_OTHER = 1513,
    UPDATE_MONEY_FROM_USER_TO_OTHER = 1514
}
