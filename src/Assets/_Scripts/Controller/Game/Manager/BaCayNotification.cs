/// <summary>
/// Id thông báo GamePlayBaCayManager gửi cho bàn Ba Cây; GameplayBaCayMediator nghe chúng dưới tên
/// GameplayBaCayNotification (ghi bên cạnh). Id chung của bàn bài mang cùng số với bảng id gameplay
/// (TLMN/Sâm); phần riêng của Ba Cây từ 1501.
/// </summary>
public enum BaCayNotification : uint
{
    ShowResultPopup = 25,           // FINISH_GAME_BACAY
    update_player_cards = 52,       // DRAW_CARD
    OnPlayerJoin = 58,              // ADD_SLOT
    reset_room = 66,                // RESTART_GAME
    UpdatePlayerState = 69,         // UPDATE_MASTER
    OnPlayerChangeState = 104,      // SHOW_START_TIME
    OnQuitRoom = 122,               // QUIT_ROOM
    NotifiMasterInfo = 1501,        // BANKER
    BocCaiDone = 1502,              // VIEW_CARD_BOCCAI
    PlayerBettingDone = 1503        // DISPLAY_PLAYER_BETTING
}
