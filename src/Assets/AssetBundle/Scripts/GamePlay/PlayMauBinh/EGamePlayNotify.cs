/// <summary>
/// Id thông báo của bàn Mậu Binh (GamePlayMauBinhMediator). Những id chung của bàn chơi mang cùng số với
/// danh sách của các mediator bài khác (52 chia bài, 53 bắt đầu, 58 thêm người, 63 lượt, 15 cập nhật bàn...);
/// 311 là số mà GamePlayMauBinhView gửi khi xếp bài; Updategame (15) và UpdateGame (38) là hai id khác nhau.
/// </summary>
public enum EGamePlayNotify
{
    DrawCard = 52,
    StartReady = 51,
    StartGame = 53,
    PlayerTurnOut = 57,
    AddUser = 58,
    PlayerExitRoom = 59,
    PlayerRevice = 63,
    Discard = 65,
    RestartGame = 25,
    ShowEfect = 26,
    Updategame = 15,
    UpdateGame = 38,
    UpdateCredit = 39,
    UpdateUserInfo = 60,
    UpdateBetting = 71,
    GameMauBinhPickCard = 311,
    GameMauBinhUnpickCard = 312,
    SwapCard = 313,
    HandleResultTeChi = 314,
    ThongBaoThangThua = 315,
    HandleResultTeMauBinh = 316,
    HandleCardFinish = 317
}
