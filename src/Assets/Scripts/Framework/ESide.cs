/// <summary>
/// Vị trí ngồi trên bàn chơi, tính từ người chơi hiện tại (Side_0). Các view lấy ghế theo (int)mSide - 1.
/// </summary>
public enum ESide
{
    Side_0 = 1,
    Side_1 = 2,
    Side_2 = 3,
    Side_3 = 4,
    Side_4 = 5,
    Side_5 = 6,
    Side_6 = 7,
    Side_7 = 8,
    Side_8 = 9
}
