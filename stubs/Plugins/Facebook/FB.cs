// Stand-in for the Facebook SDK for Unity (Facebook.Unity.FB; no Facebook here): Init completes a frame later;
// nobody is ever signed in, so IsLoggedIn stays false and requests and shares call back a frame later with an error.
using System;
using System.Collections.Generic;

namespace Facebook.Unity
{
    public delegate void InitDelegate();

    public delegate void HideUnityDelegate(bool isUnityShown);

    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public static class FB
    {
        const string NotLoggedIn = "User is not logged in";

        public static bool IsInitialized { get; private set; }

        public static bool IsLoggedIn
        {
            get { return false; }
        }

        public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null, string authResponse = null)
        {
            NativeAnswers.NextFrame(() =>
            {
                IsInitialized = true;
                if (onInitComplete != null)
                {
                    onInitComplete();
                }
            });
        }

        /// <summary>
        /// Has an empty body here, while the Facebook SDK's LogOut ends the current session.
        /// </summary>
        public static void LogOut()
        {
        }

        /// <summary>
        /// Here the permissions are ignored, no dialog opens, and Cancelled stays false, whereas
        /// the SDK reports a user's cancel through Cancelled.
        /// </summary>
        public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            Answer(callback, new FacebookResult("User cancelled login"));
        }

        public static void AppRequest(string message, IEnumerable<object> actions, IEnumerable<object> filters, IEnumerable<string> excludeIds,
            int? maxRecipients, string data, string title, FacebookDelegate<IAppRequestResult> callback)
        {
            Answer(callback, new FacebookResult(NotLoggedIn));
        }

        public static void FeedShare(string toId, Uri link, string linkName, string linkCaption, string linkDescription, Uri picture,
            string mediaSource, FacebookDelegate<IShareResult> callback)
        {
            Answer(callback, new FacebookResult(NotLoggedIn));
        }

        static void Answer<T>(FacebookDelegate<T> callback, T result) where T : IResult
        {
            if (callback != null)
            {
                NativeAnswers.NextFrame(() => callback(result));
            }
        }
    }
}
