/// <summary>
/// Thông tin bàn khi vào phòng (UPDATE_GAME): loại tiền, các mức cược theo loại tiền, các loại ô và mức thưởng.
/// Mini Poker đọc các mức cược cùng kiểu này.
/// </summary>
public class UpdateGameNuoiGaModel
{
    public string currency { get; set; }
    public BettingList bettingValues { get; set; }
    public ItemsInforModel[] itemsInfo { get; set; }
}
