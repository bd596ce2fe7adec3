// Stand-in for the SmartFox client library's SFSBuddyEvent (library not available here): the buddy list event types.
// NetworkEngine registers its buddy listener for every public static field by reflection.
using System.Collections;

namespace Sfs2X.Core
{
    public class SFSBuddyEvent : BaseEvent
    {
        public static readonly string BUDDY_LIST_INIT = "buddyListInit";
        public static readonly string BUDDY_ADD = "buddyAdd";
        public static readonly string BUDDY_REMOVE = "buddyRemove";
        public static readonly string BUDDY_ERROR = "buddyError";
        public static readonly string BUDDY_MESSAGE = "buddyMessage";

        public SFSBuddyEvent(string type, IDictionary args) : base(type, args)
        {
        }
    }
}
