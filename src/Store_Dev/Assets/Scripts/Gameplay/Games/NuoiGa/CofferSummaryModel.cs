using System.Collections.Generic;

/// <summary>
/// Tổng những gì một lần mở hộp quà mang lại: tiền và các mã dự thưởng.
/// </summary>
public class CofferSummaryModel
{
    public long moneyExchange { get; set; }
    public List<string> lotteryCodes { get; set; }
}
