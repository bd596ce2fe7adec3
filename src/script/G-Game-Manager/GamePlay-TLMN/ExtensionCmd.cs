/// <summary>
/// Lệnh hành động trong ván của extension (báo Sâm, còn một lá, đền tiền, các hành động Poker).
/// </summary>
public enum ExtensionCmd : byte
{
    CLOSED_COUNTDOWN_HAND = 35
}
