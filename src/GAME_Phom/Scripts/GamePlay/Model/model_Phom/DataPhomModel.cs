using Sfs2X.Util;

/// <summary>
/// Phần data của các lệnh Phỏm: thông tin bàn (cập nhật game), hành động vừa xảy ra (gameplay),
/// những gì người tới lượt được làm (inTurnData) và kết quả ván (kết thúc).
/// </summary>
public class DataPhomModel
{
    // Bàn
    public string currency { get; set; }
    public long betting { get; set; }
    public bool acceptUTron { get; set; }
    public byte gameState { get; set; }
    public long time { get; set; }                  // mili giây
    public string dealer { get; set; }

    // Hành động
    public byte action { get; set; }
    public string userName { get; set; }
    public byte card { get; set; }
    public ByteArray cards { get; set; }
    public ByteArray[] phomList { get; set; }

    // Ăn bài
    public string targetPlayer { get; set; }
    public string sourcePlayer { get; set; }
    public long money { get; set; }
    public bool isTaiLuot { get; set; }
    public string taiLuotPlayer { get; set; }

    // Trong lượt
    public bool canTake { get; set; }
    public bool canU { get; set; }
    public PlayerPhomModel[] sendablePhomList { get; set; }

    // Kết thúc
    public string uType { get; set; }
    public ResultsPhomModel result { get; set; }

    public PhomGameState GetGameState()
    {
        return (PhomGameState)gameState;
    }

    /// <summary>
    /// Người phải đền Ù, null nếu không có
    /// </summary>
    public string GetNamePlayerUDen()
    {
        if (result == null || result.actions == null)
        {
            return null;
        }
        foreach (ActionsResultPhomModel action in result.actions)
        {
            if (action.GetActionFinish() == ActionFinishPhom.AFP_DenTrang)
            {
                return action.sourcePlayer;
            }
        }
        return null;
    }
}
