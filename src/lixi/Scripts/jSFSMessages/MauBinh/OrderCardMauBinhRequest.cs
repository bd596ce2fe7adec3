using Newtonsoft.Json;

public class OrderCardMauBinhRequest : ActionBase
{
    public OrderCardMauBinhRequest(byte[] _cards, bool _isFinish)
    {
        this.command = 20;//command game binh, 
        this.action = 4;// action sắp bài
        this.cards = _cards;
        this.isFinish = _isFinish;
    }

    public byte[] cards { get; set; }
    public bool isFinish { get; set; }
}
