/*
 * Builds a game-server entry from a Hashtable, copying each known key only when it is present. A
 * missing key leaves its property at the default, which is null for strings and 0 for ports.
 * isCurrent is true only when type is exactly "default".
 */
using System.Collections;

public class ServerGameModel
{
    public ServerGameModel(Hashtable data)
    {
        if (data.Contains("ip_address"))
        {
            serverAddress = data["ip_address"].ToString();
        }

        // Without a "type" key, isCurrent keeps its default of false.
        if (data.Contains("type"))
        {
            type = data["type"].ToString();
            if(type == "default")
            {
                isCurrent = true;
            }
            else
            {
                isCurrent = false;
            }
        }

        if (data.Contains("name"))
        {
            serverName = data["name"].ToString();
        }

        if (data.Contains("port"))
        {
            // int.Parse throws on a non-numeric value such as "80a", so the constructor fails
            // instead of defaulting to 0; the same holds for the other port keys.
            port = int.Parse(data["port"].ToString());
        }

        if (data.Contains("ws_port"))
        {
            ws_port = int.Parse(data["ws_port"].ToString());
        }

        if (data.Contains("zone"))
        {
            serverZone = data["zone"].ToString();
        }

        if (data.Contains("wss_port"))
        {
            wss_port = int.Parse(data["wss_port"].ToString());
        }
        if (data.Contains("wss_host"))
        {
            wss_host = data["wss_host"].ToString();
        }
        if(data.Contains("ws_host"))
        {
            ws_host = data["ws_host"].ToString();
        }
    }

    public bool isCurrent { get; set; }
    public string serverAddress { get; set; }
    public string serverZone { get; set; }
    public string type { get; set; }
    public string serverName { get; set; }
    public int port { get; set; }
    public int ws_port { get; set; }
    public int wss_port { get; set; }
    public string wss_host { get; set; }
    public string ws_host { get; set;}
}
