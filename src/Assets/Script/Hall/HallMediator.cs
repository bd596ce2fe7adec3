/*
 * Connects the hall view to the notification system. listReferNotification names the notification
 * ids this mediator receives, and handleNotification routes each one either to a HallView method
 * or to HallManager.Instance. Money, banners, the new-mail marker and mini-game effects go to the
 * view, while joining, room creation, registration, banner fetching and logout go to HallManager.
 */
using UnityEngine;
using System.Collections;
using MVC.interfaces;
using MVC.entrance.gate;
using MVC.Layer.Notications;
using System.Collections.Generic;

public class HallMediator : ViewMediator
{

    public HallMediator(HallView view, uint id = (uint)EMediatorType.hall) : base(id, view)
    {
    }

    public override IList<uint> listReferNotification()
    {
        // Each of these thirteen ids has a matching case in handleNotification.
        return new List<uint>()
        {
            (uint)HallNotication.JOIN_GAME_ROOM,
            (uint)PopupNotication.AD_USER,
            (uint)HallNotication.ADD_GAME_SCREEN,
            (uint)HallNotication.CREATE_GAME_ROOM,
            (uint)PopupNotication.BUY_COIN_SUCCESS,
            (uint)CommandNotication.SHOW_BANNER,
            (uint)PopupNotication.SET_LIST_BANNER,
            (uint)HallNotication.UPDATE_SCORE,       // update so tien
            (uint)HallNotication.NEW_MAIL,           // nhận thư mới
            (uint)HallNotication.SHOW_MINIGAME,
            (uint)PopupNotication.UPDATE_USER_INFO,
			(uint)PopupNotication.UPDATE_SCORE,
            (uint)HallNotication.SHOW_VONG_QUAY_EF,
        };
    }

    public override void handleNotification(INotification notification)
    {
        // The as cast yields null for any other view type, in which case every notification is
        // dropped.
        HallView _view = _viewComponent as HallView;

        if (_view != null)
        {
            switch (notification.notifyId)
            {
				// This id, UPDATE_USER_INFO and HallNotication.UPDATE_SCORE all just refresh the
				// money display.
				case (uint)PopupNotication.UPDATE_SCORE:
					_view.UpdateMoney();
					break;

                case (uint)PopupNotication.UPDATE_USER_INFO:
                    _view.UpdateMoney();
                    break;

                case (uint)HallNotication.SHOW_VONG_QUAY_EF:
                    // KhoiTaoLaiEF is started as a coroutine on the view rather than called
                    // directly.
                    _view.StartCoroutine(_view.KhoiTaoLaiEF());
                    break;

                case (uint)HallNotication.UPDATE_SCORE:
                            // update so tien
                    _view.UpdateMoney();
                    break;

                case (uint)HallNotication.JOIN_GAME_ROOM:
                    // request join game room
                    HallManager.Instance.OnJoinRoom((HallRoomModel)notification.body);                    
                    break;
                case (uint)HallNotication.CREATE_GAME_ROOM:
                    // The body is unboxed as an int, so a body of any other type throws.
                    HallManager.Instance.OnJoinGame((int)notification.body);
                    break;
                case (uint)HallNotication.ADD_GAME_SCREEN:
                    // them 1 game vao man hinh hall
                    _view.AddGame((HallRoomModel)notification.body);
                   
                    break;
                
                case (uint)PopupNotication.AD_USER:
                    HallManager.Instance.SendRegistrationId();
                    break;
                case (uint)PopupNotication.BUY_COIN_SUCCESS:
                    // A successful coin purchase calls HallManager.Instance.OnLogout.
                    HallManager.Instance.OnLogout();
                    break;
                case (uint)CommandNotication.SHOW_BANNER:
                    HallManager.Instance.GetListBanners();
                    break;
                case (uint)PopupNotication.SET_LIST_BANNER:
                    // The banner list arrives in the body as an ArrayList.
                    _view.AddBanner((ArrayList)notification.body);
                    break;
                case (uint)HallNotication.NEW_MAIL:
                    _view.ShowNotificationNewMail();
                    break;
                case (uint)HallNotication.SHOW_MINIGAME:
                    _view.ShowVongQuay();
                    break;
            }
        }

    }
}
