/// <summary>
/// Mã lệnh chung (không riêng một game) mà bàn Liêng nhận: danh sách người ở sảnh để mời chơi.
/// </summary>
public enum CMDDefine : byte
{
    WUSER_LOBBY = Fields.REQUEST.GET_USER_LOBBY_ONLINE
}
