/*
 * Message contract: an id that mediators filter on, plus an untyped payload.
 */
namespace MVC.interfaces
{
    public interface INotification
    {
        uint notifyId { get; }
        object body { get; }
    }
}
