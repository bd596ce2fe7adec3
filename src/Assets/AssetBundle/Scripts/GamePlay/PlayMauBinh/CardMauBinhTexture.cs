using MVC.entrance.gate;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Hình quân bài Mậu Binh trên tay mình: chạm để chọn (nhô lên), chạm lá thứ hai thì hai lá đổi chỗ; kéo một lá thả lên
/// lá khác cũng đổi chỗ. Đổi chỗ xong gửi EGamePlayNotify.SwapCard {id1, id2} để màn chơi đổi hai lá trong bài.
/// </summary>
public class CardMauBinhTexture : CardTexture, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    const float PICK_SCALE = 1.1f;
    const float TIME_SWAP = 0.2f;

    bool canActive;
    bool isClick;
    bool isDrag;
    int indexSiblingBegin;
    Vector3 posBegin;
    Vector3 scaleBegin = Vector3.one;

    public override void Start()
    {
        Button button = GetComponent<Button>();
        if (button != null)
        {
            button.onClick.AddListener(OnTap);
        }
    }

    /// <summary>Có cho chạm / kéo lá bài không</summary>
    public void SetCanActive(bool active)
    {
        canActive = active;
    }

    public bool IsClick()
    {
        return isClick;
    }

    public void IsClick(bool click)
    {
        isClick = click;
    }

    public bool IsDrag()
    {
        return isDrag;
    }

    public int GetIndexSiblingBegin()
    {
        return indexSiblingBegin;
    }

    public void SetIndexSiblingBegin(int index)
    {
        indexSiblingBegin = index;
    }

    /// <summary>Lá thôi bị kéo, trở lại màu thường</summary>
    public void RevertState()
    {
        isDrag = false;
        SetColor(Color.white);
    }

    public void RevertLocalScale()
    {
        transform.localScale = scaleBegin;
    }

    /// <summary>Lá về trạng thái thường khi các chi được xếp / lộ ra</summary>
    public void SetEffectShowCard()
    {
        isClick = false;
        isDrag = false;
        RevertLocalScale();
        SetColor(Color.white);
    }

    /// <summary>Chạm lá thứ hai khi lá này đang chọn: hai lá đổi chỗ, báo màn chơi</summary>
    public void OnSwapOtherObjectWhenClick(GameObject other)
    {
        CardMauBinhTexture card = other.GetComponent<CardMauBinhTexture>();
        SwapPlaces(other, TIME_SWAP);
        isClick = false;
        RevertLocalScale();
        if (card != null)
        {
            card.isClick = false;
            card.RevertLocalScale();
        }
        Gate.instance.sendNotification((uint)EGamePlayNotify.SwapCard, new object[] { cardValue, card != null ? card.cardValue : (byte)0 });
    }

    /// <summary>Màn chơi tự xếp chi: hai lá đổi chỗ (không báo lại)</summary>
    public void OnSwapWhenShowCardResult(GameObject other)
    {
        SwapPlaces(other, 0f);
    }

    /// <summary>Bài úp của người khác tự xếp: hai lá đổi chỗ trong time giây</summary>
    public void OnSwapOtherObjectInOpposite(GameObject other, float time)
    {
        SwapPlaces(other, time);
    }

    /// <summary>Lật lá bài id của người khác lúc so chi (lá thứ j của chi index)</summary>
    public void OnShowCard(byte id, int j, int index)
    {
        transform.rotation = Quaternion.identity;
        SetCard(id);
    }

    /// <summary>Xếp lá thứ indexcard (12..0) của 13 lá thành ba hàng 5 / 5 / 3 bắt đầu ở (posx, posy)</summary>
    public void MoveCardResult(float time, float delay, float posx, float posy, int indexcard, float spaceX, float spaceY)
    {
        Vector3 target = new Vector3(posx + (indexcard % 5) * spaceX, posy - (indexcard / 5) * spaceY, 0f);
        iTween.MoveTo(gameObject, iTween.Hash("position", target, "time", time, "delay", delay, "islocal", true));
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        if (!canActive)
        {
            return;
        }
        isDrag = true;
        posBegin = transform.localPosition;
        indexSiblingBegin = transform.GetSiblingIndex();
        transform.SetAsLastSibling();
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (isDrag)
        {
            transform.position = eventData.position;
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        OnEndDrag();
    }

    /// <summary>Thả lá đang kéo: lên lá gần nhất thì hai lá đổi chỗ, không thì lá về chỗ cũ</summary>
    public void OnEndDrag()
    {
        if (!isDrag || !canActive)
        {
            return;
        }
        isDrag = false;
        transform.SetSiblingIndex(indexSiblingBegin);
        CardMauBinhTexture target = null;
        float best = float.MaxValue;
        foreach (Transform t in transform.parent)
        {
            CardMauBinhTexture card = t.GetComponent<CardMauBinhTexture>();
            float d = card == null || card == this ? float.MaxValue : Vector3.Distance(t.localPosition, transform.localPosition);
            if (d < best)
            {
                best = d;
                target = card;
            }
        }
        transform.localPosition = posBegin;
        if (target != null && best < Vector3.Distance(posBegin, target.transform.localPosition))
        {
            OnSwapOtherObjectWhenClick(target.gameObject);
        }
    }

    // Chạm: chọn / bỏ chọn (lá chọn nhô lên)
    void OnTap()
    {
        if (!canActive || DisibleClickCard)
        {
            return;
        }
        isClick = !isClick;
        if (isClick)
        {
            indexSiblingBegin = transform.GetSiblingIndex();
            scaleBegin = transform.localScale;
            transform.localScale = scaleBegin * PICK_SCALE;
        }
        else
        {
            RevertLocalScale();
        }
    }

    void SwapPlaces(GameObject other, float time)
    {
        Vector3 mine = transform.localPosition;
        Vector3 theirs = other.transform.localPosition;
        int mySibling = transform.GetSiblingIndex();
        transform.SetSiblingIndex(other.transform.GetSiblingIndex());
        other.transform.SetSiblingIndex(mySibling);
        if (time <= 0f)
        {
            transform.localPosition = theirs;
            other.transform.localPosition = mine;
            return;
        }
        iTween.MoveTo(gameObject, iTween.Hash("position", theirs, "time", time, "islocal", true));
        iTween.MoveTo(other, iTween.Hash("position", mine, "time", time, "islocal", true));
    }

    void SetColor(Color color)
    {
        Image image = GetComponent<Image>();
        if (image != null)
        {
            image.color = color;
        }
    }
}
