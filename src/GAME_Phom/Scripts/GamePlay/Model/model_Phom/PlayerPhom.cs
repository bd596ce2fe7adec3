/// <summary>
/// Người chơi ở bàn Phỏm.
/// </summary>
public class PlayerPhom : PlayerTLMN
{
    public PlayerPhom(ESide side, UserInfo info) : base(side, info)
    {
    }
}
