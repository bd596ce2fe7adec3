/// <summary>
/// Lệnh kết thúc ván Ba Cây: kết quả từng người.
/// </summary>
public class FinishGamePlayBaCayModel
{
    public PlayerHandBaCayModel[] players { get; set; } = new PlayerHandBaCayModel[0];
}
