using UnityEngine;

/// <summary>
/// Singleton MonoBehaviour: tìm đối tượng trong scene hoặc tạo mới, giữ qua các scene.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T _instance;

    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                // An instance already in the scene is preferred. Otherwise a new GameObject is
                // named after the type.
                _instance = FindObjectOfType<T>();
                if (_instance == null)
                {
                    _instance = new GameObject(typeof(T).Name).AddComponent<T>();
                }
                // Whichever object is used is kept across scene loads.
                DontDestroyOnLoad(_instance.gameObject);
            }
            return _instance;
        }
    }

    public virtual void OnDestroy()
    {
        // Only the current instance clears the field, so destroying a duplicate leaves it set.
        // Overrides must call base.
        if (_instance == this)
        {
            _instance = null;
        }
    }
}
