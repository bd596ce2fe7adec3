/// <summary>
/// Yêu cầu mua cửa mà nhà cái đang bán (id của cửa trong cửa sổ mua cửa).
/// </summary>
public class PlayerReceivePotModel : ActionBase
{
    public PlayerReceivePotModel(byte _id)
    {
        this.command = Fields.REQUEST.GAMEPLAY;
        this.action = (byte)XocDiaAction.BUY_POT;
        this.id = _id;
    }

    public byte id { get; set; }
}
