using UnityEngine;

/// <summary>
/// Quân bài Mậu Binh: như quân Tiến lên; khi chia, 13 lá xếp thành 3 hàng (5 / 5 / 3), mỗi lá ở vị trí index trong hàng.
/// </summary>
public class MauBinhCard : TLMNCard
{
    /// <summary>
    /// Đặt mã quân bài (lá của người khác khi lộ ra lúc so bài)
    /// </summary>
    public void SetID(byte id)
    {
        InitCard(id, ESide.Side_0);
    }

    /// <summary>
    /// Chia bài úp cho người khác: chạy tới lá thứ index của hàng bắt đầu ở position (cách nhau space) trong time giây sau delay giây
    /// </summary>
    public void OnMoveCardClose(float time, Vector3 position, float timeDelta, float delay, int index, float space)
    {
        MoveInRow(time, position, delay, index, space);
    }

    /// <summary>
    /// Chia bài của mình: như OnMoveCardClose, lá thứ order của 13 lá, lật mặt lên
    /// </summary>
    public void OnMoveCardWithDelta(float time, Vector3 position, float timeDelta, float delay, int index, float space, int order)
    {
        MoveInRow(time, position, delay, index, space);
        if (gameObj != null)
        {
            gameObj.transform.rotation = Quaternion.identity;
            CardTexture texture = gameObj.GetComponent<CardTexture>();
            if (texture != null)
            {
                texture.SetCard(cardId);
            }
        }
    }

    private void MoveInRow(float time, Vector3 position, float delay, int index, float space)
    {
        if (gameObj == null)
        {
            return;
        }
        Vector3 target = new Vector3(position.x + index * space, position.y, position.z);
        if (time <= 0f && delay <= 0f)
        {
            gameObj.transform.position = target;
            return;
        }
        iTween.MoveTo(gameObj, iTween.Hash("position", target, "time", time, "delay", delay));
    }
}
