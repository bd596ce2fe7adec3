// Stand-in for the SmartFox client library's ExtensionRequest (library not available here): a command to the server's game extension.
using Sfs2X.Entities;
using Sfs2X.Entities.Data;

namespace Sfs2X.Requests
{
    public class ExtensionRequest : IRequest
    {
        public ExtensionRequest(string extCmd, ISFSObject parameters, Room room)
        {
            ExtCmd = extCmd;
            Parameters = parameters ?? new SFSObject();
            Room = room;
        }

        public ExtensionRequest(string extCmd, ISFSObject parameters) : this(extCmd, parameters, null)
        {
        }

        public string ExtCmd { get; private set; }

        public ISFSObject Parameters { get; private set; }

        public Room Room { get; private set; }
    }
}
