/// <summary>
/// Id thông báo của màn Nuôi Gà (GamePlayNuoiGaManager, GamePlayNuoiGaView, cửa sổ đập hộp -> GamePlayNuoiGaMediator).
/// </summary>
public enum ENotifyProxy : uint
{
    // view gửi mỗi khung hình: xử lý lệnh kế tiếp của server
    CONFIRMED_PLAYER = 62,
    // btnQuay: {mức cược, các dòng, loại tiền}
    CONFIRMED = 53,
    QUIT_ROOM = 122,
    SHOW_LIST_CODE = 163,
    SHOW_CHICKEN_RECHARGE = 125,
    // ChipInfor: chọn mức cược
    JOIN_ROOM = GamePlayXocDiaNotify.RESPONSE_SELECT_CHIP_VALUE,
    // thông báo tiền của GameManager {userName, money, player, currency}
    JOIN_ROOM_REAL_TIME = NotifyConst.UPDATEUI_EEVENT_ID,
    /// <summary>
    /// Ids 760 to 773 run in order with 771 absent. Entries above take their values from other
    /// enums' constants, so those values are shared.
    /// </summary>
    KICK_ROOM = 760,
    UPDATE_GAME = 761,
    SHOW_RESULT_REWARD = 762,
    SHOW_ITEM_REWARD = 763,
    UPDATE_COMMITION_PLAYER = 764,
    SHOW_DAP_HOP_VIEW = 765,
    I_OPENT_COFFER = 766,
    OPENT_COFFER = 767,
    BEGIN_BETING = 768,
    UPDATE_CHICKEN_FUND = 769,
    UPDATE_COIN_QUIT = 770,
    // nút thoát của TopMenuGPView (13u): hỏi xác nhận thoát phòng
    NOT_ENOUGH_MONEY = 13,
    SEND_NUOI_CHICKEN_CODE = 772,
    CLOSED_WINDOW = 773
}
