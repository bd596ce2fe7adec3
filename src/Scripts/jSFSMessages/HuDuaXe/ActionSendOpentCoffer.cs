/// <summary>
/// Request with command 20 and action 2, carrying a byte id.
/// </summary>
public class ActionSendOpentCoffer : ActionBase
{
    public ActionSendOpentCoffer(byte _id)
    {
        this.command = 20;
        this.action = 2;
        id = _id;
    }
    public byte id { get; set; }
}
