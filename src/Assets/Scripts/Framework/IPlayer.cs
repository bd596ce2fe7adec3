using System.Collections.Generic;

/// <summary>
/// Một người chơi trong phòng.
/// </summary>
public interface IPlayer
{
    UserInfo playerInfo { get; }

    /// <summary>
    /// Các quân bài người chơi đang cầm
    /// </summary>
    List<ICard> playerCards { get; }

    /// <summary>
    /// Đang đến lượt
    /// </summary>
    bool inTurn { get; set; }

    /// <summary>
    /// Trạng thái người chơi do server gửi về
    /// </summary>
    int playerState { get; set; }

    /// <summary>
    /// Vị trí (slot) của người chơi trên server
    /// </summary>
    int slotServer { get; set; }

    /// <summary>
    /// Chủ phòng
    /// </summary>
    bool isMaster { get; }

    void SetMaster();

    /// <summary>
    /// Vị trí ngồi trên bàn (Side_0 là mình)
    /// </summary>
    ESide mSide { get; }

    /// <summary>
    /// Điểm của bài trên tay (Ba Cây, Mậu Binh)
    /// </summary>
    int point { get; set; }
}
