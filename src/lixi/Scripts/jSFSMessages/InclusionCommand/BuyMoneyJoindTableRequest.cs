/*
 * Gameplay request with action BUY_PRIVATE_MONEY, carrying the money amount given to the
 * constructor.
 */
using UnityEngine;

public class BuyMoneyJoindTableRequest : ActionBase {
    public BuyMoneyJoindTableRequest(long _money)
    {
        this.command = Fields.REQUEST.GAMEPLAY;
        this.action = (byte)ActionGamePoker.BUY_PRIVATE_MONEY;
        this.money = _money;
    }
    public long money { get; set; }
}
