using System.Collections.Generic;
using MVC.entrance.gate;
using MVC.interfaces;

/// <summary>
/// Mediator của cửa sổ chat: nhận lời chat của phòng (171u từ GamePlayBase: người nói, lời).
/// </summary>
public class ChatMediator : ViewMediator
{
    public const uint ID = 171;

    public ChatMediator(ChatView view, uint id = ID) : base(id, view) { }

    public override IList<uint> listReferNotification()
    {
        return new List<uint>() { (uint)GamePlayNotification.PLAYING_CHAT };
    }

    public override void handleNotification(INotification notification)
    {
        // Any other view type is ignored.
        ChatView view = _viewComponent as ChatView;
        if (view != null)
        {
            // The body must be a string array holding the speaker, then the text. Any other body
            // makes this cast or indexing throw.
            string[] data = (string[])notification.body;
            view.ShowChat(data[0], data[1]);
        }
    }
}
