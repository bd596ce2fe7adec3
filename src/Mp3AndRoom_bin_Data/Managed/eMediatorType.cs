/// <summary>
/// Id của các mediator đăng ký với cổng (Gate). Bàn chơi dùng chung id 4 (Command.GAMEPLAY).
/// </summary>
public enum eMediatorType : uint
{
    GAME_PLAY = MVC.entrance.gate.Command.GAMEPLAY
}
