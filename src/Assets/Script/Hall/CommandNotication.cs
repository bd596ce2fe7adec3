namespace MVC.Layer.Notications
{
    /// <summary>
    /// Id thông báo yêu cầu Hall làm một việc.
    /// </summary>
    public enum CommandNotication : uint
    {
        SHOW_BANNER = 520u
    }
}
