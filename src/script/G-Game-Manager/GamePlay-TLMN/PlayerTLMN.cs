/*
 * Holds one seat at the card table: the side it is drawn on, the user info, the hand (empty at
 * construction, never null), and the turn, state, slot and point values that other code sets.
 * isMaster has a protected setter, and in this class SetMaster only ever turns it on.
 */
using System.Collections.Generic;

/// <summary>
/// Người chơi ở bàn bài (Tiến lên, Sâm, Poker, Xì tố)
/// </summary>
public class PlayerTLMN : IPlayer
{
    public PlayerTLMN(ESide side, UserInfo info)
    {
        mSide = side;
        playerInfo = info;
        playerCards = new List<ICard>();
    }

    public UserInfo playerInfo { get; protected set; }
    public List<ICard> playerCards { get; set; }
    public bool inTurn { get; set; }
    public int playerState { get; set; }
    public int slotServer { get; set; }
    public bool isMaster { get; protected set; }
    public ESide mSide { get; protected set; }
    public int point { get; set; }

    public virtual void SetMaster()
    {
        isMaster = true;
    }
}
