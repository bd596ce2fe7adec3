/// <summary>
/// Id thông báo mà ghế trống (PlayerViewXocDia.btnSit) gửi: xin ngồi vào bàn.
/// </summary>
public static class PlayerViewXocDiaMediator
{
    public enum NotifyConst : uint
    {
        PLAYER_SIT = global::NotifyConst.PLAYER_SIT
    }
}
