/// <summary>
/// Quân bài Ba Cây. Mã quân bài như bài Tiến lên: rank = id / 4, chất = id % 4.
/// </summary>
public class BaCayCard : TLMNCard
{
}
