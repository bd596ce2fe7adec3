// Stand-in for the SmartFox game server (no server here; a game's server is not rebuilt): it runs in process, has no
// game logic, and answers what the SmartFox server itself answers - CONNECTION, LOGIN, LOGOUT, ROOM_JOIN (the room made on
// first use), USER_EXIT_ROOM, CONNECTION_LOST, PUBLIC_MESSAGE (a chat line, to the room's users). Every request a client
// sends is recorded as one line (TakeSent).
// Tests and the start drive it: Send for the game extension's responses, Raise for other events, JoinRoom for
// server-side joins, UserEnter/UserExit for other players.
using System.Collections;
using System.Collections.Generic;
using Sfs2X.Core;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using Sfs2X.Protocol;
using Sfs2X.Requests;
using Sfs2X.Util;

namespace Sfs2X
{
    public static class GameServer
    {
        private static readonly object sync = new object();
        private static readonly List<SmartFox> clients = new List<SmartFox>();
        private static readonly Dictionary<int, SFSRoom> rooms = new Dictionary<int, SFSRoom>();
        private static readonly List<string> sent = new List<string>();
        private static int nextUserId = 1;

        // While true, Connect answers CONNECTION {success: false}.
        public static bool Down { get; set; }

        // While set, LoginRequest answers LOGIN_ERROR {errorMessage: LoginError} (as a zone's login extension refusing).
        public static string LoginError { get; set; }

        // Makes a room (or renames/regroups the one with that id) before any client joins it.
        public static Room CreateRoom(int id, string name, string groupId, bool isGame = false)
        {
            lock (sync)
            {
                SFSRoom room;
                if (!rooms.TryGetValue(id, out room)) rooms[id] = room = new SFSRoom(id, name, groupId);
                room.Name = name;
                room.GroupId = groupId;
                room.IsGame = isGame;
                return room;
            }
        }

        public static Room GetRoom(int id)
        {
            lock (sync)
            {
                SFSRoom room;
                return rooms.TryGetValue(id, out room) ? room : null;
            }
        }

        // The game extension's response to every connected client: EXTENSION_RESPONSE {cmd, params (from json), room}.
        // room is the client's last joined room, if any.
        public static void Send(string cmd, string json)
        {
            SendTo(cmd, json, null);
        }

        // The same, from the extension of the room with this id (made on first use).
        public static void Send(string cmd, string json, int roomId)
        {
            lock (sync)
            {
                SendTo(cmd, json, RoomById(roomId));
            }
        }

        private static void SendTo(string cmd, string json, Room room)
        {
            lock (sync)
            {
                foreach (SmartFox client in clients.ToArray())
                {
                    Hashtable args = new Hashtable();
                    args["cmd"] = cmd;
                    args["params"] = string.IsNullOrEmpty(json) ? new SFSObject() : SFSObject.NewFromJsonData(json);
                    Room source = room ?? client.LastJoinedRoom;
                    if (source != null) args["room"] = source;
                    client.Dispatch(new SFSEvent(SFSEvent.EXTENSION_RESPONSE, args));
                }
            }
        }

        // Any event, with these params, to every connected client. CONNECTION_LOST also drops the connections
        // (params "reason" defaults to "unknown").
        public static void Raise(string eventType, IDictionary parameters)
        {
            lock (sync)
            {
                foreach (SmartFox client in clients.ToArray())
                {
                    Hashtable args = parameters == null ? new Hashtable() : new Hashtable(parameters);
                    if (eventType == SFSEvent.CONNECTION_LOST)
                    {
                        Drop(client, (args["reason"] as string) ?? ClientDisconnectionReason.UNKNOWN);
                    }
                    else
                    {
                        client.Dispatch(new SFSEvent(eventType, args));
                    }
                }
            }
        }

        // A server-side join (what the game extension does on a "join table" command): every logged-in client joins the room.
        public static void JoinRoom(int roomId)
        {
            lock (sync)
            {
                SFSRoom room = RoomById(roomId);
                foreach (SmartFox client in clients.ToArray())
                {
                    if (client.MySelf != null) Join(client, room, -1);
                }
            }
        }

        // Another player enters the room: USER_ENTER_ROOM {room, user} to the clients in it.
        public static User UserEnter(int roomId, string userName)
        {
            lock (sync)
            {
                SFSRoom room = RoomById(roomId);
                User user = room.GetUserByName(userName);
                if (user != null) return user;
                user = new SFSUser(nextUserId++, userName, false);
                room.AddUser(user);
                Notify(room, SFSEvent.USER_ENTER_ROOM, room, user, null);
                return user;
            }
        }

