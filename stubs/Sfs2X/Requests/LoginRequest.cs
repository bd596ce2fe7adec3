// Stand-in for the SmartFox client library's LoginRequest (library not available here). An empty zone means the config's zone.
using Sfs2X.Entities.Data;

namespace Sfs2X.Requests
{
    /// <summary>
    /// Only stores the login arguments; unlike the library's request, it builds no message to send.
    /// </summary>
    public class LoginRequest : IRequest
    {
        public LoginRequest(string userName, string password, string zoneName, ISFSObject parameters)
        {
            UserName = userName;
            Password = password;
            ZoneName = zoneName;
            Parameters = parameters;
        }

        public LoginRequest(string userName, string password, string zoneName) : this(userName, password, zoneName, null)
        {
        }

        public LoginRequest(string userName, string password) : this(userName, password, null, null)
        {
        }

        public LoginRequest(string userName) : this(userName, null, null, null)
        {
        }

        public string UserName { get; private set; }

        public string Password { get; private set; }

        public string ZoneName { get; private set; }

        public ISFSObject Parameters { get; private set; }
    }
}
