using UnityEngine;

/// <summary>
/// Quân bài Phỏm. Mã quân bài như bài Tiến lên: rank = id / 4, chất = id % 4.
/// Lá trên tay mình nằm thành hàng (PhomUtils.DELTA_X_DEAL_CARD); lá đã đánh, đã hạ, đã ăn xếp sát nhau.
/// </summary>
public class PhomCard : TLMNCard
{
    /// <summary>Lá ăn được / đã ăn của người khác (nằm ở hàng ăn)</summary>
    public bool isOpposite { get; set; }

    /// <summary>Lá đã đánh ra</summary>
    public bool isDanh { get; set; }

    public override void OnInstanceCard(GameObject prefab, Transform parent, Vector3 position, Vector3 scale, Quaternion rotation)
    {
        base.OnInstanceCard(prefab, parent, position, scale, rotation);
        gameObj.name = PhomUtils.NAME_CARD_PHOM;
    }

    /// <summary>Chia cho mình: lá thứ index trong total lá trên tay, úp cho tới khi OpenCard</summary>
    public void MoveCurCardDeal(Transform parent, Vector3 position, int index, int total)
    {
        Move(parent, Row(position, index, total), PhomUtils.TIME_MOVE_CARD_DEAL, index, PhomUtils.SCALE_CUR_CARD);
    }

    /// <summary>Chia cho người khác: úp tại ô bài của họ</summary>
    public void MoveCardDeal(Transform parent, Vector3 position, int index)
    {
        Move(parent, position, PhomUtils.TIME_MOVE_CARD_DEAL, index, PhomUtils.SCALE_CUR_OPPOSITE);
    }

    /// <summary>Lật lá thứ index trên tay mình</summary>
    public void OpenCard(int index)
    {
        if (gameObj == null)
        {
            return;
        }
        gameObj.transform.rotation = Quaternion.identity;
        CardTexture texture = gameObj.GetComponent<CardTexture>();
        if (texture != null)
        {
            texture.SetCard(cardId);
        }
        CardPhomTexture phom = gameObj.GetComponent<CardPhomTexture>();
        if (phom != null)
        {
            phom.idCard = cardId;
        }
    }

    /// <summary>Đánh / hạ / gửi: lá thứ port của hàng bắt đầu ở position</summary>
    public void MoveCardToDanh(Transform parent, Vector3 position, int port)
    {
        Face();
        Move(parent, new Vector3(position.x + PhomUtils.DELTA_X_DEAL_CARD_DANH * port, position.y, position.z), PhomUtils.TIME_MOVE_CARD, port, PhomUtils.SCALE_CUR_OPPOSITE);
    }

    /// <summary>Người khác bốc: lá úp về ô bài của họ</summary>
    public void MoveCard(Transform parent, Vector3 position, int index)
    {
        Move(parent, position, PhomUtils.TIME_MOVE_CARD, index, PhomUtils.SCALE_CUR_OPPOSITE);
    }

    /// <summary>Mình ăn: lá về tay, chỗ thứ port trong total lá</summary>
    public void MoveCardOnAnBai(Transform parent, Vector3 position, int port, int total)
    {
        Face();
        Move(parent, Row(position, port, total), PhomUtils.TIME_MOVE_CARD, port, PhomUtils.SCALE_CUR_CARD);
    }

    /// <summary>Người khác ăn: lá về hàng ăn của họ, chỗ thứ port (dọc hoặc ngang)</summary>
    public void MoveCardOnAnBaiOpposite(Transform parent, Vector3 position, int port, bool isVertical)
    {
        Face();
        Vector3 target = isVertical
            ? new Vector3(position.x, position.y - PhomUtils.DELTA_Y_CARD_TAKE_MINE * port, position.z)
            : new Vector3(position.x + PhomUtils.DELTA_Y_CARD_TAKE_MINE * port, position.y, position.z);
        Move(parent, target, PhomUtils.TIME_MOVE_CARD, port, PhomUtils.SCALE_CUR_OPPOSITE);
    }

    /// <summary>Mình bốc: lá về tay, chỗ thứ index trong total lá</summary>
    public void MoveCardOnBocBai(Transform parent, Vector3 position, int index, int total)
    {
        Move(parent, Row(position, index, total), PhomUtils.TIME_MOVE_CARD, index, PhomUtils.SCALE_CUR_CARD);
    }

    static Vector3 Row(Vector3 position, int index, int total)
    {
        return new Vector3(position.x + PhomUtils.DELTA_X_DEAL_CARD * (index + 0.5f - total / 2f), position.y, position.z);
    }

    void Face()
    {
        if (hasId)
        {
            OpenCard(0);
        }
    }

    void Move(Transform parent, Vector3 target, float time, int index, float scale)
    {
        if (gameObj == null)
        {
            return;
        }
        gameObj.transform.SetParent(parent);
        if (index < parent.childCount)
        {
            gameObj.transform.SetSiblingIndex(index);
        }
        gameObj.transform.localScale = new Vector3(scale, scale, 1f);
        MoveTo(target, time, 0f, false);
    }
}
