/// <summary>
/// Id mediator của các popup.
/// </summary>
public enum PopupType : uint
{
    VIEW_CODE = 44
}
