using System.Collections.Generic;
using MVC.interfaces;

namespace MVC.entrance.gate
{
    /// <summary>
    /// Cổng trung tâm: chuyển mỗi thông báo, ngay lập tức và theo thứ tự đăng ký, tới mọi mediator lắng nghe id đó.
    /// </summary>
    public class Gate : INotifyer
    {
        public static readonly Gate instance = new Gate();

        private readonly List<ViewMediator> mediators = new List<ViewMediator>();

        public void registerMediator(ViewMediator mediator)
        {
            mediators.Add(mediator);
        }

        public void removeMediator(uint id)
        {
            mediators.RemoveAll(x => x.id == id);
        }

        public void sendNotification(uint notifyId, object body = null)
        {
            INotification notification = new Notification(notifyId, body);
            foreach (ViewMediator mediator in mediators.ToArray())
            {
                if (mediators.Contains(mediator) && mediator.listReferNotification().Contains(notifyId))
                {
                    mediator.handleNotification(notification);
                }
            }
        }
    }
}
