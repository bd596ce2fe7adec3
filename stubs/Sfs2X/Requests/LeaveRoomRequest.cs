// Stand-in for the SmartFox client library's LeaveRoomRequest (library not available here). No room means the last joined one.
using Sfs2X.Entities;

namespace Sfs2X.Requests
{
    public class LeaveRoomRequest : IRequest
    {
        public LeaveRoomRequest(Room room)
        {
            Room = room;
        }

        public LeaveRoomRequest() : this(null)
        {
        }

        public Room Room { get; private set; }
    }
}
