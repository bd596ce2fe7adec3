/// <summary>
/// Gameplay request naming a pot: the one-argument constructor fixes action 4, and the two-argument
/// one takes the action from the caller.
/// </summary>
public class MasterCancelRequest : ActionBase
{
    public MasterCancelRequest(byte _port)
    {
        this.command = Fields.REQUEST.GAMEPLAY;
        this.action = 4;
        this.pot = _port;
    }


    public MasterCancelRequest(byte _port, byte _action)
    {
        this.command = Fields.REQUEST.GAMEPLAY;
        this.action = _action;
        this.pot = _port;
    }
    public byte pot { get; set; }
}
