/// <summary>
/// "action" trong lệnh của Mini Poker: BETTING lượt quay (client gửi / server trả kết quả),
/// LOAN cập nhật quỹ hũ {betting, money, currency} (như action 6 cập nhật quỹ của Nuôi Gà).
/// </summary>
public enum PlayerAction : byte
{
    BETTING = 1,
    LOAN = 6
}
