/// <summary>
/// Id mediator của màn Roulette và cửa sổ kết quả của nó.
/// </summary>
public enum eMediatorId : uint
{
    GP_ROULETTE = 4,
    GP_ROULETTE_RESULT = 9
}
