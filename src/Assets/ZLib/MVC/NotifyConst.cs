/*
 * Notification ids shared across screens and sent through Gate. Gate matches by number only, so a
 * mediator receives any notification whose number is in its list, whatever table named it. Numbers
 * therefore carry meaning across tables, and a new id must not reuse a number some mediator
 * already listens to.
 */
using MVC.entrance.gate;

/// <summary>
/// Id thông báo dùng chung giữa các màn (splash, mini game, bạn bè, đại lý, đổi thưởng, xóc đĩa).
/// </summary>
public static class NotifyConst
{
    public const uint NOTIFY_SPLASH_GET_SERVER_LIST = 400u;
    public const uint NOTIFY_SHOW_VIEW_LOGIN = 401u;
    public const uint RESPONSE_CONNECT_EVENT_ID = 402u;
    /// <summary>
    /// Number 60 is also ID.ON_UPDATE_USER_INFO and ENotify.GetInfoUser, so both card-table
    /// mediators react to it.
    /// </summary>
    public const uint UPDATEUI_EEVENT_ID = 60u;

    /// <summary>
    /// Aliases, not new ids: 294 and 295 reach mediators listening under the ViewMediator names.
    /// </summary>
    public const uint NOTIFY_JOIN_MINIPOKER = ViewMediator.MINI_POKER;
    public const uint NOTIFY_JOIN_VQMM = ViewMediator.XOSO;
    public const uint NOTIFY_CLICK_OPEN_MINIGAME_TAIXIU = 410u;
    public const uint NOTIFY_MINIGAME_UPDATE_STATUS_TAIXIU = 411u;
    public const uint NOTIFY_MINIGAME_UPDATEBET_TAIXIU = 412u;
    public const uint NOTIFY_MINIGAME_UPDACETIME_TAIXIU = 413u;
    public const uint NOTIFY_MINIGAME_UPDATECONDITIONS_TAIXIU = 414u;
    public const uint NOTIFY_MINIGAME_PLAYERBET_TAIXIU = 415u;
    public const uint NOTIFY_MINIGAME_FINISH_TAIXIU = 416u;
    public const uint NOTIFY_MINIGAME_ONCLICKMONEY_TAIXIU = 417u;
    public const uint NOTIFY_MINIGAME_RESPON_TOP_TAIXIU = 418u;
    public const uint TIME_NEXT_TURN_TAIXIU = 419u;

    public const uint SEND_REQUEST_FRIEND = 420u;
    public const uint GET_LIST_REQUEST_FRIEND = 421u;
    public const uint GET_LIST_FRIEND = 422u;
    public const uint GET_LIST_DAILY = 423u;
    public const uint SHOW_LIST_DAILY = 424u;
    public const uint SHOW_TRANSFER = 425u;

    /// <summary>
    /// These sit below the 400 block, so their numbers do not follow the grouping order of this
    /// file.
    /// </summary>
    public const uint ListCard = 252u;
    public const uint ListItem = 256u;
    public const uint ExchangeHistory = 258u;
    public const uint CHOOSE_MOBILE_CARD = 360u;

    public const uint PLAYER_SIT = 430u;
    public const uint USER_BET_OMI = 431u;
    public const uint CANCEL_POT = 432u;
}
