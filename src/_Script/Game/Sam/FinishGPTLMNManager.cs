/*
 * Keeps the most recently set finish model and, when asked, broadcasts it through the gate as a
 * FINISH_DATA notification.
 */
using MVC.entrance.gate;
using UnityEngine;
public class FinishGPTLMNManager : ManagerSingleton<FinishGPTLMNManager>
{
    public FinishTLMNModel finishModel { get; private set; }
    public void SetData(FinishTLMNModel model)
    {
        finishModel = model;
    }
    public void GetDataFinish()
    {
        Gate.instance.sendNotification(NotificationID.FINISH_DATA, finishModel);
    }
}
