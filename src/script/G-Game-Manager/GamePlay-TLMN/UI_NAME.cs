/// <summary>
/// Tên các cửa sổ mà bàn chơi mở qua UIManager.
/// </summary>
public static class UI_NAME
{
    public const string ui_BuyMoneyJoinTable = "ui_BuyMoneyJoinTable";
    public const string ui_player_info = "ui_player_info";
    public const string ui_invite = "ui_invite";
}
