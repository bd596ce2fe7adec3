/*
 * Relays wheel-spin notifications to a VongQuayView. It subscribes to six notification ids. Most
 * are unpacked from the notification body and forwarded to view methods, while START_VONGQUAY goes
 * to the VongQuayManager singleton instead.
 */
using MVC.interfaces;
using System.Collections.Generic;
using UnityEngine;

namespace MVC.entrance.gate
{
    public class VongQuayMediator : ViewMediator
    {

        /// <summary>
        /// The mediator registers under id 35 unless another id is passed, together with the view
        /// it drives.
        /// </summary>
        public VongQuayMediator(VongQuayView view, uint id = 35u) : base(id, view)
        {

        }
        public override IList<uint> listReferNotification()
        {
            // Only these ids reach handleNotification.
            return new List<uint> { 
                (uint)NotifyConstant.UPDATE_DATA_VONGQUAY,
                (uint)NotifyConstant.START_VONGQUAY,
                (uint)NotifyConstant.QUAY_VONGQUAY,
                (uint)NotifyConstant.NUMBER_FREE_VONGQUAY,
                (uint)NotifyConstant.UPDATE_USER_AWARDS,
                (uint)NotifyConstant.UPDATE_USER_NOTI_SOCKET
            };
        }
        public override void handleNotification(INotification notification)
        {
            VongQuayView _instance = _viewComponent as VongQuayView;
            // When the view component is not a VongQuayView, every notification is silently
            // ignored, including START_VONGQUAY, which does not use the view.
            if (_instance != null)
            {
                switch (notification.notifyId)
                {
                    case (uint)NotifyConstant.UPDATE_USER_NOTI_SOCKET:
                        {
                            // The body is an object array: element 1 is parsed as a long, and
                            // elements 3 and 0 must be strings or the casts throw.
                            object[] _params = (object[])notification.body;
                            _instance.updateMoney(long.Parse(_params[1].ToString()), (string)_params[3], (string)_params[0]);
                            break;
                        }

                    case (uint)NotifyConstant.UPDATE_DATA_VONGQUAY:
                        {
                            _instance.UpdateData((UpdateDataVongQuayModel)notification.body);
                            break;
                        }

                    case (uint)NotifyConstant.START_VONGQUAY:
                        {
                            VongQuayManager.Instance.StartGame((string)notification.body);
                            break;
                        }

                    case (uint)NotifyConstant.QUAY_VONGQUAY:
                        {
                            _instance.Quay((FinishMiniPokerModel)notification.body);
                            break;
                        }

                    case (uint)NotifyConstant.NUMBER_FREE_VONGQUAY:
                        {
                            // Both elements must be boxed ints; an unboxing cast from any other
                            // numeric type throws InvalidCastException.
                            object[] _params = (object[])notification.body;
                            _instance.ShowFree((int)_params[0], (int)_params[1]);
                            break;
                        }

                    case (uint)NotifyConstant.UPDATE_USER_AWARDS:
                        {
                            // ShowUserAwards is a coroutine, so it runs on the view's
                            // MonoBehaviour and stops if that object is deactivated or destroyed.
                            _instance.StartCoroutine(_instance.ShowUserAwards((UpdateUserAwardsModel)notification.body));
                            break;
                        }
                }
            }
        }
    }
}
