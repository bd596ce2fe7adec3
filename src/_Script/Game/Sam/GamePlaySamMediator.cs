/*
 * Routes game-table notifications from the gate either to the Sam game view or to the shared
 * GamePlayTLMNManager singleton. listReferNotification declares which IDs this mediator receives,
 * and handleNotification casts each body to the exact type the target method expects. Senders must
 * therefore post bodies of those types, or the cast throws. Gameplay commands such as discard,
 * ready, skip and room quitting go to the manager, while display updates go to the view.
 */
using System.Collections.Generic;
using MVC.entrance.gate;
using MVC.interfaces;
using Sfs2X.Entities.Data;
public class GamePlaySamMediator : ViewMediator
{
    /// <summary>
    /// The ID defaults to the Sam gameplay constant. Passing another ID registers the same routing
    /// under a different key.
    /// </summary>
    public GamePlaySamMediator(GamePlaySamView view, uint id = Constant.MEDIATORID_GAMEPLAYSAM) : base(id, view) { }

    /// <summary>
    /// An ID takes effect only if it is listed here and also has a case in handleNotification. The
    /// raw 53u entry pairs with the literal case 53 below.
    /// </summary>
    public override IList<uint> listReferNotification()
    {
        return new List<uint>(){
            NotificationID.GAMEPLAYTLMN_DISCARD,
            NotificationID.GAMEPLAYTLMN_Draw,
            NotificationID.GAMEPLAYTLMN_READY,
            53u,
            NotificationID.GAMEPLAYTLMN_SKIP,
            NotificationID.GAMEPLAYTLMN_SLOT_ADD,
            NotificationID.GAMEPLAYTLMN_SLOT_REMOVE,
            NotificationID.SERVER_GAMEPLAYTLMN,
            NotificationID.GAMEPLAYTLMN_RESULT_CARDS,
            NotificationID.GAMEPLAYTLMN_TURN,
            NotificationID.GAMEPLAYTLMN_CARD_CLICK,
            NotificationID.GAMEPLAYTLMN_WARNING_MSG,
            NotificationID.GAMEPLAYTLMN_DISCARD_DISPLAY,
            NotificationID.GAMEPLAYTLMN_RESTARTGAME,
            NotificationID.START_TIME,
            NotificationID.CONFIRM_QUIT_ROOM,
            NotificationID.CONFIRM_QUIT_ROOM_XOCDIA,
            NotificationID.GAMEPLAYTLMN_UPDATE_MASTER,
            NotificationID.GAMEPLAYTLMN_CARD_FINISH,
            NotificationID.GAMEPLAYTLMN_EFECT_WIN,
            NotificationID.GAMEPLAYTLMN_RESULT_MONEYEXCHANGE,
            NotificationID.GAMEPLAYTLMN_DELAY_FINISH,
            NotificationID.GAMEPLAYTLMN_PlayCardsResult,
            38u,
            39u,
            NotificationID.GAMEPLAYTLMN_GETINFO,
            NotificationID.GAMEPLAYTLMN_CLEAR_STATE,
            NotificationID.GAMEPLAYTLMN_DISCARD_WHEN_RESUME,
            NotificationID.GAMEPLAYTLMN_BETTING_INFO,
            NotificationID.GAMEPLAY_SHOW_BTNBAOSAM,
         NotificationID.GAMEPLAY_SHOW_ONE_CARD,
             NotificationID.GAMEPLAY_PLAYER_BAOSAM
         };
    }
    public override void handleNotification(INotification notification)
    {
        // The as-cast yields null for any other view type, so a mediator built on one drops every
        // notification.
        GamePlaySamView view = _viewComponent as GamePlaySamView;
        if (view != null)
        {
            switch (notification.notifyId)
            {
                case NotificationID.GAMEPLAY_PLAYER_BAOSAM:
                    // Body is the username of the player whose Sam call badge is shown.
                    view.ShowPlayerBaoSam((string)notification.body);

                    break;
                case NotificationID.GAMEPLAY_SHOW_ONE_CARD:
                    view.ShowWaningPlayerOneCard((string)notification.body);
                    break;
                case NotificationID.GAMEPLAY_SHOW_BTNBAOSAM:
                    // Body is a boxed int time, which ShowBtnBaoSam uses for both the button and
                    // the centre countdown message.
                    view.ShowBtnBaoSam((int)notification.body);
                    break;
                case NotificationID.GAMEPLAYTLMN_RESULT_MONEYEXCHANGE:
                    view.HandShowMoneyExchange((SFSObject)notification.body);
                    break;
               
                case NotificationID.GAMEPLAYTLMN_EFECT_WIN:
                    view.ShowEfectWin((FinishTLMNModel)notification.body);
                    break;
                case NotificationID.GAMEPLAYTLMN_CARD_FINISH:
                    view.ShowCardFinish((SummaryTLMN)notification.body);
                    break;
                case NotificationID.GAMEPLAYTLMN_RESULT_CARDS:
                    // Only starts the manager's command processing; the body is ignored.
                    GamePlayTLMNManager.Instance.StartProcessCommand();
                    break;
                case NotificationID.GAMEPLAYTLMN_UPDATE_MASTER:
                    view.UpdateMaster((IPlayer)notification.body);
                    break;
                case NotificationID.SERVER_GAMEPLAYTLMN:
                    // Raw server SFSObject payloads go to the manager, not to the view.
                    GamePlayTLMNManager.Instance.CommandRecive((SFSObject)notification.body);
                    break;
                case NotificationID.GAMEPLAYTLMN_DISCARD:
                    GamePlayTLMNManager.Instance.OnDiscard();
                    break;
                case NotificationID.GAMEPLAYTLMN_Draw:
                    view.DrawCard();
                    break;
                case NotificationID.GAMEPLAYTLMN_READY:
                    GamePlayTLMNManager.Instance.OnReady();
                    break;
                // Literal 53 matches the 53u subscription entry and calls OnStart on the manager.
                case 53:
                    GamePlayTLMNManager.Instance.OnStart();
                    break;
                case NotificationID.GAMEPLAYTLMN_SKIP:
                    GamePlayTLMNManager.Instance.OnSkip();
                    break;
                case NotificationID.GAMEPLAYTLMN_SLOT_ADD:
                    view.AddSlot((IPlayer)notification.body);
                    break;
                case NotificationID.GAMEPLAYTLMN_SLOT_REMOVE:
                    view.RemoveSlot((IPlayer)notification.body);
                    break;
                case NotificationID.GAMEPLAYTLMN_TURN:
                    // Body is a three-element object array of username, new-turn flag and time,
                    // for example { name, true, 15f }. The time must be boxed as a float, because
                    // unboxing a boxed int or double to float throws.
                    object[] d = (object[])notification.body;
                    view.Turn((string)d[0], (bool)d[1], (float)d[2]);
                    break;
                case NotificationID.GAMEPLAYTLMN_CARD_CLICK:
                    // Body must be a boxed byte; a boxed int would throw on unboxing.
                    view.OnCardClick((byte)notification.body);
                    break;
                case NotificationID.GAMEPLAYTLMN_WARNING_MSG:
                    view.DisplayMessageWarning((MessageInGameModel)notification.body);
                    break;
                case NotificationID.GAMEPLAYTLMN_DISCARD_DISPLAY:
                    object[] a = (object[])notification.body;
                    // Body array holds card bytes, a username and an int, in that order.
                    view.Discard((byte[])a[0], (string)a[1], (int)a[2]);
                    break;
                case NotificationID.GAMEPLAYTLMN_RESTARTGAME:
                    view.RestartGame();
                    break;
                case NotificationID.START_TIME:
                    view.ShowStartTime((int)notification.body);
                    break;
                case NotificationID.CONFIRM_QUIT_ROOM:
                    // The two quit confirmations lead to different manager calls: OnQuitRoom here
                    // and OnQuitRoomConfirm below.
                    GamePlayTLMNManager.Instance.OnQuitRoom();
                    break;
                case NotificationID.CONFIRM_QUIT_ROOM_XOCDIA:
                    GamePlayTLMNManager.Instance.OnQuitRoomConfirm();
                    break;
                case NotificationID.GAMEPLAYTLMN_DELAY_FINISH:
                    view.ShowDelayFinish((float)notification.body);
                    break;
                case NotificationID.GAMEPLAYTLMN_PlayCardsResult:
                    view.HandUpdateGame((UpdateGameModel)notification.body);
                    break;
                case NotificationID.GAMEPLAYTLMN_GETINFO:
                    object[] b = (object[])notification.body;
                    // The body array must hold at least four entries. Elements 0, 1 and 3 are
                    // passed as strings.
                    view.UpdateUserInfo((string)b[0], (string)b[1],(string)b[3]);
                    break;
                case NotificationID.GAMEPLAYTLMN_CLEAR_STATE:
                    view.OnClearState();
                    break;
                case NotificationID.GAMEPLAYTLMN_DISCARD_WHEN_RESUME:
                    view.ShowDiscardWhenResume((byte[])notification.body);
                    break;
                case NotificationID.GAMEPLAYTLMN_BETTING_INFO:
                    // Body is a boxed int passed on when the game resumes.
                    view.ShowBettingWhenResume((int)notification.body);
                    break;
            }
        }


    }
}
