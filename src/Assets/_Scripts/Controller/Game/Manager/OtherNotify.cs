/// <summary>
/// Id thông báo khác của bàn Ba Cây; GameplayBaCayMediator nghe dưới tên ghi bên cạnh.
/// </summary>
public enum OtherNotify : uint
{
    ChangeGameplay = 1504           // GameplayBaCayNotification.CHANGE_TYPE_GAME
}
