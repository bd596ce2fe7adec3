/// <summary>
/// Mã game: cũng là id nhóm phòng (GroupId) trên server.
/// </summary>
public enum EGame
{
    None = 0,
    TLMN = 1,
    XocDia = 2,
    BauCua = 3,
    Roulette = 4,
    BaCay = 5,
    ChickenFeed = 6,
    TaiXiu = 7,
    MiniPoker = 8,
    Wheel = 9,
    VongQuay = Wheel,
    Chan = 10,
    XoSo = 11,
    Sam = 13,
    MauBinh = 16,
    Poker = 18,
    Phom = 19,
    Lieng = 21,
    XiTo = 23
}
