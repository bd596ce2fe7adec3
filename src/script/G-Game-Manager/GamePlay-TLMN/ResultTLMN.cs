/// <summary>
/// Kết quả ván Tiến lên / Sâm: tổng kết từng người chơi và các hành động (thắng trắng, chặn Sâm, đền...).
/// </summary>
public class ResultTLMN
{
    public SummaryTLMN[] summary { get; set; } = new SummaryTLMN[0];
    public ActionResultTLMN[] actions { get; set; } = new ActionResultTLMN[0];
}
