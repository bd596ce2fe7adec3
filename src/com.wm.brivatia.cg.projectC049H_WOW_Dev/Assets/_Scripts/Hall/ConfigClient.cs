/// <summary>
/// Cấu hình client mà server gửi (configuration_client).
/// </summary>
public class ConfigClient
{
}
