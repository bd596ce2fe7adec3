/// <summary>
/// Trạng thái bàn Phỏm (gameState trong data / allData của server).
/// </summary>
public enum PhomGameState : byte
{
    PGS_WAIT_FOR_DEALING = 1,   // Đang đếm ngược chờ chia bài
    PGS_DEALING = 2,            // Đang chia bài
    PGS_PLAYING = 3,            // Đang chơi
    PGS_FINISH = 4              // Đã kết thúc ván
}
