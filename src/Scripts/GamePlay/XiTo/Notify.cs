/// <summary>
/// Id thông báo của bàn Xì Tố (GamePlayXitoMediator). Những việc chung của bàn bài mang cùng số với ID
/// (các nút của GamePlayTLMNView gửi những số đó) và MessageConstant; các id riêng của Xì Tố từ 361.
/// </summary>
public enum Notify : uint
{
    ACTION_DISCARD = (uint)ID.ON_DISCARD,
    ACTION_READY = (uint)ID.ON_READY,
    DRAW_CARDS = (uint)ID.ON_DRAW_CARD,
    START_GAME_CLICK = (uint)ID.ON_START,
    DRAW_CARDS_CLICK = (uint)ID.ON_CARD_CLICK,
    SKIP_TURN = (uint)ID.ON_SKIP,
    ADD_NEW_SLOT = (uint)ID.ON_ADD_SLOT,
    REMOVE_PLAYER = (uint)ID.ON_REMOVE_SLOT,
    REQUEST_COMMAND = (uint)ID.COMMAND_RECIVE,
    HAND = (uint)ID.COMMAND_START_PROCESS,
    SET_TURN_PLAYER = (uint)ID.ON_TURN,
    ACTION_MESSAGE = (uint)ID.ON_NOTICE,
    RESET_GAME_PLAY = (uint)ID.ON_FINISH,
    NOTIFY_TIMEMILIS = (uint)ID.ON_TIMER,
    RESET_GAMEPLAY_QUIT_ROOM = (uint)ID.ON_QUIT_ROOM,
    QUIT_ROOM_CONFIRM = (uint)ID.ON_QUIT_ROOM_CONFIRM,
    UPDATE_MASTER = (uint)ID.ON_CHANGE_MASTER,
    ON_FINISH_GAME = (uint)ID.ON_FINISH_CARD,
    FINISH_GAME = (uint)ID.ON_FINISH_CARD_EFFECT,
    ACTION_BUY_MONEY = (uint)ID.ON_NOTICE_EXCHANGE_CARD,
    NOTIFY_TIME_WAIT_FINISH = (uint)ID.ON_NEGATIVE_EFFECT,
    UPDATE_GAME = (uint)ID.GAME_UPDATE,

    UPDATE_MONEY_XITO = MessageConstant.NOTIFY_USER_POKER_UPDATE_MONEY,
    HANDLER_CHANGE_TURN = MessageConstant.NOTIFY_USER_CHANGE_TURN,
    HANDLER_CHANGE_STATE = MessageConstant.NOTIFY_USER_POKER_UPDATE_STATE,
    HANDLER_ACTION_PLAYER = MessageConstant.NOTIFY_USER_POKER_UPDATE_MONEY_AFTER_ACTION,
    // Mua tiền vào bàn: cùng id với của Poker để BuyMoneyJoindView nhận {minMoney, maxMoney}
    NOTIFY_OPEN_BUY_MONEY = MessageConstant.NOTIFY_POKER_MONEY_JOIN_TABLE,

    SHOW_CARD_OPEN = 361,
    ZOOM_PICKUP_CARD = 362,
    RESET_TABLE = 363,
    SET_STATE_FINISH = 364,
    RESET_READY = 365,
    NOTIFY_BETMONEY = 366,
    ON_OPEN_GAME = 367,
    UPDATE_TOTAL_ALL = 368,
    UNLOCK_CARD = 369
}
