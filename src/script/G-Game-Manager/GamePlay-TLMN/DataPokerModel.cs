using Sfs2X.Util;

/// <summary>
/// Dữ liệu chung của bàn Poker / Liêng / Xì Tố ("alldata" / "allData"): người chơi, bài chung, các pot, tổng cược.
/// </summary>
public class DataPokerModel
{
    public PlayerModel[] players { get; set; }
    public ByteArray communityCards { get; set; }
    public Pots[] pots { get; set; }
    public long totalBetting { get; set; }
    public long callBetting { get; set; }
    public byte gameState { get; set; }
}
