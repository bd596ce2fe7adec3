namespace MVC.Layer.Notications
{
    /// <summary>
    /// Id thông báo của các popup mở từ Hall.
    /// </summary>
    public enum PopupNotication : uint
    {
        // mở mini game từ Hall: cùng việc với MiniGameItem
        SHOW_MINI_POKER = NotifyConst.NOTIFY_JOIN_MINIPOKER,
        SHOW_VONG_QUAY = NotifyConst.NOTIFY_JOIN_VQMM,
        SHOW_TAIXIU_DAEMON = NotifyConst.NOTIFY_CLICK_OPEN_MINIGAME_TAIXIU,
        // GameManager gửi khi tiền trong userInfo đổi (UPDATE_MONEY không kèm field)
        UPDATE_SCORE = (uint)PluginResponse.UPDATE_MONEY_CACHE,
        AD_USER = 510u,
        BUY_COIN_SUCCESS = 511u,
        SET_LIST_BANNER = 512u,
        UPDATE_USER_INFO = 513u
    }
}
