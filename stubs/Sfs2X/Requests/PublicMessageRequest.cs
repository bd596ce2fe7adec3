// Stand-in for the SmartFox client library's PublicMessageRequest (library not available here): a chat line to the
// users of the last joined room.
namespace Sfs2X.Requests
{
    public class PublicMessageRequest : IRequest
    {
        public PublicMessageRequest(string message)
        {
            Message = message;
        }

        public string Message { get; private set; }
    }
}
