/// <summary>
/// Id thông báo riêng của bàn Poker (cùng số với danh sách của GamePlayPokerMediator).
/// </summary>
public static class PokerNotify
{
    public const uint NOTIFY_DEALER = 332u;
    public const uint NOTIFY_UDATE = 337u;
    public const uint NOTIFY_BET = 352u;
}
