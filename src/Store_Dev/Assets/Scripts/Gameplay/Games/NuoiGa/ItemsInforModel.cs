/// <summary>
/// Hai dạng dùng chung một kiểu: thông tin một loại ô (id và các mức thưởng trong awards, lúc vào phòng),
/// và kết quả một lượt quay (FINISH: các dòng thắng trong awards, mã dự thưởng nhận được, tiền của người chơi).
/// </summary>
public class ItemsInforModel
{
    public byte id { get; set; }
    public AwadsModel[] awards { get; set; }
    public string[] lotteryCodes { get; set; }
    public FinishPlayerModel player { get; set; }
}
