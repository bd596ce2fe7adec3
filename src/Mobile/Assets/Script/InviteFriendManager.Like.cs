/*
 * Liking on Facebook opens an app request for up to 100 recipients, answered through
 * likeFacebookCallback.
 */
using Facebook.Unity;

public partial class InviteFriendManager
{
    private void OnLikeFacebook()
    {
        FB.AppRequest(
        facebookInvite,
        null,
        null,
        null,
        100,
        string.Empty,
        "Syvitia",
        likeFacebookCallback
        );
    }
}
