/*
 * Routes invite-friend notifications between the view and the InviteFriendManager singleton. Seven
 * notifications map to manager calls that take no arguments: email, Facebook invite, like and
 * share, SMS, fetching the code and fetching the content. CONFIRM_INVITE_CODE hands its string
 * body to ConfirmInviteCode. RESPONSE_INVITE_CODE pushes its string body into the view through
 * SetInviteCode.
 */
using System.Collections.Generic;
using System.Collections;
using MVC.interfaces;
using MVC.entrance.gate;
using UnityEngine;


public class InviteFriendMediator : ViewMediator
{
    /// <summary>
    /// The id defaults to the view's own ID constant, so the mediator uses that value unless a
    /// caller passes another.
    /// </summary>
    public InviteFriendMediator(InviteFriendView view, uint id = InviteFriendView.ID) : base(id, view) { }

    public override IList<uint> listReferNotification()
    {
        return new List<uint>()
        {
            NotificationList.INVITE_EMAIL_NAME,
            NotificationList.INVITE_FACE_NAME,
            NotificationList.LIKE_FACE_NAME,
            NotificationList.SHARE_FACE_NAME,
            NotificationList.INVITE_SMS_NAME,
            NotificationList.GET_INVITE_CODE_NAME,
            NotificationList.RESPONSE_INVITE_CODE,
            NotificationList.CONFIRM_INVITE_CODE,
            NotificationList.GET_INVITE_FRIEND_CONTENT,
        };
    }

    public override void handleNotification(INotification notification)
    {
        InviteFriendView inviteFriendView = _viewComponent as InviteFriendView;
        // Every case runs only when the held component is an InviteFriendView, even the cases that
        // only call the manager; otherwise the notification is dropped.
        if (inviteFriendView != null)
        {
            switch (notification.notifyId)
            {
                case NotificationList.INVITE_EMAIL_NAME:
                    InviteFriendManager.Instance.InviteEmail();
                    break;
                case NotificationList.INVITE_FACE_NAME:
                    InviteFriendManager.Instance.InviteFacebook();
                    break;
                case NotificationList.LIKE_FACE_NAME:
                    InviteFriendManager.Instance.LikeFacebook();
                    break;
                case NotificationList.SHARE_FACE_NAME:
                    InviteFriendManager.Instance.ShareFacebook();
                    break;
                case NotificationList.INVITE_SMS_NAME:
                    InviteFriendManager.Instance.InviteSMS();
                    break;
                case NotificationList.GET_INVITE_CODE_NAME:
                    InviteFriendManager.Instance.GetInviteCode();
                    break;
                case NotificationList.RESPONSE_INVITE_CODE:
                    // A string cast lets a null body through as null, while a body of any other
                    // type throws InvalidCastException.
                    inviteFriendView.SetInviteCode((string)notification.body);
                    break;
                case NotificationList.CONFIRM_INVITE_CODE:
                    // The same cast rule applies here: the body must be a string or null.
                    InviteFriendManager.Instance.ConfirmInviteCode((string)notification.body);
                    break;
                case NotificationList.GET_INVITE_FRIEND_CONTENT:
                    InviteFriendManager.Instance.GetInviteContent();
                    break;
                default:
                    break;
            }
        }
    }
}
