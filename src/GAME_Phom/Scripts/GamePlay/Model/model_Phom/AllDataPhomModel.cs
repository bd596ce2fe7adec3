/// <summary>
/// Toàn cảnh bàn Phỏm (allData): người chơi, số lá còn trong nọc, thời gian lượt và trạng thái ván.
/// </summary>
public class AllDataPhomModel
{
    public PlayerPhomModel[] players { get; set; } = new PlayerPhomModel[0];
    public int nNocCards { get; set; }
    public long time { get; set; }                  // mili giây
    public byte gameState { get; set; }

    public PhomGameState GetGameState()
    {
        return (PhomGameState)gameState;
    }

    public PlayerPhomModel GetPlayerModel(string userName)
    {
        foreach (PlayerPhomModel player in players)
        {
            if (player.userName == userName)
            {
                return player;
            }
        }
        return null;
    }

    /// <summary>
    /// Người về hạng rank, null nếu không có
    /// </summary>
    public string GetUserNameWithRank(int rank)
    {
        foreach (PlayerPhomModel player in players)
        {
            if (player.rank == rank)
            {
                return player.userName;
            }
        }
        return null;
    }
}
