/// <summary>
/// Id thông báo chung của bàn bài dùng ở Mậu Binh; cùng số với ID (Tiến lên) và danh sách của GamePlayPokerMediator.
/// </summary>
public enum eNotify : uint
{
    GamePlayReceiveCommand = (uint)ID.COMMAND_RECIVE,
    OnActionQuitGame = (uint)ID.COMMAND_START_PROCESS,
    RegisOut = (uint)ID.ON_QUIT_ROOM,
    ClearGame = (uint)ID.ON_QUIT_ROOM_CONFIRM,
    Player_Set_Master = (uint)ID.ON_CHANGE_MASTER,
    ShowDelayFinish = (uint)ID.ON_NEGATIVE_EFFECT,
    ClearColor = (uint)ID.ON_CLEAR_STATE,
    GamePlayStartCommand = (uint)ID.ON_DISCARD_FOR_RESUME,
    AddCardSmooth = NotificationID.GAMEPLAY_SHOW_ONE_CARD
}
