/*
 * Routes gameplay notifications to the GamePlayBaCayView and to the GamePlayBaCayManager
 * singleton. It declares the notification ids it listens for. When one arrives, it casts the body
 * to the shape that id carries and calls the matching view or manager method. Animated steps such
 * as drawing cards and revealing a card run as coroutines on GameManager.Instance rather than on
 * the view. If the view component is not a GamePlayBaCayView, the whole switch is skipped.
 */
using MVC.entrance.gate;
using MVC.interfaces;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameplayBaCayMediator : ViewMediator
{
    public GameplayBaCayMediator(GamePlayBaCayView view, uint id = 4) : base(id, view)
    {
    }

    #region implemented abstract members of Mediator

    /// <summary>
    /// A new list is built on each call, and shared GamePlayNotification ids sit beside
    /// BaCay-specific ones. Each id is cast to uint so it compares directly with
    /// notification.notifyId.
    /// </summary>
    public override IList<uint> listReferNotification()
    {
        return new List<uint>()
        {
            (uint)GamePlayNotification.UPDATE_MONEY_FROM_OTHER_TO,
            (uint)GamePlayNotification.UPDATE_MONEY_FROM_USER_TO,
            (uint)GamePlayNotification.UPDATE_MONEY_FROM_OTHER_TO_OTHER,
            (uint)GamePlayNotification.UPDATE_MONEY_FROM_USER_TO_OTHER,
            (uint)GameplayBaCayNotification.START_COUNT_DOWN,
            (uint)GameplayBaCayNotification.DRAW_CARD,
            (uint)GameplayBaCayNotification.UPDATE_USER_INFORMATION,
            (uint)GameplayBaCayNotification.UPDATE_MASTER,
            (uint)GameplayBaCayNotification.REQUEST_ADD_COMMAND_TO_QUEUE,
            (uint)GamePlayNotification.RES_UPDATE_GAME,
            (uint)GameplayBaCayNotification.RESTART_GAME,
            (uint)GameplayBaCayNotification.SHOW_START_TIME,
            (uint)GameplayBaCayNotification.QUIT_ROOM,
            (uint)GamePlayNotification.REQUEST_QUIT_GAME,//sendnotification để bắt sự kiện player click x ở ui game
            (uint)GamePlayNotification.QUIT_ROOM_CONFIRM,
            (uint)GamePlayNotification.RES_UPDATE_GAME,
            (uint)GameplayBaCayNotification.ADD_SLOT,
            (uint)GameplayBaCayNotification.REMOVE_SLOT,
            (uint)GameplayBaCayNotification.FINISH_GAME_BACAY,
            (uint)GameplayBaCayNotification.BANKER,
            (uint)GamePlayNotification.PLAYING_CHAT,
            (uint)GameplayBaCayNotification.DISPLAY_PLAYER_BETTING,
            (uint)GameplayBaCayNotification.VIEW_CARD_BOCCAI,
            (uint)GameplayBaCayNotification.CHANGE_TYPE_GAME
        };
    }

    /// <summary>
    /// Every case casts notification.body directly rather than with "as". A sender whose body has a
    /// different shape therefore throws InvalidCastException here instead of being silently
    /// ignored.
    /// </summary>
    public override void handleNotification(INotification notification)
    {
        // The "as" cast yields null when the component is missing or of another type, and that
        // null check is what stops the handler.
        GamePlayBaCayView view = _viewComponent as GamePlayBaCayView;

        if (view != null)
        {
            switch (notification.notifyId)
            {
                case (uint)GameplayBaCayNotification.DISPLAY_PLAYER_BETTING:
                    // The body is {userName, amount}. This param variable is scoped to the whole
                    // switch block, so the later cases reuse it by assignment without declaring it
                    // again.
                    object[] param = (object[])notification.body;
                    // Unboxing with (long) needs a boxed long, so a sender that boxes an int as
                    // the amount throws here.
                    view.ShowPlayerBetting((string)param[0], (long)param[1]);
                    break;

                case (uint)GameplayBaCayNotification.VIEW_CARD_BOCCAI:
                    // The body is a single boxed byte. The coroutine is owned by
                    // GameManager.Instance, so it keeps running on that object rather than on the
                    // view.
                    GameManager.Instance.StartCoroutine(view.ViewCardBocCai((byte)notification.body));
                    break;

                case (uint)GameplayBaCayNotification.REQUEST_ADD_COMMAND_TO_QUEUE:  //Để bắt sendnotification mỗi frame
                    GamePlayBase<GamePlayBaCayManager>.Instance.StartProcessCommand();
                    break;

                case (uint)GameplayBaCayNotification.UPDATE_MASTER:
                    view.UpdateMaster((IPlayer)notification.body);
                    break;

                case (uint)GameplayBaCayNotification.QUIT_ROOM:
                    GamePlayBase<GamePlayBaCayManager>.Instance.OnQuitRoom();
                    break;

                case (uint)GamePlayNotification.QUIT_ROOM_CONFIRM:
                    GamePlayBase<GamePlayBaCayManager>.Instance.OnQuitRoomConfirm();
                    break;

                case (uint)GamePlayNotification.RES_UPDATE_GAME:
                    view.HandUpdateGame((UpdateGameModel)notification.body);
                    break;

                case (uint)GameplayBaCayNotification.DRAW_CARD:
                    // DrawCard takes no data from the body; the notification only acts as a
                    // trigger.
                    GameManager.Instance.StartCoroutine(view.DrawCard());
                    break;

                case (uint)GameplayBaCayNotification.BANKER:
                    view.HandBanker((string)notification.body);
                    break;

                case (uint)GameplayBaCayNotification.FINISH_GAME_BACAY:
                    view.HandFinishView((FinishGamePlayBaCayModel)notification.body);
                    break;

                case (uint)GameplayBaCayNotification.CHANGE_TYPE_GAME: // xu ly 1 an ca ( thoat ra bang nha cai bi chuyen qua kieu choi 1 an tat)
                    view.HandChangeTypeGame((byte)notification.body);
                    break;

                case (uint)GameplayBaCayNotification.ADD_SLOT:
                    view.AddSlot((IPlayer)notification.body);
                    break;

                case (uint)GameplayBaCayNotification.REMOVE_SLOT:
                    view.RemoveSlot((IPlayer)notification.body);
                    break;

                case (uint)GameplayBaCayNotification.UPDATE_USER_INFORMATION:
                    param = (object[])notification.body;
                    // The slots are read by Info enum positions, not by fixed indexes. Money
                    // arrives as a string, so the sender formats it.
                    view.UpdateUserInfo((string)param[(int)Info.USERNAME], (string)param[(int)Info.MONEY], (string)param[(int)Info.CURRENCY]);
                    break;

                case (uint)GameplayBaCayNotification.RESTART_GAME:
                    view.RestartGame();
                    break;

                case (uint)GameplayBaCayNotification.SHOW_START_TIME:
                    // The username defaults to empty for bodies that carry only the time and the
                    // byte value.
                    string userName = String.Empty;
                    param = (object[])notification.body;
                    // Example: {30L, (byte)1} passes an empty name, while {30L, (byte)1, "abc"}
                    // passes "abc". A body with fewer than two items throws
                    // IndexOutOfRangeException at the call below.
                    if (param.Length == 3)
                    {
                        userName = (string)param[2];
                    }
                    view.ShowStartTime((long)param[0], (byte)param[1], userName);

                    break;
            }
        }
    }

    #endregion implemented abstract members of Mediator
}
