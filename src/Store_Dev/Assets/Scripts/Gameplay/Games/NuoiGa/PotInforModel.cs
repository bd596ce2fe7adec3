using Sfs2X.Util;

/// <summary>
/// Lượt cược vừa được nhận (TURN action 0): mức cược và các dòng đã chọn.
/// </summary>
public class PotInforModel
{
    public long betting { get; set; }
    public ByteArray pots { get; set; }
}
