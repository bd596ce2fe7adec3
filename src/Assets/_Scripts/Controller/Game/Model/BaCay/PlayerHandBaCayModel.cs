using Sfs2X.Util;

/// <summary>
/// Kết quả ván Ba Cây của một người: bài, điểm và tiền được/mất.
/// </summary>
public class PlayerHandBaCayModel
{
    public string userName { get; set; }
    public string displayName { get; set; }
    public long moneyExchange { get; set; }
    public int point { get; set; }
    public ByteArray hand { get; set; }
}
