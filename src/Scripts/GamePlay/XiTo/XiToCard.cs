/// <summary>
/// Quân bài Xì Tố: như quân Tiến lên; mã 100 là lá úp (lá tẩy của người khác, chưa biết mặt).
/// </summary>
public class XiToCard : TLMNCard
{
    /// <summary>
    /// Khoảng cách giữa các lá trên tay: 45 khi chơi 5 lá, 30 khi chơi 7 lá (đặt khi đồng bộ bàn)
    /// </summary>
    public static float KHOANG_CACH = 45f;

    /// <summary>
    /// Đặt mã quân bài; lá úp (mã ngoài 0..51) giữ mặt sau khi hiện lên bàn
    /// </summary>
    public void SetID(byte id)
    {
        InitCard(id, id < 52 ? ESide.Side_0 : ESide.Side_1);
    }
}
