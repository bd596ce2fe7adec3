using UnityEngine;

public class BuyMoneyJoindTableRequest : ActionBase {
    public BuyMoneyJoindTableRequest(long _money)
    {
        this.command = Fields.REQUEST.GAMEPLAY;
        this.action = 9;
        this.money = _money;
    }
    public long money { get; set; }
}
