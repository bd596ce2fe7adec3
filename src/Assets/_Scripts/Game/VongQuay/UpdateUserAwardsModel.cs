/// <summary>
/// Người vừa trúng thưởng Vòng Quay (UPDATEGAME action 10).
/// </summary>
public class UpdateUserAwardsModel
{
    public string winner { get; set; }
    public string description { get; set; }
}
