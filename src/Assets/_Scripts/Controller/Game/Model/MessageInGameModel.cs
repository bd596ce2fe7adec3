/// <summary>
/// Lệnh server báo tin trong bàn chơi (lỗi thao tác, cảnh báo): nội dung content.
/// </summary>
public class MessageInGameModel
{
    /// <summary>
    /// Message text carried by the server's in-table notice command.
    /// </summary>
    public string content { get; set; }
}
