/// <summary>
/// "action" của các lệnh bàn chơi (command 20) mà Xóc Đĩa / Bầu Cua / Roulette gửi lên server.
/// PlayerBetXocDia gửi BET, MasterCancelRequest gửi SELL_POT.
/// </summary>
public enum XocDiaAction : byte
{
    /// <summary>
    /// Sent as a single byte, so values must match the server's action codes.
    /// </summary>
    BET = 1,
    CANCEL_BET = 2,
    BECOME_BANKER = 3,
    SELL_POT = 4,
    SIT = 5,
    STAND_UP = 6,
    BUY_POT = 7
}
