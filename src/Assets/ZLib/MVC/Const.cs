/// <summary>
/// Id thông báo của màn đăng nhập.
/// </summary>
public static class Const
{
    public const uint GOTO_REGISTER_GAME = 1u;
    public const uint GOTO_HALL_GAME = 3u;
    public const uint GOTO_FACEBOOK_GAME = 4u;
    public const uint GOTO_CHANEL_PLAY_GAME = 5u;
    public const uint SEND_REGISTRATION_ID = 6u;
}
