/*
 * Routes server events for the wheel mini-game to the rest of the client. OnEventHandler logs each
 * incoming object, reads its command byte and passes it to OnUpdateGame, ShowFinish or
 * ShowMessage. Those methods check which keys are present, build a data model from the object and
 * post it through Gate as a notification, so the views are updated only through notifications and
 * never directly. StartGame sends the spin request for the stored room.
 */
using UnityEngine;
using System.Collections;
using Sfs2X.Entities.Data;
using MVC.entrance.gate;
using System.Collections.Generic;

public class VongQuayManager : GamePlayBase<VongQuayManager>
{
    public List<string[]> results = new List<string[]>();
    public ArrayList BXH;

    public override void OnRefreshGame(SFSObject obj)
    {
    }

    public override void RegisterCommandHandler()
    {

    }

    /// <summary>
    /// Opens the wheel window on every update before any key is checked. When the object has an
    /// "action" key, only action 10 posts anything; an object carrying both a different action and
    /// "awards" posts nothing, because the awards branch is an else.
    /// </summary>
    public void OnUpdateGame(SFSObject sfsObject)
    {
        UIManager.Instance.openWindow("ui_MiniGame_VongQuay");
        if(sfsObject.ContainsKey("action"))
        {
            if(sfsObject.GetByte("action") == 10)
            {
                // update người thắng

                UpdateUserAwardsModel model = SFSDataModelFactory.CreateDataModel<UpdateUserAwardsModel>(sfsObject);
                Gate.instance.sendNotification((uint)NotifyConstant.UPDATE_USER_AWARDS, model);
            }
        }
        else if(sfsObject.ContainsKey("awards"))
        {
            UpdateDataVongQuayModel model = SFSDataModelFactory.CreateDataModel<UpdateDataVongQuayModel>(sfsObject);
            Gate.instance.sendNotification((uint)NotifyConstant.UPDATE_DATA_VONGQUAY, model);
        }
    }

    public void ShowMessage(SFSObject sfsObject)
    {
        if (sfsObject.ContainsKey("content"))
        {
            UIManager.Instance.ShowMessage(sfsObject.GetUtfString("content"));
        }
    }

    /// <summary>
    /// A "result" key takes priority and posts the spin outcome. Only when it is absent is action 9
    /// read, and "count" then "time" are posted as a two-element object array in that order.
    /// </summary>
    public void ShowFinish(SFSObject sfsObject)
    {
        if (sfsObject.ContainsKey("result"))
        {
            FinishMiniPokerModel model = SFSDataModelFactory.CreateDataModel<FinishMiniPokerModel>(sfsObject);
            Gate.instance.sendNotification((uint)NotifyConstant.QUAY_VONGQUAY, model);
        }
        else if(sfsObject.ContainsKey("action"))
        {
            if(sfsObject.GetByte("action") == 9) // số mảnh trúng -> sẽ có lượt quay miễn phí 
            {
                Gate.instance.sendNotification((uint)NotifyConstant.NUMBER_FREE_VONGQUAY, new object[] { sfsObject.GetInt("count"), sfsObject.GetInt("time") }) ;
            }
        }
    }

    public void OnEventHandler(Sfs2X.Core.BaseEvent evt)
    {
        // The direct cast throws InvalidCastException if "params" holds something other than an
        // SFSObject.
        SFSObject sfsObject = (SFSObject)evt.Params["params"];
        Utility.ShowDebugLog(SFSDataModelFactory.GetSfsObjectString(sfsObject));
        if (sfsObject.ContainsKey("command"))
        {
            byte cmd = sfsObject.GetByte("command");

            switch((GamePlayCommand)cmd)
            {
                case GamePlayCommand.UPDATEGAME:
                    {
                        OnUpdateGame(sfsObject);
                        break;
                    }
                case GamePlayCommand.GAMEPLAY:
                    {
                        ShowFinish(sfsObject);
                        break;
                    }
                case GamePlayCommand.MESSAGE_WARNING:
                    {
                        ShowMessage(sfsObject);
                        break;
                    }
                // FINISHGAME and any unknown command are ignored, as are objects with no "command"
                // key.
                case GamePlayCommand.FINISHGAME:
                    {
                        break;
                    }
                default:
                    break;
            }
           
        }
    }

    public void StartGame(string currency)
    {
        // Sends the chosen currency to the Wheel extension on the room inherited from
        // GamePlayBase.
        NetworkEngine.SendMiniGameExtensionRequest(EGame.Wheel.ToString(), new StartVongQuayModel(currency),room);
    }

    public void OnJoinZoom(Sfs2X.Entities.Room room)
    {
    }
}
