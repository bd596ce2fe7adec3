/// <summary>
/// Id thông báo của cửa sổ kết quả Roulette, cùng số với của Xóc Đĩa (67u hỏi kết quả, 123u ô "không hiện lại").
/// </summary>
public static class GamePlayRouletteNotify
{
    public const uint END_FINISH_TIME = GamePlayXocDiaNotify.REQUEST_FINISH_DATA_RETURN;
    public const uint UPDATE_STATE_BUTTON_DONE = 123u;
}
