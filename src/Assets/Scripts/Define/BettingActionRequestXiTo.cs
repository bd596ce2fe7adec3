public class BettingActionRequestXiTo : ActionBase
{
    public BettingActionRequestXiTo(byte _bet)
    {
        this.command = 20;
        this.action = _bet;
    }
}    
