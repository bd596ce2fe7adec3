/// <summary>
/// Trạng thái một quân bài trên tay
/// </summary>
public enum CardState
{
    None,
    Pickup,
    DisCard
}
