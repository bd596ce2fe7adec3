using Sfs2X.Util;

/// <summary>
/// Kết quả ván Xóc Đĩa / Bầu Cua / Roulette: các mặt (dices), các cửa thắng (potWin, một cửa có thể lặp lại
/// theo số mặt trùng ở Bầu Cua), thời gian, tiền của từng người chơi và của nhà cái.
/// </summary>
public class FinishXocDiaModel
{
    public ByteArray dices { get; set; }
    public ByteArray potWin { get; set; }
    public float time { get; set; }
    public FinishPlayerModel[] players { get; set; }
    public FinishPlayerModel banker { get; set; }
}
