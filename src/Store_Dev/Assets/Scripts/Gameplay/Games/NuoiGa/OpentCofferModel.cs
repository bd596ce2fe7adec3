/// <summary>
/// Kết quả mở hộp quà (TURN action 2): phần thưởng của từng hộp đã mở và tổng.
/// </summary>
public class OpentCofferModel
{
    public AwadsModel[] results { get; set; }
    public CofferSummaryModel summary { get; set; }
}
