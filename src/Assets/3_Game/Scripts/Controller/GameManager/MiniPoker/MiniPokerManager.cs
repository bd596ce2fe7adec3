/*
 * Connects the mini poker game's server traffic to its UI. OnEventHandler reads a "command" byte
 * from each extension event's "params" object and hands the payload to one of four handlers. Those
 * handlers forward values through Gate notifications only when the keys they expect are present.
 * StartGame sends bets over the game extension. GetJar and GetTop fetch data over authenticated
 * HTTP, and GetTop keeps its result in BXH.
 */
using System.Collections.Generic;
using Sfs2X.Util;
using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Requests;
using System.Collections;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using Sfs2X.Logging;
using Sfs2X.Entities.Match;
using MVC.entrance.gate;

public class MiniPokerManager : GamePlayBase<MiniPokerManager>
{

    public List<string[]> results;

    /// <summary>
    /// GetTop sets this to its response list when the status is "1". Its notification carries no
    /// payload, so this field is the only place that list is kept.
    /// </summary>
    public ArrayList BXH;

    public MiniPokerManager()
    {
        results = new List<string[]>();
    }

    public override void OnRefreshGame(SFSObject obj)
    {
    }

    public override void RegisterCommandHandler()
    {

    }

    /// <summary>
    /// The window is opened on every update, even when nothing is forwarded afterwards. Without an
    /// "action" key, only the parsed betting values are sent. For a LOAN action that has "money",
    /// three values are sent. Any other action is ignored.
    /// </summary>
    public void OnUpdateGame(SFSObject sfsObject)
    {
        UIManager.Instance.openWindow("ui_MiniGame_MiniPoker");
        var play = SFSDataModelFactory.CreateDataModel<UpdateGameNuoiGaModel>(sfsObject);

        if (!sfsObject.ContainsKey("action"))
        {
            if (sfsObject.ContainsKey("bettingValues"))
            {
                Gate.instance.sendNotification((uint)UpdateGameNuoiGaCommand.UPDATE_BETTING, play.bettingValues);
            }
        }
        else if (sfsObject.GetByte("action") == (byte)PlayerAction.LOAN)
        {
            if (sfsObject.ContainsKey("money"))
            {
                
                // Receivers get the values by position: index 0 is the betting long, 1 is the
                // money long and 2 is the currency string.
                Gate.instance.sendNotification((uint)MainGameConst.CMD_UPDATE_MONEY_MINIPOKER, new object[] { sfsObject.GetLong("betting"), sfsObject.GetLong("money"),sfsObject.GetUtfString("currency")});
            }
        }
    }

    /// <summary>
    /// NEW_CARD is sent only for a BETTING action that has both "result" and "potWin". Its payload
    /// is the raw result bytes followed by the potWin byte.
    /// </summary>
    public void UpdateState(SFSObject sfsObject)
    {
        if (sfsObject.GetByte("action") == (byte)PlayerAction.BETTING)
        {
            if (sfsObject.ContainsKey("result") && sfsObject.ContainsKey("potWin"))
            {
                Gate.instance.sendNotification((uint) UpdateGameNuoiGaCommand.NEW_CARD, new object[] { sfsObject.GetByteArray("result").Bytes , sfsObject.GetByte("potWin") });
            }
        }
    }

    public void ShowMessage(SFSObject sfsObject)
    {
        if (sfsObject.ContainsKey("content"))
        {
            UIManager.Instance.ShowMessage(sfsObject.GetUtfString("content"));
        }
    }

    public void ShowFinish(SFSObject sfsObject)
    {
        if (sfsObject.ContainsKey("player"))
        {
            var play = SFSDataModelFactory.CreateDataModel<FinishMiniPokerModel>(sfsObject);
            Gate.instance.sendNotification((uint)UpdateGameNuoiGaCommand.FINISH_GAME, play.player);
        }
    }
    /// <summary>
    /// The whole payload is logged before anything else. Command values outside the four cases
    /// below are dropped without any feedback.
    /// </summary>
    public void OnEventHandler(BaseEvent evt)
    {
        var pData = (SFSObject)evt.Params["params"];
        Utility.ShowDebugLog(SFSDataModelFactory.GetSfsObjectString(pData));
        if (!pData.ContainsKey("command"))
        { //Ở phần vongquay info phía server k trả về command
            return;
        }
        byte command = pData.GetByte("command");

        switch ((GamePlayCommand)command)
        {
            case GamePlayCommand.UPDATEGAME: OnUpdateGame(pData); break;
            case GamePlayCommand.GAMEPLAY: UpdateState(pData); break;
            case GamePlayCommand.MESSAGE_WARNING: ShowMessage(pData); break;
            case GamePlayCommand.FINISHGAME: ShowFinish(pData); break;
        }
    }

    /// <summary>
    /// The extension name comes from EGame.MiniPoker.ToString(), and the request goes to the
    /// inherited room field.
    /// </summary>
    public void StartGame(long betting,string currency)
    {
        NetworkEngine.SendMiniGameExtensionRequest(EGame.MiniPoker.ToString(), new StartMiniPokerModel(betting,currency), room);
    }

    /// <summary>
    /// The status is compared as the string "1". A failed request or any other status is ignored
    /// without a message. The data is cast with "as", so it is null if it is not a Hashtable.
    /// </summary>
    public void GetJar()
    {
        ServerWeb.HttpSimpleAuthentication(ServerWeb.URL_GET_MINIPOKER_JAR, null, (isDone, response, json) =>
        {
            if (isDone)
            {
                if (json[ServerWeb.STATUS].ToString() == "1")
                {
                    Hashtable data = json[ServerWeb.DATA] as Hashtable;
                    Gate.instance.sendNotification((uint)MainGameConst.CMD_UPDATE_JAR_MINIPOKER, data);
                }
            }
        });
    }

    /// <summary>
    /// Only page 0 is requested. If the request fails or the status is not "1", a message is shown
    /// and no notification is sent.
    /// </summary>
    public void GetTop()
    {
        Hashtable dataRequest = new Hashtable();
        dataRequest.Add("page", 0);
        ServerWeb.HttpSimpleAuthentication(ServerWeb.URL_GET_MINIPOKER_TOP, null, (isDone, response, json) =>
        {
            if (isDone)
            {
                if (json[ServerWeb.STATUS].ToString() == "1")
                {
                    BXH = json[ServerWeb.DATA] as ArrayList;
                    Gate.instance.sendNotification((uint)MainGameConst.CMD_UPDATE_BXH_MINIPOKER);
                }
                else
                {
                    UIManager.Instance.ShowMessage("Chưa cập nhật bảng xếp hạng");
                }
            }
            else
            {
                UIManager.Instance.ShowMessage("Chưa cập nhật bảng xếp hạng");
            }
        }, dataRequest);
    }

    public void OnJoinZoom(Room room)
    {
    }
}
