using MVC.entrance.gate;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Hình một quân bài (gắn trên prefab quân bài): mặt bài theo mã, nền, chọn / hạ quân bài.
/// Chạm vào quân bài gửi thông báo chọn bài (ID.ON_CARD_CLICK) kèm mã quân bài.
/// </summary>
public class CardTexture : MonoBehaviour
{
    /// <summary>
    /// Độ cao quân bài nhô lên khi được chọn
    /// </summary>
    public const float PICK_HEIGHT = 30f;

    /// <summary>
    /// Mặt các quân bài, theo mã quân bài (0..51)
    /// </summary>
    public Sprite[] cardSprites;
    /// <summary>
    /// Mặt sau quân bài
    /// </summary>
    public Sprite backSprite;
    /// <summary>
    /// Nền quân bài (đổi màu khi làm nổi / làm tối)
    /// </summary>
    public GameObject backgroundCard;
    /// <summary>
    /// Hình lớn của lá J/Q/K (Phỏm làm mờ nó cùng lá bài)
    /// </summary>
    public GameObject bigJQKTexture;
    /// <summary>
    /// Mã quân bài đang hiện
    /// </summary>
    public byte cardValue;
    /// <summary>
    /// Không cho chạm chọn quân bài (bài đã đánh, bài người khác)
    /// </summary>
    public bool DisibleClickCard;

    private bool isPicked;

    public virtual void Start()
    {
        Button button = GetComponent<Button>();
        if (button != null)
        {
            button.onClick.AddListener(OnClickCard);
        }
    }

    private void OnClickCard()
    {
        if (DisibleClickCard || !enabled)
        {
            return;
        }
        Gate.instance.sendNotification((uint)ID.ON_CARD_CLICK, cardValue);
    }

    public void SetCard(byte id)
    {
        cardValue = id;
        Image img = GetComponent<Image>();
        if (img != null && cardSprites != null && id < cardSprites.Length)
        {
            img.sprite = cardSprites[id];
        }
    }

    /// <summary>
    /// Hiện mặt quân bài id (mã bài dạng số nguyên)
    /// </summary>
    public void SetCard(int id)
    {
        SetCard((byte)id);
    }

    public void SetCardBlack()
    {
        Image img = GetComponent<Image>();
        if (img != null)
        {
            img.sprite = backSprite;
        }
    }

    public void OnPickCard(bool pick)
    {
        if (pick == isPicked)
        {
            return;
        }
        isPicked = pick;
        Vector3 pos = transform.localPosition;
        pos.y += pick ? PICK_HEIGHT : -PICK_HEIGHT;
        transform.localPosition = pos;
    }

    public void DownCard()
    {
        OnPickCard(false);
    }
}
