/// <summary>
/// Mạng xã hội dùng để đăng nhập.
/// </summary>
public enum SocialType
{
    Facebook,
    Google
}
