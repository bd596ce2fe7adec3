// Stand-in for the SmartFox client library's ClientDisconnectionReason (library not available here):
// the "reason" of a CONNECTION_LOST event.
namespace Sfs2X.Util
{
    public static class ClientDisconnectionReason
    {
        public static readonly string IDLE = "idle";
        public static readonly string KICK = "kick";
        public static readonly string BAN = "ban";
        public static readonly string MANUAL = "manual";
        public static readonly string UNKNOWN = "unknown";
    }
}
