// Stand-in for the SmartFox client library's buddy list requests (library not available here).
// The stand-in server has no buddy list service: these are recorded only.
namespace Sfs2X.Requests.Buddylist
{
    public class InitBuddyListRequest : IRequest
    {
    }

    public class AddBuddyRequest : IRequest
    {
        public AddBuddyRequest(string buddyName)
        {
            BuddyName = buddyName;
        }

        public string BuddyName { get; private set; }
    }

    public class RemoveBuddyRequest : IRequest
    {
        public RemoveBuddyRequest(string buddyName)
        {
            BuddyName = buddyName;
        }

        public string BuddyName { get; private set; }
    }
}
