/*
 * Message that Gate builds for each send; its id and body are set once in the constructor, as both
 * setters are private.
 */
using MVC.interfaces;

namespace MVC.entrance.gate
{
    public class Notification : INotification
    {
        public Notification(uint notifyId, object body)
        {
            this.notifyId = notifyId;
            this.body = body;
        }

        public uint notifyId { get; private set; }
        public object body { get; private set; }
    }
}
