using Newtonsoft.Json;

public class DiscardAction:ActionBase
{
    public DiscardAction(byte[] _cards)
    {
        // Same gameplay command as the other card actions; only the action code differs.
        this.command  = Fields.REQUEST.GAMEPLAY;//command game binh, 
        this.action = Fields.REQUEST.ACTION_DISCARD; //action bỏ lượt
        this.cards = _cards;
    }
    public byte[] cards { get; set; }
}
