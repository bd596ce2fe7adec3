/// <summary>
/// Plain property bag describing one running message; it holds data only and has no behaviour.
/// </summary>
public class RunningMessageModel
{
    public string targetId { get; set; }
    public string content { get; set; }
    public string target { get; set; }
    public string messageType { get; set; }
    public string displayType { get; set; }
    public int number { get; set; }
    public bool isIngame { get; set; }
}
