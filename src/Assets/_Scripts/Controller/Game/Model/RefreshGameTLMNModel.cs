using Sfs2X.Util;

/// <summary>
/// Trạng thái bàn khi làm mới (REFRESH_GAME): gameState "1"/"2" chờ, "4" báo Sâm, "5" đang chơi, "6"/"7" kết thúc.
/// </summary>
public class RefreshGameTLMNModel
{
    public string gameState { get; set; }
    public PlayerModel[] players { get; set; } = new PlayerModel[0];
    /// <summary>Thời gian còn lại (mili giây)</summary>
    public int time { get; set; }
    /// <summary>Mức cược của bàn</summary>
    public int betting { get; set; }
    /// <summary>Bài trên tay của mình</summary>
    public ByteArray hand { get; set; }
    /// <summary>Các lá đã đánh ở giữa bàn</summary>
    public ByteArray trash { get; set; } = new ByteArray();
    /// <summary>Người đang tới lượt</summary>
    public PlayerHandModel toPlayer { get; set; }
    public bool newTurn { get; set; }
    /// <summary>Thời gian một lượt (mili giây)</summary>
    public int turnTime { get; set; }
}
