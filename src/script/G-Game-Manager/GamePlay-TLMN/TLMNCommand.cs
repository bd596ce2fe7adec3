/// <summary>
/// Mã lệnh (command) của bàn Tiến lên / Sâm / Poker trao đổi với extension của server.
/// Cùng số với eProtocals cho những lệnh chung (12 mời chơi, 20 trong ván, 22 thêm người, 23 thoát, 24 cảnh báo, 25 cập nhật bàn).
/// </summary>
public enum TLMNCommand : byte
{
    INVITE_TO_GAME = Fields.REQUEST.GET_USER_LOBBY_ONLINE,
    TURN = Fields.REQUEST.GAMEPLAY,
    ADD_USER = 22,
    EXIT_ROOM = 23,
    WARNING = 24,
    UPDATE_GAME = Fields.REQUEST.UPDATE_GAME,
    DELAY_START = 27,
    UPDATE_HAND = Fields.REQUEST.DEAL_CARD,
    UPDATE_MASTER = 29,
    // GamePlayBase chờ lệnh 30 lâu hơn: kết thúc ván giữ lệnh đến hết thời gian chờ ván mới
    FINISH = 30,
    UPDATE_MONEY_POKER = 32,
    PLAY_NEW_GAME = 33
}
