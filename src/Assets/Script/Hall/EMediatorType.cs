/// <summary>
/// Id mediator của các màn.
/// </summary>
public enum EMediatorType : uint
{
    hall = 2,
    lobby = 3
}
