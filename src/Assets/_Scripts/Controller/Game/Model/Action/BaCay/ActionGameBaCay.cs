/// <summary>
/// Hành động (action) trong lệnh GAME_ELEMEMT của bàn Ba Cây.
/// </summary>
public enum ActionGameBaCay : byte
{
    NONE = 0,                                           // Báo nhà cái (banker)
    BETTING = Fields.REQUEST.ACTION_BETTING_BACAY,      // Đặt cược
    BOCCAI = Fields.REQUEST.ATION_BOCBAI,               // Bốc cái
    UPDATEHAND = 3,                                     // Chia bài
    CHANGE_STATE = 4,                                   // Đổi giai đoạn ván (time, gameState, userName)
    CUOPCHUONG = 5,                                     // Cướp chương: nhà cái mới
    CHANGE_GAMEPLAY = 6                                 // Đổi kiểu chơi (gameType)
}
