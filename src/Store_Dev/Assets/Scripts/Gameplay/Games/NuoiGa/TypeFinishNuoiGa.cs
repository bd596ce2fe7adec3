/// <summary>
/// Loại phần thưởng của một dòng thắng hoặc một hộp quà (awardType).
/// </summary>
public enum TypeFinishNuoiGa : byte
{
    NONE = 0,
    MONEY = 1,
    FREE_PLAY = 2,
    LUCKY_COFFER = 3,
    LOTTERY = 4
}
