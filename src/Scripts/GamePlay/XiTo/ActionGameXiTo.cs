/// <summary>
/// Hành động trong ván Xì Tố (byte "action" của lệnh SEND_CHAT_TABLE và của BettingActionRequestXiTo).
/// Cùng số với ActionGamePoker ở những hành động hai game có chung.
/// </summary>
public enum ActionGameXiTo
{
    BET = 1,
    ALL_IN = 3,
    CALL = 4,
    CHECK = 5,
    FOLD = 6,
    CHANGE_STATE = 7,
    CHANGE_TURN = 8,
    BUY_PRIVATE_MONEY = 9,
    BUY_PRIVATE_MONEY_REQUIRED = 10,
    CHOOSE_PUBLIC_CARD = 13,
    BET_1_2 = 14,
    BET_1_4 = 15,
    BET_X2 = 16
}
