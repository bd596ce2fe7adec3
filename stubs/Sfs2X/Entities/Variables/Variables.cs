// Stand-in for the SmartFox client library's Room and User variables (library not available here): named values on a room or user.
namespace Sfs2X.Entities.Variables
{
    public interface RoomVariable
    {
        string Name { get; }
        object Value { get; }
    }

    public interface UserVariable
    {
        string Name { get; }
        object Value { get; }
    }

    public class SFSRoomVariable : RoomVariable
    {
        public SFSRoomVariable(string name, object value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; private set; }

        public object Value { get; private set; }
    }

    public class SFSUserVariable : UserVariable
    {
        public SFSUserVariable(string name, object value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; private set; }

        public object Value { get; private set; }
    }
}
