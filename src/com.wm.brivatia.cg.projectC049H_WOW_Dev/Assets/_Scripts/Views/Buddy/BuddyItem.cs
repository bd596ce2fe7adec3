/*
 * Shows one entry of a buddy list and turns its clicks into notifications or web requests. SetData
 * reads type and index, so both must be set before it is called. It stores the model, shows the
 * buttons that match type, picks a background sprite by index parity and loads the avatar from its
 * URL. Accept and reject send CONFIRM_FRIEND through Gate with the username and a decision string,
 * and BuddyMediator passes these on to BuddyManager. Clicking the item itself calls the static
 * OnInfoClick, which fetches account info, fills UserProfileManager and opens the player info
 * window.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using MVC.entrance;
using MVC.entrance.gate;

public class BuddyItem : MonoBehaviour {
	/// <summary>
	/// Values for type, which decides the buttons SetData shows.
	/// </summary>
	public const int REQUEST_FRIEND = 0;
	public const int ALL_FRIEND = 1;
	public const int INVITE_FRIEND = 2;
    
    public Text username;
    public Button btnInvite;
    public Button btnDongY;
    public Button btnXoa;
    public RawImage avatar_buddy_item;    
	public int type;
    /// <summary>
    /// Only its parity is used, to alternate spr_0 and spr_1.
    /// </summary>
    public int index;
	public BuddyModel model;
    public BuddyView view;
    public Sprite spr_0;
    public Sprite spr_1;

    public GameObject isWP;
    public GameObject isElse;
    void Awake()
    {
        Utility.ChangeFrontInObject(gameObject);
    }

    void Start()
    {
        btnInvite.onClick.AddListener(() =>
        {
			InvitePlay();
        });
		btnDongY.onClick.AddListener(() =>
		{
			AcceptFriend();
		});
		btnXoa.onClick.AddListener(() =>
		{
			CancelAcceptFriend();
		});
        // model is read at click time, so the click uses whichever model the latest SetData
        // stored.
        GetComponent<Button>().onClick.AddListener(() =>
        {
            OnInfoClick(model.username, true);
        });
        // Each time the item starts, isElse is shown and isWP is hidden.
        isWP.gameObject.SetActive(false);
        isElse.gameObject.SetActive(true);
        avatar_buddy_item.transform.parent.GetComponent<Mask>().enabled = true;
    }
    void Update()
    {

    }

	void InvitePlay()
	{

	}
	void AcceptFriend()
	{
		// The body layout [username, decision] matches the confirm[0] and confirm[1] reads in
		// BuddyMediator.
		Gate.instance.sendNotification ((uint)DataState.CONFIRM_FRIEND,new string[]{model.username,"accept"});
	}
	void CancelAcceptFriend()
	{
		Gate.instance.sendNotification ((uint)DataState.CONFIRM_FRIEND,new string[]{model.username,"reject"});
	}
	public void SetData(BuddyModel model)
    {
		this.model = model;
        // Buttons are only ever activated here, never hidden. REQUEST_FRIEND shows btnDongY and
        // btnXoa, INVITE_FRIEND shows btnInvite, and ALL_FRIEND or any other value leaves them
        // unchanged.
        switch(type)
        {
            case REQUEST_FRIEND:
                btnDongY.gameObject.SetActive(true);
                btnXoa.gameObject.SetActive(true);
                break;
            case ALL_FRIEND:                
                break;
            case INVITE_FRIEND:
                btnInvite.gameObject.SetActive(true);
                break;
        }
        username.text = model.username;
        // An even index gets spr_0 and an odd index gets spr_1: indices 0 and 2 use spr_0, 1 and 3
        // use spr_1.
        if (index % 2 == 0)
        {
            
            GetComponent<Image>().sprite = spr_0;
        }
        else
        {
            
            GetComponent<Image>().sprite = spr_1;
        }
        // A null or empty avatar sends no request, so the avatar image keeps its earlier texture
        // and visibility.
        if (!string.IsNullOrEmpty(model.avatar))
        {
            ServerWeb.GetImageFromUrl(model.avatar, null, (texture) => {
                // The download completes later, and the item may be destroyed by then, so the
                // texture is applied only if the RawImage still exists.
                if (avatar_buddy_item != null && !avatar_buddy_item.IsDestroyed())
                {
                    avatar_buddy_item.texture = (Texture2D)texture;
                    avatar_buddy_item.gameObject.SetActive(true);
                }
            });
        }
        
    }

    /// <summary>
    /// When fromBuddy is true, the BtnInvite and BtnKick buttons are hidden in the window that
    /// opens.
    /// </summary>
    public static void OnInfoClick(string username, bool fromBuddy)
    {
        // Carries the username being viewed plus the current user's name and access token.
        Hashtable hashtable = new Hashtable();
        hashtable.Add("username", username);
        hashtable.Add("current_username", Singleton<GameManager>.Instance.userInfo.username);
        hashtable.Add("accesstoken", Singleton<GameManager>.Instance.userInfo.accessToken);

        UIManager.Instance.showWaitting(string.Empty, null);
        ServerWeb.HttpSimpleAuthentication(ServerWeb.URL_GET_ACCOUNT_INFO, null, (bool isDone, WWW response, IDictionary json) =>
        {
            // The waiting overlay shown before the request is closed in the callback before isDone
            // is checked, so it closes on failure as well.
            UIManager.Instance.closeWaitting();
            if (isDone)
            {
                Hashtable data = json[ServerWeb.DATA] as Hashtable;
                UserInfo info = new UserInfo(data);
                ManagerSingleton<UserProfileManager>.Instance.SetData(info);

                // The window is opened before GameObject.Find runs, because Find returns only
                // active objects; the two buttons are then hidden in the open window.
                UIManager.Instance.openWindow("ui_player_info");
                Gate.instance.sendNotification((uint)DataState.GET_TOP20_USER);
                var go = GameObject.Find("ui_player_info");
                if (go != null && fromBuddy)
                {
                    // The path is relative to the window root. If a child is missing, Find returns
                    // null and that button is left as it is.
                    var objBuddy = go.transform.Find("bg_Profile/List_Bottom_Button/BtnInvite");
                    if (objBuddy != null)
                    {
                        objBuddy.gameObject.SetActive(false);
                    }
                    var objKick = go.transform.Find("bg_Profile/List_Bottom_Button/BtnKick");
                    if (objKick != null)
                    {
                        objKick.gameObject.SetActive(false);
                    }
                }
            }
        }, new object[] { hashtable });
    }
}
