/// <summary>
/// Lệnh server trả về mà GameManager tự xử lý (mọi màn).
/// </summary>
public enum PluginResponse : byte
{
    UPDATE_MONEY = 201,
    UPDATE_MONEY_CACHE = 202,
    UPDATE_MONEY_REQUEST = 203,
    SEND_CURRENT_LOBBY_ROOM = 204
}
