/*
 * Holds one pot offer (id, pot, money) and passes it on to the view side. It also sends the
 * player's claim on a pot to the server.
 */
using MVC.entrance.gate;
using UnityEngine;

public class ByPortManager : ManagerSingleton<ByPortManager>
{
    public int id;
    public int pot;
    public long money;

    public void SetData(int _id, int _pot, long _money)
    {
        id = _id;
        pot = _pot;
        money = _money;
        // Storing first means the notification reads the new values. The object[] order, id, pot,
        // money, is the order ByPortMediator unpacks.
        GetDataByPot();
    }
    /// <summary>
    /// //load data
    /// </summary>
    public void GetDataByPot()
    {
        Gate.instance.sendNotification(NotificationEvent.RegisterPostionResult, new object[] { id, pot, money });
    }
    public void ReceivePot(int id)
    {
        // The id is narrowed to a byte for the request.
        var request = new PlayerReceivePotModel((byte)id);
        NetworkEngine.SendGamePlayExtensionRequest(request);
    }
}
