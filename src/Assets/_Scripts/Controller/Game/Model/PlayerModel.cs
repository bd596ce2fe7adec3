using Sfs2X.Util;

/// <summary>
/// Một người chơi trong bàn do server gửi (players của lệnh cập nhật bàn, player khi vào bàn, users khi mời chơi).
/// </summary>
public class PlayerModel
{
    public string userName { get; set; }
    public string displayName { get; set; }
    public string avatar { get; set; }
    public long money { get; set; }
    public byte state { get; set; }
    /// <summary>Vị trí trên server (TLMN, Sâm, Poker, Liêng, Xì tố, Mậu Binh)</summary>
    public int slot { get; set; }
    /// <summary>Vị trí trên server (Ba Cây)</summary>
    public int slotIndex { get; set; }
    public bool isMaster { get; set; }
    /// <summary>Nhà cái (Ba Cây)</summary>
    public bool isBanker { get; set; }
    public int handSize { get; set; }
    /// <summary>Bài trên tay (Poker, Liêng, Xì tố)</summary>
    public ByteArray cards { get; set; }
    /// <summary>Các lá đã lật (Xì tố)</summary>
    public ByteArray publicCards { get; set; }
    /// <summary>Các hành động được phép khi tới lượt (Poker)</summary>
    public ByteArray allowedActions { get; set; }
    public long minBetting { get; set; }
    public long maxBetting { get; set; }
    /// <summary>1: nhà cái (dealer) của ván Poker</summary>
    public byte type { get; set; }
}
