// Stand-in for the SmartFox client library's SFSEvent (library not available here): the event types the game listens to.
// NetworkEngine registers a listener for every public static field by reflection.
using System.Collections;

namespace Sfs2X.Core
{
    public class SFSEvent : BaseEvent
    {
        public static readonly string CONNECTION = "connection";
        public static readonly string CONNECTION_LOST = "connectionLost";
        public static readonly string CONNECTION_RETRY = "connectionRetry";
        public static readonly string CONNECTION_RESUME = "connectionResume";
        public static readonly string SOCKET_ERROR = "socketError";
        public static readonly string LOGIN = "login";
        public static readonly string LOGIN_ERROR = "loginError";
        public static readonly string LOGOUT = "logout";
        public static readonly string ROOM_JOIN = "roomJoin";
        public static readonly string ROOM_JOIN_ERROR = "roomJoinError";
        public static readonly string USER_ENTER_ROOM = "userEnterRoom";
        public static readonly string USER_EXIT_ROOM = "userExitRoom";
        public static readonly string PUBLIC_MESSAGE = "publicMessage";
        public static readonly string EXTENSION_RESPONSE = "extensionResponse";
        public static readonly string PING_PONG = "pingPong";

        public SFSEvent(string type, IDictionary args) : base(type, args)
        {
        }

        public SFSEvent(string type) : base(type)
        {
        }
    }
}
