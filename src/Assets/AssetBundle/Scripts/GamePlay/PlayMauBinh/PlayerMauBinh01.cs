/// <summary>
/// Người chơi Mậu Binh: như người chơi bàn bài, thêm trạng thái xếp bài và kết quả so chi của ván.
/// </summary>
public class PlayerMauBinh01 : PlayerTLMN
{
    public PlayerMauBinh01(ESide side, UserInfo info)
        : base(side, info)
    {
    }

    /// <summary>
    /// Đã báo xếp bài xong
    /// </summary>
    public bool xepBaiXong;
    /// <summary>
    /// Bị binh lủng (chi trên mạnh hơn chi dưới)
    /// </summary>
    public bool isBinhLung;
    /// <summary>
    /// Có mậu thầu trắng (sảnh rồng, 3 thùng, 3 sảnh, lục phé bôn)
    /// </summary>
    public bool isMauThau;
    /// <summary>
    /// Bắt sập hầm người khác
    /// </summary>
    public bool isThangSapHam;
    /// <summary>
    /// Bị sập hầm
    /// </summary>
    public bool isThuaSapHam;
    /// <summary>
    /// Số chi được / mất ở lần so chi đang hiện
    /// </summary>
    public int point;
    /// <summary>
    /// Tổng số chi được / mất trong ván
    /// </summary>
    public int totalPoint;
}
