/// <summary>
/// Tên các cửa sổ mà bàn Mậu Binh mở qua UIManager (uiPanelName.X.ToString()).
/// </summary>
public enum uiPanelName
{
    ui_invite
}
