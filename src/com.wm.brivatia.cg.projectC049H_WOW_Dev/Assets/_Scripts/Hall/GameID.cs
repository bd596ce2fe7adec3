/// <summary>
/// Mã các game mà bàn cược mở cửa sổ chọn kiểu chơi.
/// </summary>
public enum GameID
{
    POKER = 18,
    PHOM = 19,
    XITO = 23
}
