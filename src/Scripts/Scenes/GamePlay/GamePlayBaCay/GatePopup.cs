/// <summary>
/// Id mediator của popup chọn kiểu chơi.
/// </summary>
public enum GatePopup : uint
{
    POPUP_CHON_KIEU_CHOI = 43
}
