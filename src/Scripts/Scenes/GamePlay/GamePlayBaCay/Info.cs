/// <summary>
/// Chỗ của từng mục trong thông báo tiền người chơi {user, money, _, currency} (MainMiniGameManager.Notify.UPDATEMONEY).
/// </summary>
public enum Info
{
    USERNAME = 0,
    MONEY = 1,
    CURRENCY = 3
}
