/// <summary>
/// Id thông báo của Xổ Số (XoSoManager / nút -> XoSoMediator).
/// </summary>
public static class XoSoCommand
{
    public const uint HIEN_THI_TYPE_XOSO = 480u;
    public const uint SELECT_MONEY = 481u;
    public const uint SELECT_TYPE_XO_SO = 482u;
    public const uint HIEN_THI_DSCUOC = 483u;
    public const uint HISTORY = 484u;
    public const uint KQ_XOSO = 485u;
    public const uint RESET_CUOC = 486u;
}
