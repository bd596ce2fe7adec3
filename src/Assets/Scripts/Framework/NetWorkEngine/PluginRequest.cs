/// <summary>
/// Lệnh client gửi lên extension "pluginRequest".
/// </summary>
public enum PluginRequest : byte
{
    PING_PONG = 200
}
