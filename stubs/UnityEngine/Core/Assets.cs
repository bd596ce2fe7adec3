// Stand-in for UnityEngine's plain asset types (engine not available here): Sprite, Material,
// Font, as named holders of their values (nothing is drawn or played).
namespace UnityEngine
{
    public sealed class Sprite : Object
    {
        Sprite()
        {
        }

        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Vector2 pivot { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            var s = new Sprite();
            s.texture = texture;
            s.rect = rect;
            s.pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height);
            s.name = texture != null ? texture.name : "";
            return s;
        }
    }

    public class Material : Object
    {
        public Material()
        {
        }

        public Material(Material source)
        {
            color = source.color;
            mainTexture = source.mainTexture;
        }

        public Color color { get; set; } = Color.white;
        public Texture mainTexture { get; set; }
    }

    public sealed class Font : Object
    {
        public Font()
        {
        }

        public Font(string name)
        {
            this.name = name;
        }

        public int fontSize { get; set; }
        /// <summary>
        /// Always true here; in Unity it depends on how the font was imported.
        /// </summary>
        public bool dynamic { get { return true; } }
    }
}
