/// <summary>
/// Holds an SMS destination number and message syntax as strings.
/// </summary>
public class TempleSMSModel
{
    public string number { get; set; }
    public string syntax { get; set; }
}
