/// <summary>
/// Thông tin liên hệ của nhà phát hành (URL_GET_CONTACT_INFO).
/// </summary>
public class ContactModel
{
    /// <summary>
    /// Every field is a plain string and stays null until set.
    /// </summary>
    public string address { get; set; }
    public string mobile { get; set; }
    public string email { get; set; }
    public string fb_page { get; set; }
}
