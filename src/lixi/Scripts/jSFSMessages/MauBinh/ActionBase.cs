/// <summary>
/// Base request that holds a command byte and an action byte for derived requests.
/// </summary>
public class ActionBase : RequestBase
{
    public ActionBase()
    {

    }
    public byte command { get; set; }
    public byte action { get; set; }
}
