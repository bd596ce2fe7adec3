/// <summary>
/// Id thông báo riêng của Xóc Đĩa / Bầu Cua / Roulette. Các hằng riêng của GamePlayXocDiaView và các số của
/// SlotInfor, PlayerViewXocDia là cùng những id này.
/// </summary>
public static class GamePlayXocDiaNotify
{
    // SlotInfor: bấm vào cửa để đặt cược
    public const uint REQUEST_COMMAND = NotifyConst.USER_BET_OMI;
    /// <summary>
    /// The literal ids are also repeated in GamePlayXocDiaView, SlotInfor and PlayerViewXocDia, so
    /// a change here must be made there too.
    /// </summary>
    public const uint PLAYER_CANCEL_BET = 101u;
    // SlotInfor.btnCancelPot: nhà cái hủy (bán) cửa
    public const uint SELL_PORT = NotifyConst.CANCEL_POT;
    public const uint RESPONSE_CANCEL_BET = 710u;
    public const uint NOTIFI_MASSTER_SELL_PORT = 711u;
    public const uint GAME_STATE = 712u;
    public const uint INITTIAL_NUMBER_CHIP_VALUE = 713u;
    // ChipInfor: chọn phỉnh
    public const uint RESPONSE_SELECT_CHIP_VALUE = 109u;
    public const uint REQUEST_BET_MONEY_LAST_ROUND = 105u;
    public const uint RESPONSE_DOUBLE_BET = 112u;
    public const uint RESPONSE_FINISH_TIME_DATA = 714u;
    public const uint RESPONSE_RATIO = 715u;
    public const uint REQUEST_BECOME_BANKER = 716u;
    // PlayerViewXocDia.btnSit: xin ngồi
    public const uint REQUEST_SIT = NotifyConst.PLAYER_SIT;
    public const uint REQUEST_UP = 717u;
    public const uint ADD_PLAYER_SIT = 718u;
    public const uint GET_PLAYER_WAITING = 150u;
    public const uint CONFIRM_REMOVE_BANKER = 719u;
    public const uint UPDATE_LIST_PLAYER = 720u;
    public const uint GET_DATA_FINISH = 721u;
    // cửa sổ kết quả hỏi (67u) và nhận (68u) kết quả ván vừa xong
    public const uint REQUEST_FINISH_DATA_RETURN = 67u;
    public const uint RESPONSE_FINISH_DATA_RETURN = 68u;
}
