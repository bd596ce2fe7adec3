using Newtonsoft.Json;

public class DiscardAction:ActionBase
{
    public DiscardAction(byte[] _cards)
    {
        this.command  = 20;//command game binh, 
        this.action = 0; //action bỏ lượt
        this.cards = _cards;
    }
    public byte[] cards { get; set; }
}
