public class ActionBocBai : ActionBase
{
    public ActionBocBai()
    {
        this.command = Fields.REQUEST.GAMEPLAY;//command game binh, 
        this.action = Fields.REQUEST.ATION_BOCBAI;//action bắt bài
    }
    /// <summary>
    /// The constructor does not set cards, so they stay null until assigned.
    /// </summary>
    public byte[] cards { get; set; }
}