        // Another player leaves the room: USER_EXIT_ROOM {room, user} to the clients in it.
        public static void UserExit(int roomId, string userName)
        {
            lock (sync)
            {
                SFSRoom room = RoomById(roomId);
                User user = room.GetUserByName(userName);
                if (user == null) return;
                Notify(room, SFSEvent.USER_EXIT_ROOM, room, user, null);
                room.RemoveUser(user);
            }
        }

        // Returns and forgets the requests recorded so far, one line each, e.g.
        // "ExtensionRequest pluginRequest {"command":12} room=5", "LoginRequest user=bob zone=Game", "JoinRoomRequest room=5 leave=-1".
        public static List<string> TakeSent()
        {
            lock (sync)
            {
                List<string> result = new List<string>(sent);
                sent.Clear();
                return result;
            }
        }

        // A fresh server: no rooms, nothing recorded, connected clients dropped without an event.
        public static void Reset()
        {
            lock (sync)
            {
                SmartFox[] dropped = clients.ToArray();
                clients.Clear();
                foreach (SmartFox client in dropped) ClearSession(client);
                rooms.Clear();
                sent.Clear();
                nextUserId = 1;
                Down = false;
                LoginError = null;
            }
        }

        internal static void Connect(SmartFox client)
        {
            lock (sync)
            {
                Hashtable args = new Hashtable();
                if (Down)
                {
                    args["success"] = false;
                    args["errorMessage"] = "Connection refused: the server is down";
                }
                else
                {
                    client.IsConnected = true;
                    clients.Add(client);
                    args["success"] = true;
                }
                client.Dispatch(new SFSEvent(SFSEvent.CONNECTION, args));
            }
        }

        // The connection ends (Disconnect, or the server drops it): the user leaves its rooms; CONNECTION_LOST {reason}.
        internal static void Drop(SmartFox client, string reason)
        {
            lock (sync)
            {
                if (!clients.Remove(client)) return;
                LeaveAll(client);
                ClearSession(client);
                Hashtable args = new Hashtable();
                args["reason"] = reason;
                client.Dispatch(new SFSEvent(SFSEvent.CONNECTION_LOST, args));
            }
        }

        internal static void Receive(SmartFox client, IRequest request)
        {
            lock (sync)
            {
                string zone = request is LoginRequest && !string.IsNullOrEmpty(((LoginRequest)request).ZoneName)
                    ? ((LoginRequest)request).ZoneName
                    : (client.Config == null ? null : client.Config.Zone);
                sent.Add(RequestWriter.Write(request, zone, client.LastJoinedRoom));

                if (request is LoginRequest) Login(client, (LoginRequest)request, zone);
                else if (request is LogoutRequest) Logout(client);
                else if (request is JoinRoomRequest) JoinRequested(client, (JoinRoomRequest)request);
                else if (request is LeaveRoomRequest)
                {
                    Room room = ((LeaveRoomRequest)request).Room ?? client.LastJoinedRoom;
                    if (room != null && client.JoinedRooms.Contains(room)) Leave(client, room);
                }
                else if (request is PublicMessageRequest && client.LastJoinedRoom != null)
                {
                    foreach (SmartFox user in clients)
                    {
                        if (!user.JoinedRooms.Contains(client.LastJoinedRoom)) continue;
                        Hashtable args = new Hashtable();
                        args["room"] = client.LastJoinedRoom;
                        args["sender"] = client.MySelf;
                        args["message"] = ((PublicMessageRequest)request).Message;
                        user.Dispatch(new SFSEvent(SFSEvent.PUBLIC_MESSAGE, args));
                    }
                }
            }
        }

        private static void Login(SmartFox client, LoginRequest request, string zone)
        {
            string error = client.MySelf != null ? "You are already logged in" : LoginError;
            if (error != null)
            {
                Hashtable err = new Hashtable();
                err["errorMessage"] = error;
                client.Dispatch(new SFSEvent(SFSEvent.LOGIN_ERROR, err));
                return;
            }
            int id = nextUserId++;
            string name = string.IsNullOrEmpty(request.UserName) ? "Guest#" + id : request.UserName;
            client.MySelf = new SFSUser(id, name, true);
            client.CurrentZone = zone;
            Hashtable args = new Hashtable();
            args["user"] = client.MySelf;
            args["data"] = new SFSObject();
            client.Dispatch(new SFSEvent(SFSEvent.LOGIN, args));
        }

