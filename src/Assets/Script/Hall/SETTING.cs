/// <summary>
/// Thiết lập chung nhận từ server.
/// </summary>
public class SETTING
{
    /// <summary>
    /// Kiểu hiển thị của thông báo hệ thống (displayType).
    /// </summary>
    public enum NOTIFICATION_TYPE : byte
    {
        Notification_Horizontal = 1,
        Notification_System = 2,
        Notification_VQMM = 3
    }
}
