// Stand-in for the SmartFox client library's IRequest (library not available here): what SmartFox.Send takes.
// Each request is handed to the in-process stand-in server (GameServer), which records it and answers as the real one would.
namespace Sfs2X.Requests
{
    public interface IRequest
    {
    }
}
