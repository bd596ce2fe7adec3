/*
 * Base mediator that Gate delivers to: on each send, Gate asks listReferNotification for the ids a
 * mediator wants and calls handleNotification only when the id is listed. Subclasses override both
 * methods, since the base listens to nothing and ignores whatever it receives.
 */
using System.Collections.Generic;
using MVC.interfaces;

namespace MVC.entrance.gate
{
    public class ViewMediator
    {
        // Thông báo mà các mediator nghe theo tên trần; giá trị trùng với nơi gửi.
        public const uint GOTO_REGISTER_GAME = Const.GOTO_REGISTER_GAME;
        public const uint GOTO_HALL_GAME = Const.GOTO_HALL_GAME;
        public const uint GOTO_FACEBOOK_GAME = Const.GOTO_FACEBOOK_GAME;
        public const uint GOTO_CHANEL_PLAY_GAME = Const.GOTO_CHANEL_PLAY_GAME;
        /// <summary>
        /// The values from 291 on are also reused by NotifyConst, where MINI_POKER and XOSO get
        /// second names.
        /// </summary>
        public const uint SHOW_LOGIN_FORM = 7u;
        public const uint SHOW_MINIGAME = 291u;
        public const uint SHOW_TIME_TAI_XIU = 293u;
        public const uint MINI_POKER = 294u;
        public const uint XOSO = 295u;
        public const uint FREE_VONGQUAY = 296u;
        public const uint SHOW_TIME_FREE_VONGQUAY = 297u;

        /// <summary>
        /// Gate.removeMediator drops every registered mediator with this id, so all mediators left
        /// at the default 0 are removed together.
        /// </summary>
        public uint id { get; private set; }
        protected object _viewComponent;

        public ViewMediator(uint id = 0, object view = null)
        {
            this.id = id;
            _viewComponent = view;
        }

        public virtual IList<uint> listReferNotification()
        {
            // A fresh empty list on each call, and Gate calls this for every mediator on every
            // send.
            return new List<uint>();
        }

        public virtual void handleNotification(INotification notification)
        {
        }
    }
}
