/// <summary>
/// Id thông báo của bạn bè, hồ sơ người chơi và vào phòng ở Lobby.
/// </summary>
public enum DataState : uint
{
    // BuddyView gửi các id của NotifyConst
    SEARCH_FRIEND = NotifyConst.SEND_REQUEST_FRIEND,
    GET_LIST_REQUEST_FRIEND = NotifyConst.GET_LIST_REQUEST_FRIEND,
    GET_LIST_FRIEND = NotifyConst.GET_LIST_FRIEND,
    // UserProfileMediator nghe 48
    GET_TOP20_USER = 48u,
    GET_RESULT_REQUEST = 530u,
    GET_FRIEND_LIST = 531u,
    CONFIRM_FRIEND = 532u,
    CONFIRM_FRIEND_LIST_SUCCESS = 533u,
    JOIN_GAME_ROOM = 534u
}
