// Stand-in for UnityEngine's Resources (engine not available here): Load returns the asset the start registered
// under that path (Engine.Resources), made once and kept; null for any other path.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        internal static void ClearCache()
        {
            cache.Clear();
        }

        static Object Asset(string path)
        {
            Object asset;
            if (cache.TryGetValue(path, out asset) && asset != null)
                return asset;
            Func<Object> maker;
            if (!Engine.Resources.TryGetValue(path, out maker))
            {
                Engine.MissingResources.Add(path);
                return null;
            }
            asset = maker();
            if (asset is Component c)
                asset = c.gameObject;   // a prefab is its GameObject
            if (asset is GameObject go && !go.isAsset)
                Lifecycle.MakeAsset(go);
            cache[path] = asset;
            return asset;
        }

        public static Object Load(string path)
        {
            return Asset(path);
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            return As(Asset(path), systemTypeInstance);
        }

        public static T Load<T>(string path) where T : Object
        {
            return (T)As(Asset(path), typeof(T));
        }

        // The asset as the asked type: itself, a component of a GameObject asset, or the texture of a sprite asset.
        static Object As(Object asset, Type type)
        {
            if (asset == null || type.IsInstanceOfType(asset))
                return asset;
            if (asset is GameObject go && typeof(Component).IsAssignableFrom(type))
                return go.GetComponent(type);
            if (asset is Sprite s && type.IsInstanceOfType(s.texture))
                return s.texture;
            // This makes a new Sprite on every call, so two loads of the same path never give the
            // same Sprite; Unity gives back the one loaded object each time.
            if (asset is Texture2D t && type == typeof(Sprite))
                return Sprite.Create(t, new Rect(0, 0, t.width, t.height), new Vector2(0.5f, 0.5f));
            return null;
        }
    }
}
