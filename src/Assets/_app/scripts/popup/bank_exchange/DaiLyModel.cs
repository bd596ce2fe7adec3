/// <summary>
/// Plain data holder for one agent: display name, username, phone, address and Facebook link, all
/// strings.
/// </summary>
public class DaiLyModel
{
    public string mobile
    {
        get;
        set;
    }
    public string address
    {
        get;
        set;
    }
    public string fb_url
    {
        get;
        set;
    }
    public string username
    {
        get;
        set;
    }
    public string display_name
    {
        get;
        set;
    }
}
