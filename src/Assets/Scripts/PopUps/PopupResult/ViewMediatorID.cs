/// <summary>
/// Id mediator: màn chơi Xóc Đĩa / Bầu Cua (4, như mọi màn chơi) và cửa sổ kết quả Bầu Cua / Ba Cây (9, như các cửa sổ kết quả khác).
/// </summary>
public static class ViewMediatorID
{
    public const uint GamePlayXDMediatorID = 4u;
    public const uint ResultBayCayMediatorID = 9u;
}
