using UnityEngine;

/// <summary>
/// Captures error log messages at runtime
/// </summary>
public class GetError : MonoBehaviour
{
    public bool Initialized;                    //chặn gọi nhiều lần
    private string condition;                   //chứ đoạn mã lõi gây lỗi
    private string stacktrace;                  //vị trí xảy ra lỗi PlayMarker hoặc Editor
    private LogType type;               // Kiểu thông báo "Thông báo, cảnh báo, lỗi..."    
    private long count;                 // Số lỗi đã ghi nhận
    private long currentCount;          // Số lỗi đã xử lý
    private readonly object sync = new object();
    void Awake()
    {
        if (!Initialized)
        {
            Initialize();
        }
    }

    public void Initialize()
    {
        // Chuyển đối tượng qua Scene khác
        DontDestroyOnLoad(gameObject);        
        Application.logMessageReceivedThreaded += CaptureLogThread;
        Initialized = true;        
    }    

    void OnDestroy()
    {
        // Unsubscribing stops callbacks reaching a destroyed object.
        Application.logMessageReceivedThreaded -= CaptureLogThread;
    }

    /// <summary>
    /// Unity may raise this from any thread, so only errors and exceptions are kept, and only the
    /// latest one; count still grows for each.
    /// </summary>
    void CaptureLogThread(string condition, string stacktrace, LogType type)
    {
        if (type == LogType.Error || type == LogType.Exception)
        {
            // The lock keeps the three fields and count consistent while Update reads them on the
            // main thread.
            lock (sync)
            {
                this.condition = condition;
                this.stacktrace = stacktrace;
                this.type = type;
                count++;
            }
        }
    }
    private void Update()
    {
        lock (sync)
        {
            // Several errors between frames collapse into one catch-up step.
            if (count > currentCount)
            {
                currentCount = count;
            }
        }

    }

}
