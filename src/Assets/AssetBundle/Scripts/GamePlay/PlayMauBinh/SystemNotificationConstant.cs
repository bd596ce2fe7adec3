/// <summary>
/// Id thông báo hệ thống của bàn chơi dùng ở Mậu Binh; cùng số với các id chung của bàn bài
/// (64 cảnh báo, 66 chơi lại, 104 đếm ngược bắt đầu, 24 kết quả người chơi).
/// </summary>
public static class SystemNotificationConstant
{
    public const uint ADD_MESSAGE = 64u;
    public const uint REQUEST_RESTART_GAME = 66u;
    public const uint DELAY_START_GAME = 104u;
    public const uint REQUEST_SHOW_USER_RESULT = 24u;
}
