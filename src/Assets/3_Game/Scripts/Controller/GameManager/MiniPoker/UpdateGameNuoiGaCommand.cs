/// <summary>
/// Id thông báo của bàn quay Mini Poker.
/// </summary>
public enum UpdateGameNuoiGaCommand : uint
{
    UPDATE_BETTING = 477,
    // MiniPokerView.OnClickStart gửi 282
    START_GAME = 282,
    NEW_CARD = 478,
    FINISH_GAME = 479
}
