// Stand-in for the SmartFox client library's LogoutRequest (library not available here).
namespace Sfs2X.Requests
{
    public class LogoutRequest : IRequest
    {
    }
}
