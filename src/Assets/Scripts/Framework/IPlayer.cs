/// <summary>
/// Một người chơi trong phòng.
/// </summary>
public interface IPlayer
{
    UserInfo playerInfo { get; }
}
