/// <summary>
/// Lệnh ("command") server gửi cho một bàn chơi (GamePlayBase) và các mini game.
/// Số của Tài Xỉu: 25 đồng bộ ván, 20 trong ván, 7 cảnh báo, 30 kết thúc ván.
/// </summary>
public enum GamePlayCommand : byte
{
    MESSAGE_WARNING = 7,
    GAMEPLAY = 20,
    UPDATEGAME = 25,
    FINISHGAME = 30,
    // client gửi để lấy lại trạng thái bàn; server trả cùng lệnh với toàn bộ trạng thái
    REFRESH_GAME = 40
}
