/// <summary>
/// Request with only a command byte, which the empty constructor leaves at zero.
/// </summary>
public class StartGameRequest : RequestBase
{
    public StartGameRequest()
    {
    }


    public byte command { get; set; }
}
