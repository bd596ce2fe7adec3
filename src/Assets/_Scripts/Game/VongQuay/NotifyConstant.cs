/// <summary>
/// Id thông báo của Vòng Quay (VongQuayManager -> VongQuayMediator).
/// </summary>
public static class NotifyConstant
{
    /// <summary>
    /// Changing any value desyncs senders that pass the raw number, as VongQuayView.StartRotate
    /// does with 292u.
    /// </summary>
    public const uint UPDATE_DATA_VONGQUAY = 470u;
    // VongQuayView.StartRotate gửi 292u
    public const uint START_VONGQUAY = 292u;
    public const uint QUAY_VONGQUAY = 471u;
    public const uint NUMBER_FREE_VONGQUAY = 472u;
    public const uint UPDATE_USER_AWARDS = 473u;
    // thông báo tiền của GameManager {user, value, null, currency}
    public const uint UPDATE_USER_NOTI_SOCKET = NotifyConst.UPDATEUI_EEVENT_ID;
}
