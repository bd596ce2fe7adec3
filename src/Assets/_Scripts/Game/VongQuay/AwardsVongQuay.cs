/// <summary>
/// Một ô phần thưởng của Vòng Quay: id là số ô (1..8).
/// </summary>
public class AwardsVongQuay
{
    public int id { get; set; }
    public string description { get; set; }
    public string image { get; set; }
}
