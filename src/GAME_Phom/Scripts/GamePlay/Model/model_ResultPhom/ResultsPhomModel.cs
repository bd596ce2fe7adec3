using Sfs2X.Util;

/// <summary>
/// Kết quả ván Phỏm: tổng kết từng người (summary) và các khoản trả tiền (actions).
/// </summary>
public class ResultsPhomModel
{
    public SummaryResultPhomModel[] summary { get; set; }
    public ActionsResultPhomModel[] actions { get; set; }

    /// <summary>
    /// Kết quả của người chơi (khoản trả đầu tiên mà người đó là sourcePlayer), AFP_None nếu không có
    /// </summary>
    public ActionFinishPhom GetActionWithName(string userName)
    {
        ActionsResultPhomModel action = GetActionWithUserName(userName);
        if (action == null)
        {
            return ActionFinishPhom.AFP_None;
        }
        return action.GetActionFinish();
    }

    /// <summary>
    /// Khoản trả đầu tiên mà người chơi là sourcePlayer, null nếu không có
    /// </summary>
    public ActionsResultPhomModel GetActionWithUserName(string userName)
    {
        if (actions == null)
        {
            return null;
        }
        foreach (ActionsResultPhomModel action in actions)
        {
            if (action.sourcePlayer == userName)
            {
                return action;
            }
        }
        return null;
    }

    /// <summary>
    /// Bài trên tay người chơi lúc kết thúc (rỗng nếu không có)
    /// </summary>
    public ByteArray GetHandWithUserName(string userName)
    {
        if (summary != null)
        {
            foreach (SummaryResultPhomModel item in summary)
            {
                if (item.userName == userName && item.hand != null)
                {
                    return item.hand;
                }
            }
        }
        return new ByteArray();
    }
}
