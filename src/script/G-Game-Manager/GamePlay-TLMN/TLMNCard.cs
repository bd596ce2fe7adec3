/*
 * Ties a card id to its scene object. InitCard records the id and the side. OnInstanceCard creates
 * the object once, or reuses it, and shows the face only for a known id on Side_0; every other
 * seat sees the back. The move, discard, show and rotate methods then place the object. They tween
 * through iTween unless both time and delay are zero, in which case they snap. OnShowCard and
 * RotateCard store the id even before any object exists. Tapping toggles state between None and
 * Pickup and leaves any other state alone.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Quân bài Tiến lên (dùng cả cho Sâm, Poker, Xì tố, Mini Poker). Mã quân bài: rank = id / 4, chất = id % 4.
/// </summary>
public class TLMNCard : ICard
{
    /// <summary>
    /// Khoảng cách giữa các quân bài khi đánh ra giữa bàn
    /// </summary>
    public const float SPACE_DISCARD = 30f;

    /// <summary>
    /// Stays false until InitCard, OnShowCard or RotateCard runs. It is checked together with side
    /// == Side_0 before a face texture is drawn.
    /// </summary>
    protected bool hasId;
    protected ESide side = ESide.Side_0;

    public byte cardId { get; protected set; }
    public GameObject gameObj { get; protected set; }
    public CardState state { get; protected set; }

    public virtual void InitCard(byte id, ESide side)
    {
        cardId = id;
        this.side = side;
        hasId = true;
        state = CardState.None;
    }

    public virtual void ChangeState(CardState newState)
    {
        state = newState;
    }

    /// <summary>
    /// Integer division groups four ids per rank, so ids 12 through 15 all give 3.
    /// </summary>
    public virtual int getRank()
    {
        return cardId / 4;
    }

    public virtual void OnInstanceCard(GameObject prefab, Transform parent, Vector3 position, Vector3 scale, Quaternion rotation)
    {
        // The tap listener is added only when the object is first instantiated. Calling this again
        // reuses the object without stacking listeners.
        if (gameObj == null)
        {
            gameObj = (GameObject)Object.Instantiate(prefab);
            Button button = gameObj.GetComponent<Button>();
            if (button != null)
            {
                button.onClick.AddListener(OnTap);
            }
        }
        gameObj.SetActive(true);
        // Position and rotation below are world values, applied after reparenting.
        gameObj.transform.SetParent(parent);
        gameObj.transform.position = position;
        gameObj.transform.localScale = scale;
        gameObj.transform.rotation = rotation;
        CardTexture texture = gameObj.GetComponent<CardTexture>();
        if (texture != null)
        {
            if (hasId && side == ESide.Side_0)
            {
                texture.SetCard(cardId);
            }
            else
            {
                texture.SetCardBlack();
            }
        }
    }

    public virtual void OnMoveCard(Transform parent, Vector3 position, float time, float delay, int index)
    {
        if (gameObj == null)
        {
            return;
        }
        gameObj.transform.SetParent(parent);
        // When index is not below childCount, the sibling index is left alone and the card stays
        // last, where SetParent put it.
        if (index < parent.childCount)
        {
            gameObj.transform.SetSiblingIndex(index);
        }
        MoveTo(position, time, delay, false);
        // Only a known id on Side_0 is turned face up. Other cards keep their current rotation and
        // texture.
        if (hasId && side == ESide.Side_0)
        {
            // Bài của mình: lật mặt lên
            gameObj.transform.rotation = Quaternion.identity;
            CardTexture texture = gameObj.GetComponent<CardTexture>();
            if (texture != null)
            {
                texture.SetCard(cardId);
            }
        }
    }

    public virtual void OnDisCard(int index, Vector3 position, int total)
    {
        if (gameObj == null)
        {
            return;
        }
        // Spreads cards symmetrically around position.x. With total 3 the centre is 1, so indexes
        // 0, 1 and 2 land at -30, 0 and +30. With total 4 the centre is 1.5, giving -45, -15, +15
        // and +45.
        Vector3 target = new Vector3(position.x + (index - (total - 1) / 2f) * SPACE_DISCARD, position.y, position.z);
        MoveTo(target, 0.3f, 0f, false);
    }

    public virtual void OnShowCard(Vector3 localPosition, Vector3 rotation, float time, float delay, int id)
    {
        // The id is kept even when there is no object yet.
        cardId = (byte)id;
        hasId = true;
        if (gameObj == null)
        {
            return;
        }
        // Uses local rotation and local position, unlike the other placing methods, which use
        // world coordinates.
        gameObj.transform.localRotation = Quaternion.Euler(rotation);
        CardTexture texture = gameObj.GetComponent<CardTexture>();
        if (texture != null)
        {
            texture.SetCard(cardId);
        }
        MoveTo(localPosition, time, delay, true);
    }

    public virtual void RotateCard(Vector3 position, float time, float delay, int id)
    {
        cardId = (byte)id;
        hasId = true;
        if (gameObj == null)
        {
            return;
        }
        // With no time and no delay, the card snaps into place, turns upright and shows its face
        // at once.
        if (time <= 0f && delay <= 0f)
        {
            gameObj.transform.position = position;
            gameObj.transform.rotation = Quaternion.identity;
            CardTexture texture = gameObj.GetComponent<CardTexture>();
            if (texture != null)
            {
                texture.SetCard(cardId);
            }
            return;
        }
        // The position and rotation tweens share the same time and delay, so the card turns while
        // it travels.
        MoveTo(position, time, delay, false);
        // Quay xong thì CardTexture.SetCard hiện mặt quân bài
        iTween.RotateTo(gameObj, iTween.Hash("rotation", Vector3.zero, "time", time, "delay", delay, "oncomplete", "SetCard", "oncompleteparams", cardId));
    }

    /// <summary>
    /// Chạm vào quân bài trên tay: chọn / bỏ chọn (CardTexture gửi thông báo sau đó)
    /// </summary>
    private void OnTap()
    {
        // gameObj cannot be null here, because this listener exists only on an instantiated
        // object. Taps are ignored while the texture is disabled or has DisibleClickCard set.
        CardTexture texture = gameObj.GetComponent<CardTexture>();
        if (texture != null && (texture.DisibleClickCard || !texture.enabled))
        {
            return;
        }
        if (state == CardState.Pickup)
        {
            state = CardState.None;
        }
        else if (state == CardState.None)
        {
            state = CardState.Pickup;
        }
    }

    /// <summary>
    /// Callers check gameObj for null first. A zero or negative time with a positive delay still
    /// goes through iTween. The local flag picks localPosition or position for the snap and is
    /// passed as islocal to the tween.
    /// </summary>
    protected void MoveTo(Vector3 target, float time, float delay, bool local)
    {
        if (time <= 0f && delay <= 0f)
        {
            if (local)
            {
                gameObj.transform.localPosition = target;
            }
            else
            {
                gameObj.transform.position = target;
            }
            return;
        }
        iTween.MoveTo(gameObj, iTween.Hash("position", target, "time", time, "delay", delay, "islocal", local));
    }
}
