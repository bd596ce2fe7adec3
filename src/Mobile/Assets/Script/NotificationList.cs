/// <summary>
/// Id thông báo của cửa sổ trợ giúp và mời bạn.
/// </summary>
public static class NotificationList
{
    public const uint GET_HELP_NAME = 550u;
    public const uint RESPONSE_HELP_NAME = 551u;
    public const uint INVITE_EMAIL_NAME = 552u;
    public const uint INVITE_FACE_NAME = 553u;
    public const uint LIKE_FACE_NAME = 554u;
    public const uint SHARE_FACE_NAME = 555u;
    public const uint INVITE_SMS_NAME = 556u;
    public const uint GET_INVITE_CODE_NAME = 557u;
    public const uint RESPONSE_INVITE_CODE = 558u;
    public const uint CONFIRM_INVITE_CODE = 559u;
    public const uint GET_INVITE_FRIEND_CONTENT = 560u;
}
