using UnityEngine;

public class BuyMoneyJoindTableRequest : ActionBase {
    public BuyMoneyJoindTableRequest(long _money)
    {
        this.command = (byte)eProtocals.GAME_ELEMEMT;
        this.action = (byte)ActionGamePoker.BUY_PRIVATE_MONEY;
        this.money = _money;
    }
    public long money { get; set; }
}
