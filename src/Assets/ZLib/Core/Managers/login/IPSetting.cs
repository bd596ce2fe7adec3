using UnityEngine;

/// <summary>
/// Thông tin nền tảng gửi lên web API.
/// </summary>
public class IPSetting : ManagerSingleton<IPSetting>
{
    public string GetPlatform
    {
        get
        {
            switch (Application.platform)
            {
                case RuntimePlatform.Android:
                    return "android";
                case RuntimePlatform.IPhonePlayer:
                    return "ios";
                default:
                    return "web";
            }
        }
    }
}
