/// <summary>
/// Một phần thưởng: của một dòng thắng (pot, awardType, ratio), của một hộp quà (id, awardType, ratio),
/// hoặc một mức thưởng của một loại ô (number ô trùng x ratio).
/// </summary>
public class AwadsModel
{
    public byte id { get; set; }
    public int number { get; set; }
    public int ratio { get; set; }
    public byte pot { get; set; }
    public byte awardType { get; set; }
}
