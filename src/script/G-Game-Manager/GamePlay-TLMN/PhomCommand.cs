/// <summary>
/// Lệnh chung với Phỏm mà bàn Tiến lên nhận: đuổi người chơi khỏi bàn.
/// </summary>
public enum PhomCommand : byte
{
    KICH_USER = 14
}
