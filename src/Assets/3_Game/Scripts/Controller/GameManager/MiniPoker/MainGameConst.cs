/// <summary>
/// Id thông báo của Mini Poker (MiniPokerManager -> MiniPokerMediator).
/// </summary>
public static class MainGameConst
{
    // thông báo tiền của GameManager {user, value, null, currency}
    public const uint CMD_UPDATE_MONEY = NotifyConst.UPDATEUI_EEVENT_ID;
    public const uint CMD_UPDATE_JAR_MINIPOKER = 474u;
    public const uint CMD_UPDATE_BXH_MINIPOKER = 475u;
    public const uint CMD_UPDATE_MONEY_MINIPOKER = 476u;
}
