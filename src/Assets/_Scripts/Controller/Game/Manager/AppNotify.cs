/// <summary>
/// Id thông báo chung của bàn chơi mà GamePlayBaCayManager gửi; GameplayBaCayMediator nghe dưới tên ghi bên cạnh.
/// </summary>
public enum AppNotify : uint
{
    UpdateGame = 15,                // GamePlayNotification.RES_UPDATE_GAME
    OnPlayerExitRoom = 59           // GameplayBaCayNotification.REMOVE_SLOT
}
