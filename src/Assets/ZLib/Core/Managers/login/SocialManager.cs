using System;
using System.Collections.Generic;
using Facebook.Unity;

/// <summary>
/// Đăng nhập mạng xã hội: trả về (thành công, access token).
/// </summary>
public class SocialManager : Singleton<SocialManager>
{
    public void Login(SocialType type, Action<bool, string> callback)
    {
        switch (type)
        {
            case SocialType.Facebook:
                FB.LogInWithReadPermissions(new List<string> { "public_profile", "email", "user_friends" }, result =>
                {
                    bool success = string.IsNullOrEmpty(result.Error) && !result.Cancelled && result.AccessToken != null;
                    if (!success)
                    {
                        Utility.ShowErrorLog("Facebook login: " + result.Error);
                    }
                    callback(success, success ? result.AccessToken.TokenString : null);
                });
                break;
            default:
                // Bản này không có SDK đăng nhập Google.
                Utility.ShowErrorLog("Login " + type + " is not supported");
                callback(false, null);
                break;
        }
    }
}
