/// <summary>
/// Builds a gameplay-update request whose action byte carries the bet value.
/// </summary>
public class BettingActionRequestXiTo : ActionBase
{
    public BettingActionRequestXiTo(byte _bet)
    {
        this.command = (byte)ECommand.UPDATE_GAMEPLAY;
        this.action = _bet;
    }
}    
