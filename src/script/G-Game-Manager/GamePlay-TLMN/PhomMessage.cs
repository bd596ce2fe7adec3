/// <summary>
/// Id thông báo dùng chung với Phỏm mà GamePlayTLMNManager gửi (cùng số với ID).
/// </summary>
public static class PhomMessage
{
    public const uint PHOM_CHAT = (uint)ID.ON_NOTICE_EXCHANGE_CARD;
    public const uint PHOM_UPDATE_MASTER = (uint)ID.ON_CHANGE_MASTER;
}
