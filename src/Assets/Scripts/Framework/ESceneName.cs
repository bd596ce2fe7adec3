/// <summary>
/// Tên scene; các scene chơi game mang cùng số với EGame (HallManager đổi GroupId của phòng thành scene).
/// </summary>
public enum ESceneName
{
    Login = 0,
    GameplayTLMN = 1,
    GameplayXocDia = 2,
    GameplayBauCua = 3,
    GameplayRoulette = 4,
    GameplayBaCay = 5,
    GameplayChickenFeed = 6,
    GameplayChan = 10,
    GameplaySam = 13,
    GameplayMauBinh = 16,
    GameplayPoker = 18,
    GameplayPhom = 19,
    GameplayLieng = 21,
    GameplayXiTo = 23,
    Hall = 100,
    Lobby = 101,
    GameplaySamAo = 113,
    GameplayTLMNAo = 201
}
