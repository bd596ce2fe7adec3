// Stand-in for UnityEngine.UI's Graphic, Text, Image and RawImage (engine not available here): what they show, as plain state.
using System;
using System.Text.RegularExpressions;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        [SerializeField]
        private Color m_Color = Color.white;

        public virtual Color color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }

        public RectTransform rectTransform
        {
            get { return transform as RectTransform; }
        }

        public virtual void SetNativeSize()
        {
        }
    }

    public class Text : Graphic
    {
        private static readonly Regex RichTag = new Regex("</?(b|i|size|color|material|quad)(=[^>]*)?>", RegexOptions.IgnoreCase);

        [SerializeField]
        private string m_Text = "";
        [SerializeField]
        private Font m_Font;
        [SerializeField]
        private int m_FontSize = 14;
        [SerializeField]
        private bool m_RichText = true;

        public virtual string text
        {
            get { return m_Text; }
            set { m_Text = value ?? ""; }
        }

        public Font font
        {
            get { return m_Font; }
            set { m_Font = value; }
        }

        public int fontSize
        {
            get { return m_FontSize; }
            set { m_FontSize = value; }
        }

        public bool supportRichText
        {
            get { return m_RichText; }
            set { m_RichText = value; }
        }

        // The text as a reader sees it: rich text tags are not shown.
        public string shownText
        {
            get { return m_RichText ? RichTag.Replace(m_Text, "") : m_Text; }
        }

        // No font metrics here: an average glyph is taken as half the font size wide.
        public float preferredWidth
        {
            get
            {
                int longest = 0;
                foreach (string line in shownText.Split('\n'))
                {
                    longest = Math.Max(longest, line.Length);
                }
                return longest * m_FontSize * 0.5f;
            }
        }
    }

    public class Image : Graphic
    {
        [SerializeField]
        private Sprite m_Sprite;
        [SerializeField]
        private float m_FillAmount = 1f;

        public Sprite sprite
        {
            get { return m_Sprite; }
            set { m_Sprite = value; }
        }

        public float fillAmount
        {
            get { return m_FillAmount; }
            set { m_FillAmount = Mathf.Clamp01(value); }
        }

        // Sizes the rect to the sprite's pixel size.
        public override void SetNativeSize()
        {
            RectTransform rt = rectTransform;
            if (m_Sprite != null && rt != null)
            {
                // Unity divides the sprite size by the image's pixels per unit and first sets
                // anchorMax to anchorMin; this stub does neither, so it matches Unity only where
                // that ratio is 1 and the anchors already meet.
                rt.sizeDelta = new Vector2(m_Sprite.rect.width, m_Sprite.rect.height);
            }
        }
    }

    public class RawImage : Graphic
    {
        [SerializeField]
        private Texture m_Texture;

        public Texture texture
        {
            get { return m_Texture; }
            set { m_Texture = value; }
        }

        public override void SetNativeSize()
        {
            RectTransform rt = rectTransform;
            if (m_Texture != null && rt != null)
            {
                // Unity scales the texture size by uvRect and also sets anchorMax to anchorMin;
                // this stub uses the full texture size and leaves the anchors.
                rt.sizeDelta = new Vector2(m_Texture.width, m_Texture.height);
            }
        }
    }
}
