/*
 * Connects the Xi To table view to the notification bus. It subscribes to a fixed list of Notify
 * ids. Incoming bodies are unboxed and passed either to the view or to GamePlayXitoManager methods
 * such as OnDiscard, OnStart and OnQuitRoom. Server commands come in through REQUEST_COMMAND and
 * HAND and are handed to the manager's command queue. Payload layouts must match the object arrays
 * the manager builds.
 */
using System.Collections.Generic;
using MVC.entrance.gate;
using MVC.interfaces;
using Sfs2X.Entities.Data;

public class GamePlayXitoMediator : ViewMediator
{
    public GamePlayXitoMediator(GamePlayXitoView view, uint id = (uint)eMediatorType.GAME_PLAY) : base(id, view) { }
    /// <summary>
    /// Ids in this list that have no case in handleNotification reach the default branch and are
    /// ignored.
    /// </summary>
    public override IList<uint> listReferNotification()
    {
        return new List<uint>()
        {
			(uint)Notify.SHOW_CARD_OPEN,
			(uint)Notify.UPDATE_GAME,
			(uint)Notify.DRAW_CARDS,
            (uint)Notify.ZOOM_PICKUP_CARD,
			(uint)Notify.ADD_NEW_SLOT,
            (uint)Notify.REMOVE_PLAYER,
            (uint)Notify.HAND,
            (uint)Notify.RESET_TABLE,
            (uint)Notify.FINISH_GAME,
            (uint)Notify.UPDATE_MASTER,
            (uint)Notify.ACTION_DISCARD,
            (uint)Notify.SET_TURN_PLAYER,
            (uint)Notify.SET_STATE_FINISH,
            (uint)Notify.RESET_READY,
            (uint)Notify.NOTIFY_BETMONEY,
			(uint)Notify.NOTIFY_TIMEMILIS,
			(uint)Notify.RESET_GAMEPLAY_QUIT_ROOM,
			(uint)Notify.ON_OPEN_GAME,
			(uint)Notify.SKIP_TURN,
			(uint)Notify.START_GAME_CLICK,
			(uint)Notify.NOTIFY_TIME_WAIT_FINISH,
			(uint)Notify.UPDATE_MONEY_XITO,
			(uint)Notify.UPDATE_TOTAL_ALL,
			(uint)Notify.HANDLER_CHANGE_TURN,
			(uint)Notify.HANDLER_CHANGE_STATE,
			(uint)Notify.HANDLER_ACTION_PLAYER,
			(uint)Notify.ACTION_READY,
			(uint)Notify.REQUEST_COMMAND,
			(uint)Notify.RESET_GAME_PLAY,
			(uint)Notify.QUIT_ROOM_CONFIRM,
			(uint)Notify.ON_FINISH_GAME,
			(uint)Notify.ACTION_BUY_MONEY,
			(uint)Notify.ACTION_MESSAGE,
			(uint)Notify.DRAW_CARDS_CLICK,
			(uint)Notify.UNLOCK_CARD
		};
    }
    public override void handleNotification(INotification notification)
    {
        // If the view component is not a GamePlayXitoView, every notification is dropped.
        GamePlayXitoView view = _viewComponent as GamePlayXitoView;
        if (view != null)
        {
            switch (notification.notifyId)
            {
				case (uint)Notify.SHOW_CARD_OPEN:
		 			object[] data=(object[])notification.body;
					// Element 1 is unboxed as byte, so the card must arrive as a boxed byte.
					view.ShowCardOpen((string)data[0],(byte)data[1]);
					break;
                case (uint)Notify.HAND:						GamePlayXitoManager.Instance.StartProcessCommand();
						break;
				case (uint)Notify.REQUEST_COMMAND:			GamePlayXitoManager.Instance.CommandRecive((SFSObject)notification.body);										
						break;
				case (uint)Notify.UPDATE_GAME:				view.HandUpdateGame((UpdateDataXiToModel)notification.body);																							
						break;
				case (uint)Notify.ADD_NEW_SLOT:             object[] objects = (object[])notification.body;
															view.AddSlot((IPlayer)objects[0],(PlayerModel)objects[1],(UpdateDataXiToModel)objects[2]);
															break;
				case (uint)Notify.QUIT_ROOM_CONFIRM:		GamePlayXitoManager.Instance.OnQuitRoomConfirm();
															break;
				case (uint)Notify.RESET_GAMEPLAY_QUIT_ROOM:	GamePlayXitoManager.Instance.OnQuitRoom();
															break;
				case (uint)Notify.ACTION_BUY_MONEY:			view.HandShowMoneyExchange((SFSObject)notification.body);
															break;
				case (uint)Notify.FINISH_GAME:				view.StartCoroutine(view.ShowEfectWin((ActionGameXiToModel)notification.body));
															break;
				case (uint)Notify.ON_FINISH_GAME:			view.ShowCardFinish((SummaryTLMN)notification.body);
														    break;
				case (uint)Notify.UPDATE_MASTER:			view.UpdateMaster((IPlayer)notification.body);
														    break;
				case (uint)Notify.ACTION_DISCARD:			GamePlayXitoManager.Instance.OnDiscard();
															break;
				case (uint)Notify.DRAW_CARDS:				object[] objects2 = (object[])notification.body;
															// The arguments are in the manager's order: new card
															// count, old card count, the local hand bytes, then
															// the public-card bytes.
															view.DrawCard((int)objects2[0],(int)objects2[1],(byte[])objects2[2],(byte[])objects2[3]);																
														break;			
				case (uint)Notify.ACTION_READY:				GamePlayXitoManager.Instance.OnReady();															
														break;
				case (uint)Notify.START_GAME_CLICK:			GamePlayXitoManager.Instance.OnStart();			
														break;
				case (uint)Notify.SKIP_TURN:				GamePlayXitoManager.Instance.OnSkip();
															break;						
				case (uint)Notify.REMOVE_PLAYER:			view.RemoveSlot((IPlayer)notification.body);
															break;															
				case (uint)Notify.RESET_GAME_PLAY:			view.RestartGame();
														break;
				case (uint)Notify.NOTIFY_TIMEMILIS:	
												view.ShowStartTime((int)notification.body);
												break;			
				case (uint)Notify.NOTIFY_TIME_WAIT_FINISH:	
												// The manager sends a float (time/2000-2). Unboxing
												// as float needs exactly that type, and an int or
												// double would throw.
												view.ShowDelayFinish((float)notification.body);
												break;							
				case (uint)Notify.UPDATE_MONEY_XITO:		object[] objs = (object[])notification.body;
															// Money is unboxed as long, so the payload must hold
															// a boxed long.
															view.UpdateMoneyXiTo((string)objs[0],(long)objs[1]);
															break;
				case (uint)Notify.UPDATE_TOTAL_ALL:		object[] obj3 = (object[])notification.body;
															view.UpdateAllBetting((long)obj3[0],(long)obj3[1]);
															break;
				case (uint)Notify.HANDLER_CHANGE_STATE:		view.HandChangeState((ActionGameXiToModel)notification.body);															
															break;
				case (uint)Notify.HANDLER_CHANGE_TURN:		object[] obj = (object[])notification.body;
															// The order is userName, time, allowed-action bytes,
															// minimum bet, maximum bet. Each long is unboxed
															// directly, so the model fields must be long.
															view.HandChangeTurn((string)obj[0],(long)obj[1],(byte[])obj[2],(long)obj[3],(long)obj[4]);																														
															break;
				case (uint)Notify.HANDLER_ACTION_PLAYER:	object[] o = (object[])notification.body;
															// The bet animation runs as a coroutine on the view.
															// The action byte comes from
															// ActionGameXiToModel.action.
															view.StartCoroutine(view.OnPlayerBet((string)o[0],(long)o[1],(byte)o[2],(long)o[3]));
															break;
                default:
                    break;
            }
        }
    }
}
