using MVC.entrance.gate;

/// <summary>
/// Id mediator / thông báo của Tài Xỉu.
/// </summary>
public enum EMediator : uint
{
    MINI_GAME_TAI_XIU = 33,
    // MainMiniGameMediator nghe SHOW_TIME_TAI_XIU
    MINI_GAME_TAI_XIU_TIME = ViewMediator.SHOW_TIME_TAI_XIU
}
