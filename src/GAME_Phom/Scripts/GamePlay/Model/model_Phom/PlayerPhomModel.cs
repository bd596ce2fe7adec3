using Sfs2X.Util;

/// <summary>
/// Một người chơi trong bàn Phỏm do server gửi (allData.players, player khi vào phòng).
/// Trong sendablePhomList: phỏm của userName mà lá card gửi được vào (cards là các lá của phỏm đó).
/// </summary>
public class PlayerPhomModel
{
    public string userName { get; set; }
    public string displayName { get; set; }
    public string avatar { get; set; }
    public long money { get; set; }
    public int slot { get; set; }
    public byte state { get; set; }
    public bool isMaster { get; set; }
    public int rank { get; set; }

    public int handSize { get; set; }
    public ByteArray cards { get; set; }                            // Bài trên tay (chỉ có với chính mình)
    public ByteArray trash { get; set; } = new ByteArray();         // Bài đã đánh
    public ByteArray takenCards { get; set; } = new ByteArray();    // Bài đã ăn
    public ByteArray[] phomList { get; set; } = new ByteArray[0];   // Các phỏm đã hạ
    public byte card { get; set; }

    public int inTurnState { get; set; }
    public DataPhomModel inTurnData { get; set; }                   // Những gì được làm trong lượt

    public StatePlayerPhom GetState()
    {
        return (StatePlayerPhom)state;
    }

    public InTurnStatePhom GetInTurnState()
    {
        return (InTurnStatePhom)inTurnState;
    }
}
