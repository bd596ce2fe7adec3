/// <summary>
/// Quay Vòng Quay bằng loại tiền đã chọn.
/// </summary>
public class StartVongQuayModel : ActionBase
{
    public StartVongQuayModel(string _currency)
    {
        this.command = (byte)GamePlayCommand.GAMEPLAY;
        this.action = (byte)PlayerAction.BETTING;
        this.currency = _currency;
    }

    public string currency { get; set; }
}
