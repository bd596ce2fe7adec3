/// <summary>
/// Thông tin Vòng Quay (UPDATEGAME có "awards"): giá một lượt quay và các phần thưởng.
/// </summary>
public class UpdateDataVongQuayModel
{
    public long betting { get; set; }
    public AwardsVongQuay[] awards { get; set; }
}
