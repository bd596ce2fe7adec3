/*
 * Routes two notifications to the finish-result view. When finish data arrives, it hands the model
 * to the view for display. When the delayed-finish notification fires, it calls GetDataFinish on
 * the FinishGPTLMNManager singleton.
 */
using System.Collections.Generic;
using MVC.entrance.gate;
using MVC.interfaces;
using Sfs2X.Entities.Data;

public class FinishGPTLMNMediator : ViewMediator
{
    public FinishGPTLMNMediator(FinishGPTLMNView view, uint id = Constant.MEDIATORID_FINISHGPTLMN) : base(id, view) { }


    /// <summary>
    /// These are the only notification ids this mediator subscribes to; any other id never reaches
    /// handleNotification.
    /// </summary>
    public override IList<uint> listReferNotification()
    {
        return new List<uint>(){
          NotificationID.GAMEPLAYTLMN_DELAY_FINISH,
            NotificationID.FINISH_DATA
        };
    }
    public override void handleNotification(INotification notification)
    {
        FinishGPTLMNView view = _viewComponent as FinishGPTLMNView;
        // If the view component is not a FinishGPTLMNView, both notifications are silently
        // ignored.
        if (view != null)
        {
            switch (notification.notifyId)
            {
                case NotificationID.FINISH_DATA:
                    // The body is cast directly, so a body of any other type throws
                    // InvalidCastException.
                    view.ShowData((FinishTLMNModel)notification.body);
                    break;
                case NotificationID.GAMEPLAYTLMN_DELAY_FINISH:
                    ManagerSingleton<FinishGPTLMNManager>.Instance.GetDataFinish();
                    break;
            }
        }


    }
}
