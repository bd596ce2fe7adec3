using MVC.entrance.gate;
using UnityEngine.UI;

/// <summary>
/// Mời bạn: mã mời của người chơi (InviteFriendMediator).
/// </summary>
public class InviteFriendView : PopupBase
{
    public const uint ID = 45;

    public Text txtInviteCode;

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

    public void SetInviteCode(string code)
    {
        txtInviteCode.text = code;
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        Gate.instance.removeMediator(ID);
    }
}
