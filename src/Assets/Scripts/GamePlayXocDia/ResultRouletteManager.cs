/*
 * Keeps the last finish result given to SetData and broadcasts it as GET_DATA_FINISH on request;
 * the value is null until SetData is called.
 */
using UnityEngine;

public class ResultRouletteManager : ManagerSingleton<ResultRouletteManager>
{
    public FinishXocDiaModel finishModel { get; private set; }

    public void SetData(FinishXocDiaModel model)
    {
        finishModel = model;
    }

    public void GetDataFinish()
    {
        MVC.entrance.gate.Gate.instance.sendNotification(GamePlayXocDiaNotify.GET_DATA_FINISH, finishModel);
    }
}