        private static void Logout(SmartFox client)
        {
            if (client.MySelf == null) return;
            string zone = client.CurrentZone;
            LeaveAll(client);
            ClearSession(client);
            Hashtable args = new Hashtable();
            args["zoneName"] = zone;
            client.Dispatch(new SFSEvent(SFSEvent.LOGOUT, args));
        }

        private static void JoinRequested(SmartFox client, JoinRoomRequest request)
        {
            SFSRoom room;
            object target = request.RoomIdOrName is Room ? ((Room)request.RoomIdOrName).Id : request.RoomIdOrName;
            if (target is string) room = RoomByName((string)target);
            else room = RoomById(System.Convert.ToInt32(target), "Hall");
            Join(client, room, request.RoomIdToLeave);
        }

        // ROOM_JOIN {room} to the client, USER_ENTER_ROOM to the others in the room; then the room to leave is left.
        private static void Join(SmartFox client, SFSRoom room, int? roomIdToLeave)
        {
            string error = client.MySelf == null ? "You must be logged in to join a Room"
                : client.JoinedRooms.Contains(room) ? "You are already joined in Room: " + room.Name
                : null;
            if (error != null)
            {
                Hashtable err = new Hashtable();
                err["errorMessage"] = error;
                client.Dispatch(new SFSEvent(SFSEvent.ROOM_JOIN_ERROR, err));
                return;
            }
            Room toLeave = roomIdToLeave == null ? client.LastJoinedRoom
                : client.JoinedRooms.Find(r => r.Id == roomIdToLeave.Value);

            room.AddUser(client.MySelf);
            client.JoinedRooms.Add(room);
            client.LastJoinedRoom = room;
            Hashtable args = new Hashtable();
            args["room"] = room;
            client.Dispatch(new SFSEvent(SFSEvent.ROOM_JOIN, args));
            Notify(room, SFSEvent.USER_ENTER_ROOM, room, client.MySelf, client);

            if (toLeave != null && toLeave != room) Leave(client, toLeave);
        }

        // USER_EXIT_ROOM {room, user} to every client in the room, the leaving one included.
        private static void Leave(SmartFox client, Room room)
        {
            Notify(room, SFSEvent.USER_EXIT_ROOM, room, client.MySelf, null);
            ((SFSRoom)room).RemoveUser(client.MySelf);
            client.JoinedRooms.Remove(room);
            if (client.LastJoinedRoom == room) client.LastJoinedRoom = null;
        }

        // The user leaves all its rooms; the other clients in them get USER_EXIT_ROOM.
        private static void LeaveAll(SmartFox client)
        {
            foreach (Room room in client.JoinedRooms.ToArray())
            {
                ((SFSRoom)room).RemoveUser(client.MySelf);
                Notify(room, SFSEvent.USER_EXIT_ROOM, room, client.MySelf, client);
            }
        }

        private static void ClearSession(SmartFox client)
        {
            client.MySelf = null;
            client.LastJoinedRoom = null;
            client.JoinedRooms.Clear();
            client.CurrentZone = null;
            if (!clients.Contains(client)) client.IsConnected = false;
        }

        private static void Notify(Room room, string eventType, Room eventRoom, User user, SmartFox except)
        {
            foreach (SmartFox client in clients)
            {
                if (client == except || !client.JoinedRooms.Contains(room)) continue;
                Hashtable args = new Hashtable();
                args["room"] = eventRoom;
                args["user"] = user;
                client.Dispatch(new SFSEvent(eventType, args));
            }
        }

        // A room made on first use: a lobby (group "Hall", as the real server's) when the client asks to join it.
        private static SFSRoom RoomById(int id, string groupId = "default")
        {
            SFSRoom room;
            if (!rooms.TryGetValue(id, out room)) rooms[id] = room = new SFSRoom(id, "Room" + id, groupId);
            return room;
        }

        private static SFSRoom RoomByName(string name)
        {
            foreach (SFSRoom r in rooms.Values)
            {
                if (r.Name == name) return r;
            }
            int id = 1;
            while (rooms.ContainsKey(id)) id++;
            SFSRoom room = new SFSRoom(id, name, name);
            rooms[id] = room;
            return room;
        }
    }
}
