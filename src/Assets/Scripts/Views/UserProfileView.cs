/*
 * Profile popup that registers a mediator on the Gate in Awake and calls removeMediator when
 * destroyed. ShowData fills its labels from a UserInfo and decides which buttons to show. The chat
 * and add-friend buttons later read the userInfo that ShowData stored, so they depend on it having
 * run. Button visibility is worked out on each call by comparing the shown user with the local
 * player.
 */
using MVC.entrance.gate;
using UnityEngine;
using UnityEngine.UI;

public class UserProfileView : MonoBehaviour
{


    public Button btnChat;
    public Button btnInvite;
    public Button btnExit;
    public Text lblName;
    public Text lblUserName;
    public Text lblGender;
    public Text lblWin;
    public Text lblMoney;
    public Text lblLevel;
    public Text lblExp;
    public Text lblVip;
    public Text lblOnline;
    public RawImage avatar;
    public GameObject imgDuocChon;
    public UserInfo userInfo;

    public GameObject isWP;
    public GameObject isElse;

    // Use this for initialization
    void Awake()
    {
        Utility.ChangeFrontInObject(gameObject);
        // OnDestroy pairs this registration with removeMediator(13), so each popup instance
        // registers once and removes once.
        Gate.instance.registerMediator(new UserProfileMediator(this));
        btnChat.onClick.AddListener(delegate () {
            OnClickSendMessage();
        });
        btnInvite.onClick.AddListener(delegate () {
            OnClickAddFriend();
        });
        btnExit.onClick.AddListener(delegate () {
            OnClickExit();
        });
        // isWP is always hidden and isElse always shown, and the Mask on the avatar's parent is
        // switched on so the avatar is clipped by it.
        isWP.SetActive(false);
        avatar.transform.parent.GetComponent<Mask>().enabled = true;
        isElse.SetActive(true);
        
    }

    private void OnDestroy()
    {
        Gate.instance.removeMediator(13);
    }

    public void CheckOpenButton(UserInfo user)
    {
        // For another player, chat is left as it was and only the invite button is toggled. When
        // you view your own profile, both chat and invite are hidden.
        if (user.username != GameManager.Instance.userInfo.username)
        {
            switch (GameManager.Instance.GAME)
            {
                case EGame.None:
                    break;
                case EGame.TLMN:
                   IPlayer p_tlmn = GamePlayTLMNManager.Instance.playersInRoom.Find((p) => { return p.playerInfo.username == GameManager.Instance.userInfo.username; });
                    break;
                case EGame.BaCay:
                  IPlayer p_bacay = GamePlayBaCayManager.Instance.playersInRoom.Find((p) => { return p.playerInfo.username == GameManager.Instance.userInfo.username; });
                    break;
                case EGame.XocDia:
                    break;
                case EGame.BauCua:
                    break;
                case EGame.Roulette:
                    break;
                case EGame.ChickenFeed:
                    break;
                case EGame.Phom:
                    break;
                default:
                    break;
            }

            // A null friend_status counts as not a friend, so the invite button shows. Only the
            // exact string "ACCEPT" hides it.
            if(user.friend_status != null && user.friend_status.Equals("ACCEPT"))
            {
                btnInvite.gameObject.SetActive(false);
            }
            else
            {
                btnInvite.gameObject.SetActive(true);
            }

        }
        else
        {
            btnChat.gameObject.SetActive(false);
            btnInvite.gameObject.SetActive(false);
        }
    }

    public void ShowData(UserInfo _user)
    {
        // CheckOpenButton works only on its argument, so setting the buttons before userInfo is
        // assigned does not affect it.
        CheckOpenButton(_user);
        this.userInfo = _user;
        lblUserName.text = _user.username;
        lblName.text = _user.fullName;
        // Only a gender of 1 maps to the first label. A value of 0, 2 or anything else shows the
        // second.
        lblGender.text = _user.gender == 1 ? "Nam" : "Nữ";
        lblMoney.text = Utility.Convert.Chip(_user.money);
        lblLevel.text = _user.level.ToString();
        lblVip.text = _user.vip.ToString();
        // Online time is always written as 0 minutes and is never read from the user.
        lblOnline.text = 0 + " phút";
        lblExp.text = Utility.Convert.Chip(_user.exp);
        // With a null or empty avatar URL no download starts, and the RawImage keeps whatever
        // texture and active state it already had.
        if (!string.IsNullOrEmpty(_user.avatar))
        {
            ServerWeb.GetImageFromUrl(_user.avatar, null, (Texture texture) =>
            {
                // The image arrives later, so the view may have been destroyed by then. This check
                // stops the callback from touching a RawImage that no longer exists.
                if (this.avatar != null && !this.avatar.IsDestroyed())
                {
                    this.avatar.texture = (Texture2D)texture;
                    this.avatar.gameObject.SetActive(true);
                }
            });
        }
        return;
    }

    public void OnClickExit()
    {
        UIManager.Instance.closeWindow("ui_player_info", true);
    }

    public void OnClickSendMessage()
    {
        UIManager.Instance.openWindow("ui_mail");
        // The window is looked up by name right after it opens. If nothing named "ui_mail" is
        // found, the mail setup is skipped but the profile still closes.
        GameObject go = GameObject.Find("ui_mail");
        if (go != null)
        {
            go.GetComponent<MessageView>().not_load_message = true;
            go.GetComponent<MessageView>().ShowUiGuiThu(userInfo.username, string.Empty, string.Empty);
            go.GetComponent<MessageView>().btnSearchFriend.gameObject.SetActive(false);
        }
        OnClickExit();
    }

    public void OnClickAddFriend()
    {
        // Sends the request through BuddyManager, not through the HTTP add-friend call in
        // UserProfileManager.
        ManagerSingleton<BuddyManager>.Instance.SendRequestFriend(userInfo.username);
    }

    public void OnClickKick()
    {
        // Acts on the user held by UserProfileManager, not on this view's userInfo, so SetData
        // must already have been given the target player.
        ManagerSingleton<UserProfileManager>.Instance.OnClickUser();
    }
}
