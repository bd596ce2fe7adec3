/*
 * This popup shows the player's invite code and turns each button press into a notification sent
 * through Gate. Awake registers InviteFriendMediator, and Start runs after Awake, so the mediator
 * is registered before Start sends its first requests. The mediator is removed by the popup's ID
 * when the popup is destroyed.
 */
using MVC.entrance.gate;
using UnityEngine.UI;

/// <summary>
/// Mời bạn: mã mời của người chơi (InviteFriendMediator).
/// </summary>
public class InviteFriendView : PopupBase
{
    public const uint ID = 45;

    public Text txtInviteCode;
    public InputField inputInviteCode;
    public Button btnEmail, btnInviteFacebook, btnLikeFacebook, btnShareFacebook, btnSMS, btnConfirmCode;

    public override string uiName
    {
        get
        {
            return "ui_invite_friend";
        }
    }

    void Awake()
    {
        Gate.instance.registerMediator(new InviteFriendMediator(this));
    }

    public override void Start()
    {
        base.Start();
        // Each listener only sends a notification id and does nothing else locally.
        btnEmail.onClick.AddListener(() => Gate.instance.sendNotification(NotificationList.INVITE_EMAIL_NAME));
        btnInviteFacebook.onClick.AddListener(() => Gate.instance.sendNotification(NotificationList.INVITE_FACE_NAME));
        btnLikeFacebook.onClick.AddListener(() => Gate.instance.sendNotification(NotificationList.LIKE_FACE_NAME));
        btnShareFacebook.onClick.AddListener(() => Gate.instance.sendNotification(NotificationList.SHARE_FACE_NAME));
        btnSMS.onClick.AddListener(() => Gate.instance.sendNotification(NotificationList.INVITE_SMS_NAME));
        // The code field's text is read when the button is clicked and sent as the notification
        // body. It is not checked here.
        btnConfirmCode.onClick.AddListener(() => Gate.instance.sendNotification(NotificationList.CONFIRM_INVITE_CODE, inputInviteCode.text));
        // The invite code and the invite text are requested as soon as the popup starts.
        Gate.instance.sendNotification(NotificationList.GET_INVITE_CODE_NAME);
        Gate.instance.sendNotification(NotificationList.GET_INVITE_FRIEND_CONTENT);
    }

    public void SetInviteCode(string code)
    {
        txtInviteCode.text = code;
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        // Removal is by ID (45), so it undoes the Awake registration only if InviteFriendMediator
        // registers under that id.
        Gate.instance.removeMediator(ID);
    }
}
