/// <summary>
/// Request that sets the kick-user command and names the player to kick.
/// </summary>
public class KichUser : ActionBase
{
    public KichUser(string userName)
    {
        this.command = Fields.REQUEST.KICK_USER;
        this.playerKicked = userName;
    }
    public string playerKicked { get; set; }
}
