/*
 * Sender contract; Gate implements it, passing each call at once to matching mediators.
 */
namespace MVC.interfaces
{
    public interface INotifyer
    {
        void sendNotification(uint notifyId, object body = null);
    }
}
