using UnityEngine;

/// <summary>
/// Transform của một đối tượng UI là RectTransform.
/// </summary>
public static class TransformExtension
{
    public static RectTransform rectTransform(this Transform transform)
    {
        return transform as RectTransform;
    }
}
