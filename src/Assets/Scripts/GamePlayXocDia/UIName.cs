/// <summary>
/// Tên prefab cửa sổ (UIManager.openWindow).
/// </summary>
public static class UIName
{
    public const string RESULT_ROULETTE = Fields.UiNameConst.ui_result_roulette;
}
