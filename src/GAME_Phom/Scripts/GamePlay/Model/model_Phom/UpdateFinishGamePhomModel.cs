/// <summary>
/// Lệnh kết thúc ván Phỏm: allData (bàn lúc kết thúc) và data {time, uType, result}.
/// </summary>
public class UpdateFinishGamePhomModel
{
    public DataPhomModel data { get; set; } = new DataPhomModel();
    public AllDataPhomModel allData { get; set; } = new AllDataPhomModel();
}
