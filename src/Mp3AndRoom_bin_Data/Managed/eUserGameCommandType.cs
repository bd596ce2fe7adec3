/// <summary>
/// Id thông báo về người chơi trong bàn (gửi qua Gate).
/// </summary>
public enum eUserGameCommandType : uint
{
    /// <summary>
    /// Báo người chơi bị trừ tiền do gian lận (Poker / Liêng CUT_MONEY); body: object[] { userName, nội dung, hiện popup }
    /// </summary>
    PLAYER_CHEAT_REQ = 354
}
