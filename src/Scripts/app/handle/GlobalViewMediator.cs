/// <summary>
/// Id thông báo mà các cửa cược (SlotInfor) gửi: đặt cược vào cửa và nhà cái hủy cửa.
/// </summary>
public static class GlobalViewMediator
{
    public enum NotifyConst : uint
    {
        USER_BET_OMI = global::NotifyConst.USER_BET_OMI,
        CANCEL_POT = global::NotifyConst.CANCEL_POT
    }
}
