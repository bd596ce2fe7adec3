/// <summary>
/// Một khoản trả tiền cuối ván Phỏm: sourcePlayer trả targetPlayer moneyExchange vì action.
/// </summary>
public class ActionsResultPhomModel
{
    public int action { get; set; }
    public string sourcePlayer { get; set; }
    public string targetPlayer { get; set; }
    public long moneyExchange { get; set; }

    public ActionFinishPhom GetActionFinish()
    {
        return (ActionFinishPhom)action;
    }
}
