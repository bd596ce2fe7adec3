/// <summary>
/// Server endpoint whose getAddress joins host and port as "host:port".
/// </summary>
public class ApiServerModel
{
    public string host { get; set; }
    public string port { get; set; }

    public string getAddress()
    {
        return host + ":" + port;
    }
}
