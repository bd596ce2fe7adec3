/// <summary>
/// Lệnh cập nhật bàn Phỏm (cập nhật game, chia bài, hành động trong ván): data và allData.
/// </summary>
public class UpdateGamePhomModel
{
    public DataPhomModel data { get; set; } = new DataPhomModel();
    public AllDataPhomModel allData { get; set; } = new AllDataPhomModel();

    /// <summary>
    /// Lá bài vừa bốc
    /// </summary>
    public byte GetPickCardCur()
    {
        return data.card;
    }

    /// <summary>
    /// Các lá người chơi đã ăn (rỗng nếu không có)
    /// </summary>
    public byte[] GetTakeCardsWithName(string userName)
    {
        PlayerPhomModel player = allData.GetPlayerModel(userName);
        if (player == null || player.takenCards == null)
        {
            return new byte[0];
        }
        return player.takenCards.Bytes;
    }

    /// <summary>
    /// Những gì người chơi được làm trong lượt của mình, null nếu không có
    /// </summary>
    public DataPhomModel GetDataInTurnWithUserName(string userName)
    {
        PlayerPhomModel player = allData.GetPlayerModel(userName);
        if (player == null)
        {
            return null;
        }
        return player.inTurnData;
    }
}
