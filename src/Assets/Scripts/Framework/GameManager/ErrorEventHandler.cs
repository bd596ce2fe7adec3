/// <summary>
/// Bộ xử lý lỗi mà GameManager giữ.
/// </summary>
public class ErrorEventHandler : ManagerSingleton<ErrorEventHandler>
{
}
