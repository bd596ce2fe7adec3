// Stand-in for UnityEngine.UI's GridLayoutGroup and ContentSizeFitter (engine not available here).
// Their settings are plain state; a group places its active children again when they or its settings have changed
// (checked on each late update, as Unity rebuilds a layout marked dirty).
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class LayoutGroup : UIBehaviour
    {
        // Children that take part in the layout: the active ones.
        protected List<RectTransform> rectChildren
        {
            get
            {
                List<RectTransform> list = new List<RectTransform>();
                for (int i = 0; i < transform.childCount; i++)
                {
                    RectTransform rt = transform.GetChild(i) as RectTransform;
                    // A LayoutElement's ignoreLayout is not checked here, unlike Unity, which
                    // leaves such children out of the layout.
                    if (rt != null && rt.gameObject.activeSelf)
                    {
                        list.Add(rt);
                    }
                }
                return list;
            }
        }

        [NonSerialized, NotCopied]
        private int placed;

        protected override void OnEnable()
        {
            base.OnEnable();
            placed = 0;
            LateUpdate();
        }

        protected virtual void LateUpdate()
        {
            int state = LayoutState();
            if (state != placed)
            {
                SetLayout();
                placed = LayoutState();
            }
        }

        // Changes when the children taking part, their sizes or the group's settings change.
        protected virtual int LayoutState()
        {
            int h = 17;
            foreach (RectTransform rt in rectChildren)
            {
                h = HashCode.Combine(h, rt.GetInstanceID(), rt.sizeDelta);
            }
            return h == 0 ? 1 : h;
        }

        // Places the children (local positions from the group's top left corner).
        protected abstract void SetLayout();
    }

    public class GridLayoutGroup : LayoutGroup
    {
        public enum Constraint
        {
            Flexible,
            FixedColumnCount,
            FixedRowCount
        }

        [SerializeField]
        private Vector2 m_CellSize = new Vector2(100f, 100f);
        [SerializeField]
        private Vector2 m_Spacing = Vector2.zero;
        [SerializeField]
        private Constraint m_Constraint = Constraint.Flexible;
        [SerializeField]
        private int m_ConstraintCount = 2;

        public Vector2 cellSize
        {
            get { return m_CellSize; }
            set { m_CellSize = value; }
        }

        public Vector2 spacing
        {
            get { return m_Spacing; }
            set { m_Spacing = value; }
        }

        public Constraint constraint
        {
            get { return m_Constraint; }
            set { m_Constraint = value; }
        }

        public int constraintCount
        {
            get { return m_ConstraintCount; }
            set { m_ConstraintCount = Mathf.Max(1, value); }
        }

        // Cells per row: fixed, or as many as the group's width holds.
        private int Columns(int count)
        {
            if (m_Constraint == Constraint.FixedColumnCount)
            {
                return m_ConstraintCount;
            }
            if (m_Constraint == Constraint.FixedRowCount)
            {
                return Mathf.Max(1, (count + m_ConstraintCount - 1) / m_ConstraintCount);
            }
            RectTransform self = transform as RectTransform;
            float step = m_CellSize.x + m_Spacing.x;
            if (self == null || step <= 0f)
            {
                return Mathf.Max(1, count);
            }
            // The width here is read from sizeDelta.x with no padding, unlike Unity, which uses
            // the rect's width minus its padding.
            return Mathf.Max(1, Mathf.FloorToInt((self.sizeDelta.x + m_Spacing.x) / step));
        }

        protected override int LayoutState()
        {
            return HashCode.Combine(base.LayoutState(), m_CellSize, m_Spacing, m_Constraint, m_ConstraintCount);
        }

        // Rows from the top left, each cell sized cellSize.
        protected override void SetLayout()
        {
            // Padding, start corner, start axis and child alignment do not exist here, unlike
            // Unity's grid, which applies all four when placing cells.
            List<RectTransform> children = rectChildren;
            int columns = Columns(children.Count);
            for (int i = 0; i < children.Count; i++)
            {
                RectTransform rt = children[i];
                float x = (i % columns) * (m_CellSize.x + m_Spacing.x) + m_CellSize.x / 2f;
                float y = -((i / columns) * (m_CellSize.y + m_Spacing.y) + m_CellSize.y / 2f);
                rt.sizeDelta = m_CellSize;
                rt.localPosition = new Vector3(x, y, rt.localPosition.z);
            }
        }
    }

    /// <summary>
    /// Only the fit modes are kept here and nothing resizes the rect, unlike Unity, which sizes it
    /// to its content's min or preferred size.
    /// </summary>
    public class ContentSizeFitter : UIBehaviour
    {
        public enum FitMode
        {
            Unconstrained,
            MinSize,
            PreferredSize
        }

        [SerializeField]
        protected FitMode m_HorizontalFit = FitMode.Unconstrained;
        [SerializeField]
        protected FitMode m_VerticalFit = FitMode.Unconstrained;

        public FitMode horizontalFit
        {
            get { return m_HorizontalFit; }
            set { m_HorizontalFit = value; }
        }

        public FitMode verticalFit
        {
            get { return m_VerticalFit; }
            set { m_VerticalFit = value; }
        }
    }
}
