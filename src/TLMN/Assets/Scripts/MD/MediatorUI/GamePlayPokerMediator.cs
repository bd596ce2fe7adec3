using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using Sfs2X.Entities.Data;
using Sfs2X.Util;
using MVC.entrance.gate;
using MVC.interfaces;

public class GamePlayPokerMediator : ViewMediator
{
    public GamePlayPokerMediator(GamePlayPokerView view, uint id = 4u)
        : base(id, view)
    {
    }

    public override IList<uint> listReferNotification()
    {
        return new List<uint>
        {
            331u, 50u, 52u, 51u, 53u, 57u, 58u, 59u, 61u, 62u,
            63u, 64u, 65u, 66u, 104u, 122u, 13u, 69u, 24u, 25u,
            26u, 67u, 15u, 38u, 39u, 60u, 27u, 72u, 71u, 332u,
            333u, 334u, 335u, 336u, 337u, 351u, 352u, 353u, 354u
        };
    }

    public override void handleNotification(INotification notification)
    {
        GamePlayPokerView viewPoker = _viewComponent as GamePlayPokerView;
        if (viewPoker != null)
        {
            switch (notification.notifyId)
            {
                case 354:
                    UIManager.Instance.ShowMessage((string)((object[])notification.body)[1]);
                    break;
                case 353:
                    viewPoker.HandCutMoney((ActionGamePokerModel)notification.body);
                    break;
                case 352:
                    object[] bodyTN = (object[])notification.body;
                    viewPoker.SetTurnCurrentPlayer((byte[])bodyTN[0], (long)bodyTN[1], (long)bodyTN[2], (long)bodyTN[3]);
                    break;
                case 351:
                    viewPoker.HandOnClickViewCardHelp((int)notification.body);
                    break;
                case 337:
                    object[] bodyVC = (object[])notification.body;
                    viewPoker.StartCoroutine(viewPoker.HandViewPoker((ByteArray)bodyVC[0], (Pots[])bodyVC[1], (byte)bodyVC[2]));
                    break;
                case 336:
                    viewPoker.HandEndTurn((ActionGamePokerModel)notification.body);
                    break;
                case 335:
                    viewPoker.HandChangeStatus((ActionGamePokerModel)notification.body);
                    break;
                case 334:
                    viewPoker.HandChangeState((ChageStateModel)notification.body);
                    break;
                case 333:
                    viewPoker.ChangeTurn((ChangeTurnModel)notification.body);
                    break;
                case 332:
                    viewPoker.UpdateDealer((string)notification.body);
                    break;
                case 331:
                    object[] data = (object[])notification.body;
                    viewPoker.UpdateMoneyPoker((string)data[0], (long)data[1]);
                    break;
                case 26:
                    viewPoker.HandShowMoneyExchange((SFSObject)notification.body);
                    break;
                case 25:
                    viewPoker.ShowEfectWin((FinishTLMNModel)notification.body);
                    break;
                case 24:
                    viewPoker.StartCoroutine(viewPoker.ShowFinishPoker((FinishPokerModel)notification.body));
                    break;
                case 62:
                    GamePlayTLMNManager.Instance.StartProcessCommand();
                    break;
                case 69:
                    viewPoker.UpdateMaster((IPlayer)notification.body);
                    break;
                case 61:
                    GamePlayTLMNManager.Instance.CommandRecive((SFSObject)notification.body);
                    break;
                case 52:
                    viewPoker.DrawCard();
                    break;
                case 51:
                    GamePlayTLMNManager.Instance.OnReady();
                    break;
                case 53:
                    GamePlayTLMNManager.Instance.OnStart();
                    break;
                case 57:
                    GamePlayTLMNManager.Instance.OnSkip();
                    break;
                case 58:
                    viewPoker.AddSlot((IPlayer)notification.body);
                    break;
                case 59:
                    viewPoker.RemoveSlot((IPlayer)notification.body);
                    break;
                case 63:
                    object[] bodyTurn = (object[])notification.body;
                    viewPoker.Turn((string)bodyTurn[0], (bool)bodyTurn[1], (float)bodyTurn[2]);
                    break;
                case 64:
                    viewPoker.DisplayMessageWarning((MessageInGameModel)notification.body);
                    break;
                case 65:
                    object[] bodyFinish = (object[])notification.body;
                    viewPoker.Discard((byte[])bodyFinish[0], (string)bodyFinish[1], (int)bodyFinish[2]);
                    break;
                case 66:
                    viewPoker.RestartGame();
                    break;
               
                case 104:
                    viewPoker.ShowStartTime((int)notification.body);
                    break;
                case 122:
                    GamePlayTLMNManager.Instance.OnQuitRoom();
                    break;
                case 13:
                    GamePlayTLMNManager.Instance.OnQuitRoomConfirm();
                    break;
                case 67:
                    viewPoker.ShowDelayFinish((float)notification.body);
                    break;
                case 15:
                    viewPoker.HandUpdateGame((UpdateDataModel)notification.body);
                    break;
                case 27:
                    viewPoker.OnClearState();
                    break;
                case 72:
                    viewPoker.ShowDiscardWhenResume((byte[])notification.body);
                    break;
                case 71:
                    viewPoker.ShowBettingWhenResume((int)notification.body);
                    break;
            }
        }
    }
}
