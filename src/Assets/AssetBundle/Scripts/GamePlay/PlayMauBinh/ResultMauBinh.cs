/// <summary>
/// Kết quả ván Mậu Binh: tổng kết của từng người.
/// </summary>
public class ResultMauBinh
{
    public SummaryMauBinh[] summary { get; set; }
}
