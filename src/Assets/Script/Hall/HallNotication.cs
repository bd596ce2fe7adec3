using MVC.entrance.gate;

namespace MVC.Layer.Notications
{
    /// <summary>
    /// Id thông báo của màn Hall và Lobby.
    /// </summary>
    public enum HallNotication : uint
    {
        // tiền của người chơi: cùng id với thông báo tiền mà GameManager gửi
        UPDATE_SCORE = NotifyConst.UPDATEUI_EEVENT_ID,
        // thông báo chạy chữ: RunningMessageMediator nghe 224
        RUNNING_MESSAGE = 224u,
        // danh sách mini game: MainMiniGameMediator nghe SHOW_MINIGAME
        SHOW_MINIGAME = ViewMediator.SHOW_MINIGAME,
        ADD_GAME_SCREEN = 500u,
        JOIN_GAME_ROOM = 501u,
        CREATE_GAME_ROOM = 502u,
        NEW_MAIL = 503u,
        SHOW_VONG_QUAY_EF = 504u,
        // danh sách bàn cược và phòng của game đang chọn (LobbyManager gửi)
        LOBBY_LIST_TABLE = 505u,
        LOBBY_LIST_ROOM = 506u
    }
}
