// Stand-in for the SmartFox client library's protocol layer (library not available here): instead of encoding a request
// for the socket, it writes the one line the in-process stand-in server records for it (GameServer.TakeSent).
using Sfs2X.Entities;
using Sfs2X.Requests;
using Sfs2X.Requests.Buddylist;
using Sfs2X.Requests.MMO;

namespace Sfs2X.Protocol
{
    internal static class RequestWriter
    {
        // zone: the zone the request goes to (used by LoginRequest); lastJoined: the client's last joined room.
        public static string Write(IRequest request, string zone, Room lastJoined)
        {
            if (request is ExtensionRequest)
            {
                ExtensionRequest r = (ExtensionRequest)request;
                return "ExtensionRequest " + r.ExtCmd + " " + r.Parameters.ToJson() + RoomPart(r.Room);
            }
            if (request is LoginRequest)
            {
                LoginRequest r = (LoginRequest)request;
                return "LoginRequest user=" + r.UserName
                    + (string.IsNullOrEmpty(r.Password) ? "" : " pass=" + r.Password)
                    + " zone=" + zone
                    + (r.Parameters == null ? "" : " params=" + r.Parameters.ToJson());
            }
            if (request is JoinRoomRequest)
            {
                JoinRoomRequest r = (JoinRoomRequest)request;
                object room = r.RoomIdOrName is Room ? ((Room)r.RoomIdOrName).Id : r.RoomIdOrName;
                return "JoinRoomRequest room=" + room
                    + (string.IsNullOrEmpty(r.Password) ? "" : " pass=" + r.Password)
                    + (r.RoomIdToLeave.HasValue ? " leave=" + r.RoomIdToLeave.Value : "");
            }
            if (request is LeaveRoomRequest)
            {
                Room room = ((LeaveRoomRequest)request).Room ?? lastJoined;
                return "LeaveRoomRequest room=" + (room == null ? "none" : room.Id.ToString());
            }
            if (request is PublicMessageRequest) return "PublicMessageRequest message=" + ((PublicMessageRequest)request).Message + RoomPart(lastJoined);
            if (request is AddBuddyRequest) return "AddBuddyRequest name=" + ((AddBuddyRequest)request).BuddyName;
            if (request is RemoveBuddyRequest) return "RemoveBuddyRequest name=" + ((RemoveBuddyRequest)request).BuddyName;
            if (request is SetUserPositionRequest)
            {
                SetUserPositionRequest r = (SetUserPositionRequest)request;
                return "SetUserPositionRequest pos=" + r.Position + RoomPart(r.Room);
            }
            // Any request type not matched above is recorded by its class name alone, without the
            // fields that the library would send with it.
            return request.GetType().Name;
        }

        private static string RoomPart(Room room)
        {
            return room == null ? "" : " room=" + room.Id;
        }
    }
}
