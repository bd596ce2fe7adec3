/// <summary>
/// Lệnh của bàn Xì Tố: action (ActionGameXiTo), người chọn lá bài ngửa và lá đó, data của người hành động, allData của bàn.
/// </summary>
public class ActionGameXiToModel
{
    public byte action { get; set; }
    public string userName { get; set; }
    public byte card { get; set; }
    public Data data { get; set; }
    public DataPokerModel allData { get; set; }
}
