/// <summary>
/// Id thông báo ResultBaCayManager gửi kết quả ván Ba Cây cho cửa sổ kết quả
/// (ResultBaCayMediator nghe dưới tên NotificationEvent.FinishGameBayCayUpdateView).
/// </summary>
public enum GetFinishGamePlayRemainNotification : uint
{
    FINISH_GAME_BACAY_REMAIN = 1505
}
