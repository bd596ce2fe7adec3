using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Một ghế trên bàn chơi: người ngồi (player), tên, tiền, ảnh đại diện, biểu tượng chủ phòng, đồng hồ lượt.
/// Ghế có người thì btnInfo hiện, ghế trống thì btnInvite (mời chơi) hiện.
/// Các bàn (TLMN, Phỏm, Xóc Đĩa, Ba Cây...) kế thừa và thêm phần riêng.
/// </summary>
public class PlayerViewBase : MonoBehaviour
{
    /// <summary>
    /// Người đang ngồi ghế này (null: ghế trống)
    /// </summary>
    public IPlayer player;

    public Button btnInfo;
    public Button btnInvite;
    public Text txtName;
    public Text txtMoney;
    public RawImage imgAvatar;
    /// <summary>
    /// Vòng đếm thời gian lượt chơi
    /// </summary>
    public Image imgCountDown;
    /// <summary>
    /// Vòng đếm thời gian của khung ghế kiểu WP
    /// </summary>
    public Image counDownWP;
    /// <summary>
    /// Biểu tượng chủ phòng
    /// </summary>
    public GameObject master;
    /// <summary>
    /// Khung ghế kiểu WP / kiểu thường
    /// </summary>
    public GameObject isWP;
    public GameObject isElse;

    /// <summary>
    /// Ghế chưa có ai ngồi thì để trống (chỉ hiện nút mời); nút mời xin danh sách người chơi để mời, nút thông tin mở thông tin người ngồi
    /// </summary>
    public virtual void Awake()
    {
        if (btnInvite != null)
        {
            btnInvite.onClick.AddListener(() => NetworkEngine.SendGamePlayExtensionRequest(new GetUserLobby()));
        }
        if (btnInfo != null)
        {
            // The player is read when the button is clicked, not in Awake. The button is only
            // shown while someone is seated.
            btnInfo.onClick.AddListener(() => BuddyItem.OnInfoClick(player.playerInfo.username, false));
        }
        // An empty seat is shown only if SetData has not already set a player.
        if (player == null)
        {
            ShowEmptySeat();
        }
    }

    protected virtual void Update()
    {
    }

    /// <summary>
    /// Người chơi ngồi vào ghế: ghế có người, tên, tiền, ảnh đại diện, chủ phòng
    /// </summary>
    public virtual void SetData(IPlayer data)
    {
        // The player is set before the null check, so SetData(null) clears player but leaves the
        // display as it was. PlayerUp empties the seat.
        player = data;
        if (data == null || data.playerInfo == null)
        {
            return;
        }
        if (btnInfo != null)
        {
            btnInfo.gameObject.SetActive(true);
        }
        if (btnInvite != null)
        {
            btnInvite.gameObject.SetActive(false);
        }
        UserInfo info = data.playerInfo;
        if (txtName != null)
        {
            // An empty displayName falls back to the username.
            txtName.text = string.IsNullOrEmpty(info.displayName) ? info.username : info.displayName;
        }
        if (txtMoney != null)
        {
            txtMoney.text = Utility.Convert.ChipToK(info.money);
        }
        if (master != null)
        {
            master.SetActive(data.isMaster);
        }
        if (imgAvatar != null)
        {
            // A texture already loaded is used first, and the download is only for players without
            // one.
            if (info.avatarTexture != null)
            {
                imgAvatar.texture = info.avatarTexture;
            }
            else if (!string.IsNullOrEmpty(info.avatar))
            {
                ServerWeb.GetImageFromUrl(info.avatar, null, delegate (Texture texture)
                {
                    // Ảnh về muộn: chỉ gắn nếu người đó vẫn ngồi ghế này
                    if (texture != null && imgAvatar != null && player == data)
                    {
                        imgAvatar.texture = texture;
                    }
                });
            }
        }
    }

    /// <summary>
    /// Người chơi rời ghế: ghế trở lại trống
    /// </summary>
    public virtual void PlayerUp()
    {
        // The player is cleared before the display, so a late avatar callback no longer matches
        // and is ignored.
        player = null;
        ShowEmptySeat();
    }

    private void ShowEmptySeat()
    {
        if (btnInfo != null)
        {
            btnInfo.gameObject.SetActive(false);
        }
        if (btnInvite != null)
        {
            btnInvite.gameObject.SetActive(true);
        }
        if (master != null)
        {
            master.SetActive(false);
        }
        if (imgCountDown != null)
        {
            imgCountDown.gameObject.SetActive(false);
        }
        if (txtName != null)
        {
            txtName.text = string.Empty;
        }
        if (txtMoney != null)
        {
            txtMoney.text = string.Empty;
        }
        if (imgAvatar != null)
        {
            imgAvatar.texture = null;
        }
    }
}
