/// <summary>
/// Id thông báo số dư {user, value, null, currency}: cùng id với thông báo tiền của GameManager.
/// </summary>
public static class TopCommand
{
    public const uint UPDATE_BALANCE = NotifyConst.UPDATEUI_EEVENT_ID;
}
