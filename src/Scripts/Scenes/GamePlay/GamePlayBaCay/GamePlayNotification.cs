/// <summary>
/// Id thông báo chung của bàn chơi.
/// </summary>
public enum GamePlayNotification : uint
{
    // popup chọn kiểu chơi nhận {gameId, money, currency, isSolo}: cùng id TableItem gửi
    EVENT_BEFORE_CONFIRM_JOIN_MERGE_ROOM = Constant.GATE_NOTIFY_POKER
}
