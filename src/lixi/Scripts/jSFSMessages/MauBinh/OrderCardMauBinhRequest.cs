/*
 * Gameplay request with action ORDER_CARD_MAUBINH that sends a card byte array together with an
 * isFinish flag.
 */
using Newtonsoft.Json;

public class OrderCardMauBinhRequest : ActionBase
{
    public OrderCardMauBinhRequest(byte[] _cards, bool _isFinish)
    {
        this.command = Fields.REQUEST.GAMEPLAY;//command game binh, 
        this.action = Fields.REQUEST.ORDER_CARD_MAUBINH;// action sắp bài
        this.cards = _cards;
        this.isFinish = _isFinish;
    }

    public byte[] cards { get; set; }
    public bool isFinish { get; set; }
}
