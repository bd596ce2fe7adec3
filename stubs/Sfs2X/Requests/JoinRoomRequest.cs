// Stand-in for the SmartFox client library's JoinRoomRequest (library not available here): join a room by id or by name.
// RoomIdToLeave: null leaves the last joined room, -1 leaves none, another id leaves that room.
namespace Sfs2X.Requests
{
    public class JoinRoomRequest : IRequest
    {
        public JoinRoomRequest(object id, string pass, int? roomIdToLeave, bool asSpectator)
        {
            RoomIdOrName = id;
            Password = pass;
            RoomIdToLeave = roomIdToLeave;
            AsSpectator = asSpectator;
        }

        public JoinRoomRequest(object id, string pass, int? roomIdToLeave) : this(id, pass, roomIdToLeave, false)
        {
        }

        public JoinRoomRequest(object id, string pass) : this(id, pass, null, false)
        {
        }

        public JoinRoomRequest(object id) : this(id, null, null, false)
        {
        }

        // An int (room id), a string (room name) or a Room.
        public object RoomIdOrName { get; private set; }

        public string Password { get; private set; }

        public int? RoomIdToLeave { get; private set; }

        public bool AsSpectator { get; private set; }
    }
}
