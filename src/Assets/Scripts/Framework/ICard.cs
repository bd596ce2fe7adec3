using UnityEngine;

/// <summary>
/// Một quân bài. Mã quân bài: rank = id / 4, chất = id % 4.
/// </summary>
public interface ICard
{
    byte cardId { get; }
    GameObject gameObj { get; }
    CardState state { get; }

    void InitCard(byte id, ESide side);
    void ChangeState(CardState newState);
    int getRank();

    /// <summary>
    /// Tạo GameObject của quân bài từ prefab, đặt vào parent tại position với scale và rotation
    /// </summary>
    void OnInstanceCard(GameObject prefab, Transform parent, Vector3 position, Vector3 scale, Quaternion rotation);

    /// <summary>
    /// Chia bài: đưa quân bài về parent, chạy tới position trong time giây sau delay giây; index là thứ tự quân bài
    /// </summary>
    void OnMoveCard(Transform parent, Vector3 position, float time, float delay, int index);

    /// <summary>
    /// Đánh bài: quân thứ index trong total quân xếp quanh position
    /// </summary>
    void OnDisCard(int index, Vector3 position, int total);

    /// <summary>
    /// Lật bài: chạy tới localPosition, quay về rotation, hiện mặt quân bài id
    /// </summary>
    void OnShowCard(Vector3 localPosition, Vector3 rotation, float time, float delay, int id);

    /// <summary>
    /// Lật quân bài id lên tại position: quay trong time giây sau delay giây
    /// </summary>
    void RotateCard(Vector3 position, float time, float delay, int id);
}
