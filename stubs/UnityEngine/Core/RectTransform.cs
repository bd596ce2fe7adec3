// Stand-in for UnityEngine's RectTransform (engine not available here): anchors, pivot, sizeDelta and
// anchoredPosition as stored values; rect computed from them and the parent's rect. Every GameObject here has one.
namespace UnityEngine
{
    public sealed class RectTransform : Transform
    {
        public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);

        public Vector2 anchoredPosition
        {
            get { return new Vector2(localPosition.x, localPosition.y); }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }

        Vector2 ParentSize
        {
            get
            {
                var p = parent as RectTransform;
                return p != null ? p.rect.size : Vector2.zero;
            }
        }

        public Rect rect
        {
            get
            {
                Vector2 size = Vector2.Scale(ParentSize, anchorMax - anchorMin) + sizeDelta;
                return new Rect(-pivot.x * size.x, -pivot.y * size.y, size.x, size.y);
            }
        }
    }
}
