// Stand-in for Stan's Assets' SA_Singleton<T> (base of the Ultimate Mobile plugin's managers; not available here):
// a MonoBehaviour singleton whose Instance is the one in the scene, or a new GameObject named after T,
// kept across scene loads.
using UnityEngine;

public class SA_Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<T>();
                if (instance == null)
                {
                    instance = new GameObject(typeof(T).Name).AddComponent<T>();
                }
                DontDestroyOnLoad(instance.gameObject);
            }
            return instance;
        }
    }
}
