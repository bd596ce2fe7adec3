/// <summary>
/// Lệnh cập nhật bàn chơi (TLMN, Sâm, Mậu Binh, Ba Cây): người chơi, tiền tệ, mức cược và trạng thái ván.
/// </summary>
public class UpdateGameModel
{
    public PlayerModel[] players { get; set; } = new PlayerModel[0];
    public string currency { get; set; }
    public long betting { get; set; }
    public long[] bettingValues { get; set; }   // Các mức cược được chọn (Ba Cây)
    public byte gameType { get; set; }          // Kiểu chơi (Ba Cây: 1 là ăn tất)
    public string gameState { get; set; }
    public long time { get; set; }              // mili giây
}
