using Facebook.Unity;
using UnityEngine;

public partial class InviteFriendManager
{
    private void OnLikeFacebook()
    {
        Application.OpenURL(Singleton<GameManager>.Instance.contact.fb_page);
    }
}
