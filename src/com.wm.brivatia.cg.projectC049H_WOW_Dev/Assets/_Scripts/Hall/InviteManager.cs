/// <summary>
/// Người chơi ở sảnh có thể mời vào bàn (USER_LOBBY / INVITE_TO_GAME): bàn chơi đặt rồi mở cửa sổ "ui_invite".
/// </summary>
public class InviteManager : ManagerSingleton<InviteManager>
{
    public PlayerModel[] users { get; private set; }

    public void SetData(PlayerModel[] _users)
    {
        users = _users ?? new PlayerModel[0];
    }
}
