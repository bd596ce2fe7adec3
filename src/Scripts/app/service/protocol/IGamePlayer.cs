/// <summary>
/// Empty class with only a parameterless constructor and no members.
/// </summary>
public class IGamePlayer
{
    public IGamePlayer()
    {
    }
}
