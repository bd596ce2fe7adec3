/// <summary>
/// Quân bài Phỏm. Mã quân bài như bài Tiến lên: rank = id / 4, chất = id % 4.
/// </summary>
public class PhomCard : TLMNCard
{
}
