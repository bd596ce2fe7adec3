// Stand-in for the SmartFox client library's User and SFSUser (library not available here).
using System.Collections.Generic;
using Sfs2X.Entities.Variables;

namespace Sfs2X.Entities
{
    public interface User
    {
        int Id { get; }
        string Name { get; }
        // True for a user logged in through a SmartFox client of this process (false for the other players the server adds).
        bool IsItMe { get; }
        UserVariable GetVariable(string name);
        bool ContainsVariable(string name);
    }

    public class SFSUser : User
    {
        private readonly Dictionary<string, UserVariable> variables = new Dictionary<string, UserVariable>();

        public SFSUser(int id, string name) : this(id, name, false)
        {
        }

        public SFSUser(int id, string name, bool isItMe)
        {
            Id = id;
            Name = name;
            IsItMe = isItMe;
        }

        public int Id { get; private set; }

        public string Name { get; private set; }

        public bool IsItMe { get; private set; }

        public UserVariable GetVariable(string name)
        {
            UserVariable v;
            return variables.TryGetValue(name, out v) ? v : null;
        }

        public bool ContainsVariable(string name)
        {
            return variables.ContainsKey(name);
        }

        public void SetVariable(UserVariable variable)
        {
            variables[variable.Name] = variable;
        }

        public override string ToString()
        {
            return "[User: " + Name + ", Id: " + Id + "]";
        }
    }
}
