using Sfs2X.Util;

/// <summary>
/// Kết quả ván Tài Xỉu (command 30): potWin[0] 0 tài / 1 xỉu.
/// </summary>
public class FinishTaiXiuModel
{
    public ByteArray potWin { get; set; }
    public PlayersTaiXiuModel player { get; set; }
}
