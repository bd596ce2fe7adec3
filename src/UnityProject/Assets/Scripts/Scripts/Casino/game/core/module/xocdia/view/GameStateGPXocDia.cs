/// <summary>
/// Trạng thái ván Xóc Đĩa / Bầu Cua / Roulette (GameStateModel.gameState).
/// </summary>
public enum GameStateGPXocDia : byte
{
    NONE = 0,
    FINISH = 1,
    EFFECT = 2,
    PLAYER_BETTING = 3,
    BANKER_BETTING = 4,
    BANKER_STOP = 5
}
