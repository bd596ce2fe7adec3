/// <summary>
/// Id mediator theo tên.
/// </summary>
public enum NameMediator : uint
{
    GAMEPLAY = MVC.entrance.gate.Command.GAMEPLAY
}
