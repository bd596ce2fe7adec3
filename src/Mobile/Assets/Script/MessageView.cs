using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Hộp thư "ui_mail": khung gửi thư (người nhận, tiêu đề, nội dung).
/// </summary>
public class MessageView : PopupBase
{
    public GameObject loading;
    public GameObject uiGuiThu;
    public InputField txtNguoiNhan;
    public InputField txtTieuDe;
    public InputField txtNoiDung;
    public Button btnSearchFriend;
    public Button btnHuongDan;

    // mở từ chỗ khác để gửi thư: không tải danh sách thư
    public bool not_load_message;

    public override string uiName
    {
        get
        {
            return UIWindow.MESSAGE_UI;
        }
    }

    public void ShowUiGuiThu(string userName, string title, string content)
    {
        uiGuiThu.SetActive(true);
        txtNguoiNhan.text = userName;
        txtTieuDe.text = title;
        txtNoiDung.text = content;
    }
}
