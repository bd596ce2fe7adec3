/// <summary>
/// Một người được chia bài: tên và số lá trên tay.
/// </summary>
public class PlayerHandModel
{
    public string userName { get; set; }
    public int handSize { get; set; }
    public byte state { get; set; }     // trạng thái người chơi khi tới lượt (Liêng, Xì Tố, TLMN)
    public bool isBaoSam { get; set; }   // đã báo Sâm (Sâm: toPlayer khi làm mới)
}
