/// <summary>
/// Id thông báo mà màn chơi Phỏm gửi; GamePlayPhomMediator nghe chúng dưới tên ENotify (cùng số).
/// PHOM là id của mediator (EGame.Phom).
/// </summary>
public enum CommandEnum : uint
{
    PHOM = (uint)EGame.Phom,
    PHOM_COUNT_DOWN = ENotify.ConfirmGame,
    START = ENotify.StartGame,
    REQUEST_DISCARD = ENotify.Discard,
    REQUEST_PICK_CARD = ENotify.PickCardRequest,
    REQUEST_TAKE_CARD = ENotify.TakeCardRequest,
    REQUEST_SHOW_OFF = ENotify.ShowOffCardRequest,
    REQUEST_SENT = ENotify.SentCardRequest,
    ON_U = ENotify.UCardRequest,
    ON_EXIT_ROOM = ENotify.OnExitRoomAction
}
