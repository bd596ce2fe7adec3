/// <summary>
/// Tên các cửa sổ mở từ thông báo chạy chữ và trợ giúp.
/// </summary>
public static class UIWindow
{
    public const string HELP_UI = Fields.UiNameConst.ui_help;
    public const string MESSAGE_UI = Fields.UiNameConst.ui_mail;
    public const string EVENT_UI = Fields.UiNameConst.ui_event;
}
