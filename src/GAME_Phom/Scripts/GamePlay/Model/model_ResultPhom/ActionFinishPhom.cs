/// <summary>
/// Kết quả cuối ván Phỏm của một người (action trong result.actions của server).
/// </summary>
public enum ActionFinishPhom
{
    AFP_None = 0,
    AFP_VeNhat = 1,         // Về nhất
    AFP_VeNhi = 2,          // Về nhì
    AFP_VeBa = 3,           // Về ba
    AFP_VeBet = 4,          // Về bét
    AFP_Mom = 5,            // Móm (không có phỏm nào)
    AFP_U = 6,              // Thua vì người khác Ù
    AFP_DenTrang = 7,       // Đền Ù: trả thay cả làng
    AFP_An1Cay = 8,         // Bị ăn 1 cây
    AFP_An2Cay = 9,         // Bị ăn 2 cây
    AFP_An3Cay = 10,        // Bị ăn 3 cây
    AFP_AnChot = 11,        // Bị ăn chốt
    AFP_ThuaTinhDiem = 12   // Thua khi tính điểm
}
