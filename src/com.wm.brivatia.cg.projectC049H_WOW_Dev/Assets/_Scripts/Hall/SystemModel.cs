/// <summary>
/// Holds the build version and other system-wide text values, including short and long names for IP
/// and Xu.
/// </summary>
public class SystemModel
{
    public string cp { get; set; }
    public string game { get; set; }
    public string buildVersion { get; set; }
    public string currentNameIP { get; set; }
    public string currentNameXu { get; set; }
    public string currentLongNameIP { get; set; }
    public string currentLongNameXu { get; set; }
}
