/// <summary>
/// Đổi lượt (CHANGE_TURN): người tới lượt, thời gian, các hành động được phép, mức cược nhỏ nhất / lớn nhất.
/// </summary>
public class ChangeTurnModel
{
    public Data data { get; set; }
}
