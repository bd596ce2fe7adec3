/*
 * Keeps the most recent BaCay finish model and re-sends it through Gate as
 * FINISH_GAME_BACAY_REMAIN. Calling GetDataFinish before SetData sends null.
 */
using MVC.entrance.gate;
using UnityEngine;

public class ResultBaCayManager : ManagerSingleton<ResultBaCayManager>
{
    public FinishGamePlayBaCayModel finishModel { get; set; }

    public void SetData(FinishGamePlayBaCayModel model)
    {
        finishModel = model;
    }

    public void GetDataFinish()
    {
        Gate.instance.sendNotification((uint)GetFinishGamePlayRemainNotification.FINISH_GAME_BACAY_REMAIN, finishModel);
    }
}
