/// <summary>
/// So một chi Mậu Binh: bài của chi đó của từng người, các lần ăn chi và thời gian hiển thị (ms).
/// </summary>
public class SoSanhChiModel
{
    public SummaryMauBinh[] players { get; set; }
    public SoSanhChiAction[] actions { get; set; }
    public long time { get; set; }
}
