namespace MVC.entrance.gate
{
    /// <summary>
    /// Id dùng chung của cổng: mediator bàn chơi, bơm lệnh mỗi khung hình, và mã lệnh mini game (P2M: người chơi gửi, M2P: mini game gửi).
    /// </summary>
    public static class Command
    {
        /// <summary>Id mediator của bàn chơi</summary>
        public const byte GAMEPLAY = 4;
        /// <summary>Xử lý lệnh kế tiếp trong hàng đợi (gửi mỗi khung hình)</summary>
        public const byte GET_PING = 62;

        public const byte P2M_OPEN_MINIGAME = 10;
        public const byte M2P_CHEAT_ALERT = 7;
        public const byte M2P_START_GAME = 20;
        public const byte M2P_SYNC_GAME = 25;
        public const byte M2P_END_GAME = 30;
        public const byte M2P_DAEMON_REQ_SYNC = 36;
    }
}
