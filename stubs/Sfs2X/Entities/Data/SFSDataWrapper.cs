// Stand-in for the SmartFox client library's SFSDataWrapper (library not available here): one typed value (Type is an SFSDataType as int).
namespace Sfs2X.Entities.Data
{
    public class SFSDataWrapper
    {
        public SFSDataWrapper(int type, object data)
        {
            Type = type;
            Data = data;
        }

        public SFSDataWrapper(SFSDataType type, object data) : this((int)type, data)
        {
        }

        public int Type { get; private set; }

        public object Data { get; private set; }
    }
}
