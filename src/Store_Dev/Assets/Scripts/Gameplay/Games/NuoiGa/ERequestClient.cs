/// <summary>
/// Lệnh ("command") server gửi cho bàn Nuôi Gà (GamePlayNuoiGaManager).
/// TURN mang "action": 0 nhận cược, 2 mở hộp quà, 5 trạng thái ván.
/// </summary>
public enum ERequestClient : byte
{
    KICK_ROOM = 14,
    TURN = Fields.REQUEST.GAMEPLAY,
    WARNING = 24,
    UPDATE_GAME = Fields.REQUEST.UPDATE_GAME,
    FINISH = 26
}
