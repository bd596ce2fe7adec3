// Stand-in for the SmartFox client library's MMO SetUserPositionRequest (library not available here): recorded only.
using Sfs2X.Entities;
using Sfs2X.Entities.Data;

namespace Sfs2X.Requests.MMO
{
    public class SetUserPositionRequest : IRequest
    {
        public SetUserPositionRequest(Vec3D position, Room room)
        {
            Position = position;
            Room = room;
        }

        public SetUserPositionRequest(Vec3D position) : this(position, null)
        {
        }

        public Vec3D Position { get; private set; }

        public Room Room { get; private set; }
    }
}
