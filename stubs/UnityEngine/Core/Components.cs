// Stand-in for UnityEngine's non-script components (engine not available here): Camera, Canvas, CanvasGroup,
// Animation, renderers and 2D physics parts hold their settings as state; nothing is drawn or simulated.
using System.Linq;

namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {

        public float aspect
        {
            get { return (float)Screen.width / Screen.height; }
        }

        // The first active, enabled camera tagged "MainCamera" (null when the scene has none, as in Unity).
        public static Camera main
        {
            get
            {
                return Lifecycle.LiveSceneObjects()
                    .Where(g => g.activeInHierarchy && g.tag == "MainCamera")
                    .Select(g => g.GetComponent<Camera>())
                    .FirstOrDefault(c => c != null && c.enabled);
            }
        }
    }

    public sealed class Canvas : Behaviour
    {
        public int sortingOrder { get; set; }
        public bool overrideSorting { get; set; }
    }

    public sealed class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
        public bool interactable { get; set; } = true;
        public bool blocksRaycasts { get; set; } = true;
        public bool ignoreParentGroups { get; set; }
    }

    public sealed class Animation : Behaviour
    {
        public bool isPlaying { get; private set; }
        public string playing { get; private set; }

        public bool Play()
        {
            return Play("");
        }

        public bool Play(string animation)
        {
            // Always succeeds here, even with no clip of that name, unlike Unity, which returns
            // false when the animation cannot be played.
            isPlaying = true;
            playing = animation;
            return true;
        }

        public void Stop()
        {
            isPlaying = false;
            playing = null;
        }
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public int sortingOrder { get; set; }
    }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
    }

    public sealed class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;
    }

    public sealed class Rigidbody2D : Component
    {
        public bool isKinematic { get; set; }
        public float gravityScale { get; set; } = 1f;
    }

    public static class QualitySettings
    {
        public static int vSyncCount { get; set; } = 1;
        public static int antiAliasing { get; set; }
        public static int shadowCascades { get; set; } = 4;
        public static float shadowDistance { get; set; } = 150f;
        static int level = 3;

        /// <summary>
        /// Always 3 in this stub, unlike Unity, which reports the current quality level.
        /// </summary>
        public static int GetQualityLevel()
        {
            return level;
        }
    }
}
