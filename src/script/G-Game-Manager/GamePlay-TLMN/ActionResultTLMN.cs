/// <summary>
/// Một hành động trong kết quả ván (mã action, người gây ra, người chịu, mô tả).
/// </summary>
public class ActionResultTLMN
{
    public int action { get; set; }
    public string sourcePlayer { get; set; }
    public string targetPlayer { get; set; }
    public string description { get; set; }
}
