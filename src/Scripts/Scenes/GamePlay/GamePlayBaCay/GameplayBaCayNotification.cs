/// <summary>
/// Id thông báo mà GameplayBaCayMediator nghe; GamePlayBaCayManager gửi chúng dưới tên BaCayNotification,
/// AppNotify, OtherNotify (cùng số).
/// </summary>
public enum GameplayBaCayNotification : uint
{
    /// <summary>
    /// Each member reuses another enum's value, so this listener receives what the manager sends
    /// under the other name. Changing only one side breaks the match.
    /// </summary>
    FINISH_GAME_BACAY = BaCayNotification.ShowResultPopup,
    DRAW_CARD = BaCayNotification.update_player_cards,
    START_COUNT_DOWN = 53,                  // ID.ON_START
    ADD_SLOT = BaCayNotification.OnPlayerJoin,
    REMOVE_SLOT = AppNotify.OnPlayerExitRoom,
    UPDATE_USER_INFORMATION = NotifyConst.UPDATEUI_EEVENT_ID,   // MainMiniGameManager.Notify.UPDATEMONEY
    /// <summary>
    /// It has the same value, 62, as GamePlayNotification's member, so either name refers to the
    /// same request.
    /// </summary>
    REQUEST_ADD_COMMAND_TO_QUEUE = GamePlayNotification.REQUEST_ADD_COMMAND_TO_QUEUE,
    RESTART_GAME = BaCayNotification.reset_room,
    UPDATE_MASTER = BaCayNotification.UpdatePlayerState,
    SHOW_START_TIME = BaCayNotification.OnPlayerChangeState,
    QUIT_ROOM = BaCayNotification.OnQuitRoom,
    BANKER = BaCayNotification.NotifiMasterInfo,
    VIEW_CARD_BOCCAI = BaCayNotification.BocCaiDone,
    DISPLAY_PLAYER_BETTING = BaCayNotification.PlayerBettingDone,
    /// <summary>
    /// Its value comes from OtherNotify, not from BaCayNotification.
    /// </summary>
    CHANGE_TYPE_GAME = OtherNotify.ChangeGameplay
}
