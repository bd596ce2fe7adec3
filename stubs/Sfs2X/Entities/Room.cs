// Stand-in for the SmartFox client library's Room and SFSRoom (library not available here).
// The in-process stand-in server and its clients share one SFSRoom per room.
using System.Collections.Generic;
using Sfs2X.Entities.Variables;

namespace Sfs2X.Entities
{
    public interface Room
    {
        int Id { get; }
        string Name { get; }
        string GroupId { get; }
        bool IsGame { get; }
        int MaxUsers { get; }
        int UserCount { get; }
        List<User> UserList { get; }
        User GetUserByName(string name);
        bool ContainsUser(User user);
        RoomVariable GetVariable(string name);
        bool ContainsVariable(string name);
    }

    public class SFSRoom : Room
    {
        private readonly List<User> users = new List<User>();
        private readonly Dictionary<string, RoomVariable> variables = new Dictionary<string, RoomVariable>();

        public SFSRoom(int id, string name, string groupId)
        {
            Id = id;
            Name = name;
            GroupId = groupId;
            MaxUsers = 20;
        }

        public int Id { get; private set; }

        public string Name { get; set; }

        public string GroupId { get; set; }

        public bool IsGame { get; set; }

        public int MaxUsers { get; set; }

        public int UserCount
        {
            get { return users.Count; }
        }

        // A copy: the users in the room now.
        public List<User> UserList
        {
            get { return new List<User>(users); }
        }

        public User GetUserByName(string name)
        {
            return users.Find(u => u.Name == name);
        }

        public bool ContainsUser(User user)
        {
            return users.Contains(user);
        }

        public void AddUser(User user)
        {
            if (!users.Contains(user)) users.Add(user);
        }

        public void RemoveUser(User user)
        {
            users.Remove(user);
        }

        public RoomVariable GetVariable(string name)
        {
            RoomVariable v;
            return variables.TryGetValue(name, out v) ? v : null;
        }

        public bool ContainsVariable(string name)
        {
            return variables.ContainsKey(name);
        }

        public void SetVariable(RoomVariable variable)
        {
            variables[variable.Name] = variable;
        }

        public override string ToString()
        {
            return "[Room: " + Name + ", Id: " + Id + ", GroupId: " + GroupId + "]";
        }
    }
}
