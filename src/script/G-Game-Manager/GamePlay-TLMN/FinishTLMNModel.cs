using Sfs2X.Util;

/// <summary>
/// Kết thúc ván Tiến lên / Sâm (FINISH): kiểu thắng, người thắng / thua, kết quả từng người và các lá đánh cuối.
/// </summary>
public class FinishTLMNModel
{
    /// <summary>Kiểu kết thúc ("Thắng trắng", "Đền làng thối 2"...)</summary>
    public string finishType { get; set; }
    public string winner { get; set; }
    public string[] winners { get; set; }
    public string loser { get; set; }
    /// <summary>Người phải đền (Sâm)</summary>
    public string denBaoPlayer { get; set; }
    /// <summary>Loại thắng trắng (tứ quý 2, sảnh rồng...)</summary>
    public string thangTrangType { get; set; }
    public ResultTLMN result { get; set; } = new ResultTLMN();
    /// <summary>Các lá đánh cuối cùng</summary>
    public ByteArray cards { get; set; }
    /// <summary>Người đánh các lá cuối cùng</summary>
    public PlayerHandModel lastPlayer { get; set; }
    /// <summary>Thời gian chờ ván mới (mili giây)</summary>
    public int time { get; set; }
}
