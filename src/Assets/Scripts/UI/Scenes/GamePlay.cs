namespace command
{
    /// <summary>
    /// Id thông báo các nút của bàn bài (GamePlayTLMNView), cùng số với ID.
    /// </summary>
    public enum GamePlay : uint
    {
        DISCARD = (uint)global::ID.ON_DISCARD,
        READY = (uint)global::ID.ON_READY,
        START_NEW_GAME = (uint)global::ID.ON_START,
        PASS = (uint)global::ID.ON_SKIP,
        QUIT = (uint)global::ID.ON_QUIT_ROOM
    }
}
