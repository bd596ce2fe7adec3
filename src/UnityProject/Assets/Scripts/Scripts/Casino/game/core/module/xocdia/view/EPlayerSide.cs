/// <summary>
/// Chỗ đặc biệt ở bàn Xóc Đĩa / Bầu Cua / Roulette: ghế nhà cái, khác mọi ghế Side_0..Side_8.
/// </summary>
public static class EPlayerSide
{
    public const ESide MASSTER_SIDE = (ESide)0;
}
