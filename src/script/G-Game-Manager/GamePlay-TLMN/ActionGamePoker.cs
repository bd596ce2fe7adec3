/// <summary>
/// Hành động trong ván Poker / Liêng (byte "action" của server và của StatusPokerRequest).
/// BUY_PRIVATE_MONEY = 9 là action mà BuyMoneyJoindTableRequest gửi khi mua tiền vào bàn.
/// </summary>
public enum ActionGamePoker
{
    BET = 1,
    RAISE = 2,
    ALL_IN = 3,
    CALL = 4,
    CHECK = 5,
    FOLD = 6,
    CHANGE_STATE = 7,
    CHANGE_TURN = 8,
    BUY_PRIVATE_MONEY = 9,
    BUY_PRIVATE_MONEY_REQUIRED = 10,
    END_TURN = 11,
    CUT_MONEY = 12
}
