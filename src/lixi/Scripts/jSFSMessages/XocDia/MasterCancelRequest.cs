public class MasterCancelRequest : ActionBase
{
    public MasterCancelRequest(byte _port)
    {
        this.command = 20;
        this.action = 4;
        this.pot = _port;
    }


    public MasterCancelRequest(byte _port, byte _action)
    {
        this.command = 20;
        this.action = _action;
        this.pot = _port;
    }
    public byte pot { get; set; }
}
