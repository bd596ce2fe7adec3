/// <summary>
/// Id thông báo (và tên) dùng chung giữa Lobby và các bàn chơi.
/// </summary>
public static class Constant
{
    // chọn bàn cược Poker / Xì Tố / Phỏm: popup chọn kiểu chơi nhận {gameId, money, currency, isSolo}
    public const uint GATE_NOTIFY_POKER = 570u;
    // bấm một bàn cược của các game khác: {currency, TableItem}
    public const uint GATE_NOTIFY_LISTEN_CLICK = 571u;

    // bàn Sâm đăng ký cùng id với bàn chơi (Command.GAMEPLAY), vì OnDestroy chung của GamePlayTLMNView bỏ id đó
    public const uint MEDIATORID_GAMEPLAYSAM = MVC.entrance.gate.Command.GAMEPLAY;
    // cửa sổ kết quả Tiến lên / Sâm
    public const uint MEDIATORID_FINISHGPTLMN = 42u;
    public const string UI_RESULT_TLMN = "ui_result_tlmn";
}
