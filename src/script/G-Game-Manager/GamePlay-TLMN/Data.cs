using Sfs2X.Util;

/// <summary>
/// Khối "data" trong các lệnh Poker / Liêng / Xì Tố: người vừa hành động, tiền cược, lượt, các pot, kết quả.
/// </summary>
public class Data
{
    public string userName { get; set; }
    public long money { get; set; }
    public long currentBetting { get; set; }
    public string msg { get; set; }
    public Pots[] pots { get; set; }

    // Mua tiền vào bàn
    public long minMoney { get; set; }
    public long maxMoney { get; set; }
    public long totalMoney { get; set; }

    // Lượt chơi
    public long time { get; set; }
    public ByteArray allowedActions { get; set; }
    public long minBetting { get; set; }
    public long maxBetting { get; set; }

    // Thông tin bàn
    public string currency { get; set; }
    public long betting { get; set; }
    public byte gameState { get; set; }
    public int gameType { get; set; }

    // Kết thúc ván
    public PlayerWinPoker[] players { get; set; }
}
