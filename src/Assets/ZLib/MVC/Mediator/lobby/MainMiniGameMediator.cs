/*
 * Connects a MiniGameView to the notification system. It subscribes to six notification ids, and
 * for each one it either updates the view or asks MainMiniGameManager to create a room. Each
 * notification's body is cast to the type its case expects, so senders must supply a string, int
 * or bool to match.
 */
using UnityEngine;
using System.Collections;
using MVC.entrance.gate;
using MVC.interfaces;
using System.Collections.Generic;

public class MainMiniGameMediator : ViewMediator
{
    /// <summary>
    /// Registers under id 32 unless another id is given.
    /// </summary>
    public MainMiniGameMediator(MiniGameView view, uint id = 32u) : base(id, view)
    {
    }

    public override System.Collections.Generic.IList<uint> listReferNotification()
    {
        return new List<uint> {
            SHOW_TIME_TAI_XIU,
            MINI_POKER,
            XOSO,
            SHOW_MINIGAME,
            FREE_VONGQUAY,
            SHOW_TIME_FREE_VONGQUAY,
		};
    }

    public override void handleNotification(INotification notification)
    {
        // If the view component is not a MiniGameView, no notification has any effect, including
        // the room requests that do not touch the view.
        MiniGameView v = _viewComponent as MiniGameView;

        if (v != null)
        {
            switch (notification.notifyId)
            {
                case SHOW_TIME_TAI_XIU:
                    v.ShowTimeTaiXiu((string)notification.body);
                    break;
                case MINI_POKER:
                    // MINI_POKER and XOSO take the same path: the int body becomes the room id
                    // sent to the server.
                    ManagerSingleton<MainMiniGameManager>.Instance.CreateMiniGameRoom((int)notification.body);
                    break;
                case XOSO:
                    ManagerSingleton<MainMiniGameManager>.Instance.CreateMiniGameRoom((int)notification.body);
                    break;
                case SHOW_MINIGAME:
                    v.ShowMiniGame();
                    break;
                case FREE_VONGQUAY:
                    // A body that is not a bool makes this unboxing cast throw.
                    v.ShowFreeVongQuay((bool)notification.body);
                    break;
                case SHOW_TIME_FREE_VONGQUAY:
                    v.ShowTimeFreeVongQuay((string)notification.body);
                    break;
                default:
                    break;
            }
        }
    }
}
