using System.Collections.Generic;

/// <summary>
/// Kết quả ván vừa xong của người chơi này, cho các cửa sổ kết quả: tiền thắng/thua, số tiền đã đặt ở từng cửa,
/// các mặt ra và toàn bộ kết quả ván.
/// </summary>
public class FinishViewModel
{
    public long moneyFinish { get; set; }
    public Dictionary<byte, long> slotBetting { get; set; }
    public byte[] dices { get; set; }
    public FinishXocDiaModel result { get; set; }
}
