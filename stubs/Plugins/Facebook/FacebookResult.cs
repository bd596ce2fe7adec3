// Stand-in for the Facebook SDK's result types (Facebook.Unity; no Facebook here): the one result this stand-in
// gives, a failed request with its error text, no post, no request id and no recipients.
using System.Collections.Generic;

namespace Facebook.Unity
{
    public interface IResult
    {
        string Error { get; }

        bool Cancelled { get; }
    }

    public interface IAppRequestResult : IResult
    {
        string RequestID { get; }

        IEnumerable<string> To { get; }
    }

    public interface IShareResult : IResult
    {
        string PostId { get; }
    }

    public interface ILoginResult : IResult
    {
        AccessToken AccessToken { get; }
    }

    public class AccessToken
    {
        public string TokenString { get; set; }
    }

    public class FacebookResult : IAppRequestResult, IShareResult, ILoginResult
    {
        public FacebookResult(string error)
        {
            Error = error;
        }

        public string Error { get; private set; }

        public bool Cancelled
        {
            get { return false; }
        }

        public string RequestID
        {
            get { return null; }
        }

        public IEnumerable<string> To
        {
            get { return new string[0]; }
        }

        public string PostId
        {
            get { return null; }
        }

        public AccessToken AccessToken
        {
            get { return null; }
        }
    }
}
