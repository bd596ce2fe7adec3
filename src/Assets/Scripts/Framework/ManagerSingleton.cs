/// <summary>
/// Singleton cho lớp thường (không phải MonoBehaviour): tạo khi gọi lần đầu.
/// </summary>
public class ManagerSingleton<T> where T : class, new()
{
    private static T _instance;

    public static T Instance
    {
        get
        {
            // The instance is built on the first read of Instance, which is why T needs a
            // parameterless constructor.
            if (_instance == null)
            {
                _instance = new T();
            }
            return _instance;
        }
    }
}
