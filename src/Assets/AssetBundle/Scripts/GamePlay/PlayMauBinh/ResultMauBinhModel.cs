/// <summary>
/// Kết thúc ván Mậu Binh (MSG_CODE_FINISH): kết quả và thời gian chờ ván mới (ms).
/// </summary>
public class ResultMauBinhModel
{
    public ResultMauBinh result { get; set; }
    public long time { get; set; }
}
