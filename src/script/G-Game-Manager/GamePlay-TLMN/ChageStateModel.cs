/// <summary>
/// Đổi vòng cược (CHANGE_STATE): bài chung đã lật và trạng thái ván.
/// </summary>
public class ChageStateModel
{
    public DataPokerModel data { get; set; }
}
