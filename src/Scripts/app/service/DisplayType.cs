/// <summary>
/// Kiểu hiển thị của thông báo hệ thống (command 15, displayType) trong bàn chơi: cùng giá trị với
/// SETTING.NOTIFICATION_TYPE mà Hall dùng cho cùng thông báo (LOBBY_NOTIFICATION).
/// </summary>
public enum DisplayType : byte
{
    RunningMessage = (byte)SETTING.NOTIFICATION_TYPE.Notification_Horizontal,
    Popup = (byte)SETTING.NOTIFICATION_TYPE.Notification_System,
    Push = (byte)SETTING.NOTIFICATION_TYPE.Notification_VQMM
}
