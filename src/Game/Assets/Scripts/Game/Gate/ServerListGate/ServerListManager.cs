/// <summary>
/// Singleton that forwards a chosen server model to NetworkEngine.ChangeServer.
/// </summary>
public class ServerListManager :  ManagerSingleton<ServerListManager>
{
    public void ChangeServer(ServerGameModel model)
    {
        Singleton<NetworkEngine>.Instance.ChangeServer(model);
    }
}
