/// <summary>
/// Một người trong danh sách bạn bè / lời mời kết bạn.
/// </summary>
public class BuddyModel
{
    public string username { get; set; }
    public string level { get; set; }
    public string exp { get; set; }
    public string avatar { get; set; }
}
