/// <summary>
/// Lệnh ("command") server gửi cho bàn Xóc Đĩa / Bầu Cua / Roulette (GamePlayXocDiaManager).
/// </summary>
public enum XocDiaCommand : byte
{
    /// <summary>
    /// Byte codes from the server. WARNING stands apart from 41–54, which run without gaps.
    /// </summary>
    WARNING = 24,
    INITTIAL_NUMBER_CHIP_VALUE = 41,
    RESPONSE_RATIO = 42,
    GAME_STATE = 43,
    PLAYER_BET = 44,
    RESPONSE_CANCEL_BET = 45,
    CONFIRM_REMOVE_BANKER = 46,
    NOTIFI_MASSTER_SELL_PORT = 47,
    BUY_PORT_RESULT = 48,
    RESPONSE_FINISH_TIME_DATA = 49,
    ADD_PLAYER_WAITING = 50,
    ADD_PLAYER_SIT = 51,
    PLAYER_EXIT_ROOM = 52,
    ADD_BANKER = 53,
    REMOVE_BANKER = 54
}
