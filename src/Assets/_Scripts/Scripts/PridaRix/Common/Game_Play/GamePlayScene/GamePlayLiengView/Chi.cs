/// <summary>
/// Loại bộ bài của một chi Mậu Binh (ChiMauBinh.GetResult), từ yếu tới mạnh; số là chỉ số ảnh trong sprChi.
/// Từ LucPheBon là các bộ mậu thầu trắng của cả 13 lá; None: không có gì đặc biệt, BinhLung: chi trên mạnh hơn chi dưới.
/// </summary>
public enum Chi
{
    MauThau = 0,
    Doi = 1,
    Thu = 2,
    Sam = 3,
    Sanh = 4,
    Thung = 5,
    CuLu = 6,
    TuQuy = 7,
    ThungPhaSanh = 8,
    LucPheBon = 9,
    BaCaiSanh = 10,
    BaCaiThung = 11,
    SanhRong = 12,
    None = 13,
    BinhLung = 14
}
