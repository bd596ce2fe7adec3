/// <summary>
/// Đồng bộ bàn Xì Tố: data {gameType (0 = 5 lá, còn lại 7 lá), currency, time, betting}, alldata {players}.
/// </summary>
public class UpdateDataXiToModel
{
    public Data data { get; set; }
    public DataPokerModel alldata { get; set; }
}
