using Sfs2X.Util;

/// <summary>
/// Lệnh chia bài: số lá của từng người, bài của chính mình (hand) và điểm của bài đó (Ba Cây).
/// </summary>
public class UpdateHandModel
{
    public PlayerHandModel[] players { get; set; } = new PlayerHandModel[0];
    public ByteArray hand { get; set; }
    public int point { get; set; }
}
