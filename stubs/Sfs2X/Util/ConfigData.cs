// Stand-in for the SmartFox client library's ConfigData (library not available here): where to connect and which zone.
// No socket is opened: the server is the in-process GameServer, whatever the host.
namespace Sfs2X.Util
{
    public class ConfigData
    {
        public ConfigData()
        {
            Host = "127.0.0.1";
            Port = 9933;
        }

        public string Host { get; set; }

        public int Port { get; set; }

        public string Zone { get; set; }
    }
}
