// The start's registry for the account and social windows: profile, player card, friends, agents, gifts, help,
// invite, events, codes, recharge, settings, leaderboards, mail.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static partial class Boot
{
    /// <summary>
    /// Registers the account and social windows in Engine.Resources, keyed by the name callers load
    /// them under. Each value is a lambda, so nothing is built until that key is asked for. Inside,
    /// nested Engine.Prefab calls build the item templates that a window clones, such as list rows
    /// and tab rows, and store them in the window's prefab fields.
    /// </summary>
    static partial void RegisterAccount()
    {
        // The ranking window holds a type row template, which in turn holds a sub-type row
        // template and an entry template. Each level is built inside the setup lambda of the level
        // above and assigned to a field of it.
        Engine.Resources["ui_top"] = () => Engine.Prefab<TopView>("ui_top", v => v.typeTopItem = Engine.Prefab<TopTypeItem>("TopTypeItem", t =>
        {
            // The sub-type button holder and the content holder are reparented into the row's
            // content object, so the row shows and hides them as one block.
            AccountUnder(t.content, t.subTypeButtonParent, t.topContentParent);
            // AccountOn makes sure a Button exists on t.button and fills it. The TypeTopButton is
            // then added to that same object, next to its Button.
            AccountOn<TypeTopButton>(AccountOn<Button>(t.button).gameObject);
            t.subTypeItem = Engine.Prefab<SubTypeTopItem>("SubTypeTopItem", s =>
            {
                AccountOn<SubTypeTopButton>(AccountOn<Button>(s.button).gameObject);
                AccountUnder(s.content, s.container);
            });
            t.itemPrefab = Engine.Prefab<TopItem>("TopItem", i => i.gameObject.AddComponent<Mask>());
        }));
        Engine.Resources["ui_player_info"] = () => Engine.Prefab<UserProfileView>("ui_player_info", v =>
        {
            v.gameObject.AddComponent<Mask>();
            // The kick button (hidden by BuddyItem by this path), wired in the prefab to OnClickKick.
            Calls(AccountChild<Button>(AccountChild(AccountChild(v, "bg_Profile").transform, "List_Bottom_Button").transform, "BtnKick"), v, "OnClickKick", null);
        });
        Engine.Resources["ui_buddy"] = () => Engine.Prefab<BuddyView>("ui_buddy", v =>
        {
            // Each of the three toggle buttons gets its own "Text" child to use as its label.
            AccountLabelled(v.btnGetListRequest.gameObject, v.btnGetAllFriend.gameObject, v.btnDuocChon);
            AccountUnder(v.uiListFriend, v.gvFriend);
            AccountUnder(v.uiListRequest, v.gvRequestFriend);
            v.buddyItem = Engine.Prefab<BuddyItem>("BuddyItem", b =>
            {
                b.gameObject.AddComponent<Button>();
                b.gameObject.AddComponent<Image>();
                b.gameObject.AddComponent<Mask>();
                // b.view becomes null, and the object it held is destroyed straight away. The row
                // template therefore carries no view of its own.
                b.view = AccountNone(b.view);
                // The three action buttons start hidden on the template, so every cloned row
                // starts with them hidden as well.
                AccountHide(b.btnInvite, b.btnDongY, b.btnXoa);
            });
        });
        Engine.Resources["ui_daily"] = () => Engine.Prefab<DaiLyView>("ui_daily", v =>
        {
            // Both row templates get an Image whose enabled flag is false. The Facebook button of
            // the agent row is hidden from the start.
            v.dailyItemPrefab = Engine.Prefab<DaiLyItem>("DaiLyItem", d => { d.gameObject.AddComponent<Image>().enabled = false; AccountHide(d.btnFacebook); });
            v.lichSuItem = Engine.Prefab<LichSuChuyenTienItem>("LichSuItem", d => d.gameObject.AddComponent<Image>().enabled = false);
            // The page button is given a Button and an Image, created if they are missing and
            // filled either way, and a "Text" label child.
            AccountLabelled(AccountOn<Image>(AccountOn<Button>(v.btnPage).gameObject).gameObject);
            // AccountPageButton wires the click in code, so each clone of the page button calls
            // ChuyenPage with itself.
            v.btnPage.AddComponent<AccountPageButton>();
            // The page button is a template: it is hidden, and the paging code is left to clone
            // it.
            v.btnPage.SetActive(false);
            AccountUnder(v.tabDanhSach, v.contentDanhSach);
            AccountUnder(v.tabChuyenKhoan, v.username.gameObject);
            AccountUnder(v.tabLichSu, v.contentLichSu, v.page, v.btnPage);
            // Of the three tabs, only the list tab (tabDanhSach) stays active. The transfer and
            // history tabs start hidden.
            v.tabChuyenKhoan.SetActive(false);
            v.tabLichSu.SetActive(false);
        });
        Engine.Resources["ui_exchange"] = () => Engine.Prefab<GiftView>("ui_exchange", v =>
        {
            // This fills v.ui with three new panels in a fixed order: card exchange at 0, item
            // exchange at 1 and history at 2. The AccountUnder calls that follow rely on these
            // indexes.
            v.ui = new[] { AccountChild(v, "uiTheCao"), AccountChild(v, "uiVatPham"), AccountChild(v, "uiHistory") };
            AccountUnder(v.ui[0], v.parentTheCao, v.imgTheCao.gameObject, v.txtNameGift.gameObject, v.txtPriceGift.gameObject, v.btnDoiThe.gameObject, v.objChonThe);
            AccountUnder(v.ui[1], v.parentVatPham, v.imgVatPham.gameObject, v.txtNameVatPham.gameObject);
            AccountUnder(v.ui[2], v.parentHistory, v.scrHistory.gameObject);
            AccountLabelled(v.btnTheCao.gameObject, v.btnVatPham.gameObject, v.btnHistory.gameObject);
            v.giftItemPrefab = Engine.Prefab<GiftItem>("GiftItem", g =>
            {
                g.gameObject.AddComponent<Button>();
                g.gameObject.AddComponent<Image>();
                // The gift row's view is destroyed and cleared. Its nested amount template is then
                // built separately and stored in itemPrefab.
                g.view = AccountNone(g.view);
                g.itemPrefab = Engine.Prefab<AmountMobileCardItem>("AmountMobileCardItem", a => a.gameObject.AddComponent<Button>());
            });
            v.itemExchangePrefab = Engine.Prefab<HallItem>("ItemExchange", h => h.gameObject.AddComponent<Button>());
            v.itemHistoryPrefab = Engine.Prefab<HistoryItem>("HistoryItem");
            // theDauTien ends up null, and the object it held is destroyed immediately.
            v.theDauTien = AccountNone(v.theDauTien);
        });
        Engine.Resources["ui_help"] = () => Engine.Prefab<HelpView>("ui_help", v =>
        {
            v.helpItemPrefab = Engine.Prefab<HelpItem>("HelpItem", h => { h.gameObject.AddComponent<Button>(); h.view = AccountNone(h.view); });
            // currentHelpItem starts as null, with no help entry selected.
            v.currentHelpItem = AccountNone(v.currentHelpItem);
        });
        Engine.Resources["ui_invite_friend"] = () => Engine.Prefab<InviteFriendView>("ui_invite_friend");
        Engine.Resources["ui_event"] = () => Engine.Prefab<EventView>("ui_event", v =>
        {
            // Each event row gets a Button and an Image. Its view is cleared and its state marker
            // (objState) starts hidden.
            v.eventItemPrefab = Engine.Prefab<EventItem>("EventItem", e => { e.gameObject.AddComponent<Button>(); e.gameObject.AddComponent<Image>(); e.view = AccountNone(e.view); e.objState.SetActive(false); });
            AccountUnder(v.ui_list_event, v.content);
            AccountUnder(v.ui_content_event, v.txtSubjectEvent.gameObject, v.txtContentEvent.gameObject);
            // The event detail panel starts hidden, leaving the event list as the visible part.
            v.ui_content_event.SetActive(false);
            // This adds a "NoiDungEvent" child with a filled ScrollRect under the detail panel.
            AccountChild<ScrollRect>(v.ui_content_event.transform, "NoiDungEvent");
        });
        Engine.Resources["ui_popup_maduthuong"] = () => Engine.Prefab<ViewCodeView>("ui_popup_maduthuong", v =>
        {
            v.prfItem = Engine.Prefab<ViewCodeItem>("ViewCodeItem");
            AccountChild(v.btnChangeCurrency, "Image");
        });
        Engine.Resources["ui_profile"] = () => Engine.Prefab<ProfileView>("ui_profile", v =>
        {
            v.gameObject.AddComponent<Mask>();
            // The three tabs are created in the order General, Avatar, Active. That order is what
            // makes index 1 the avatar tab and index 2 the active tab in the lines below.
            v.listTab = new List<UITabButton> { AccountTab<Profile_General_TabView>(v, "tabGeneral"), AccountTab<Profile_Avatar_TabView>(v, "tabAvatar"), AccountTab<Profile_Active_TabView>(v, "tabActive") };
            // The avatar grid moves into the avatar tab's panel, so it is shown only while that
            // tab is open.
            AccountUnder(v.listTab[1].panelView, v.gridAvatar.gameObject);
            // the send buttons HideEmail/HideSMS disable are the Active tab's
            Profile_Active_TabView active = (Profile_Active_TabView)v.listTab[2];
            // The send buttons the profile held are destroyed before the fields are pointed at the
            // Active tab's buttons.
            AccountNone(v.btnSendMail);
            AccountNone(v.btnSendSMS);
            v.btnSendMail = active.btnSendMail;
            v.btnSendSMS = active.btnSendSMS;
            // Each avatar cell gets a Button and a RawImage, and its selection highlight starts
            // hidden.
            v.avatarItemPrefab = Engine.Prefab<AvatarItem>("AvatarItem", a => { a.gameObject.AddComponent<Button>(); a.gameObject.AddComponent<RawImage>(); a.imgSelect.SetActive(false); });
        });
        Engine.Resources["ui_recharge"] = () => Engine.Prefab<RechargeView>("ui_recharge");
        Engine.Resources["ui_recharge_sms"] = () => Engine.Prefab<RechargeSMSView>("ui_recharge_sms", v =>
        {
            v.smsItem = Engine.Prefab<RechargeSMSItem>("RechargeSMSItem", s => s.gameObject.AddComponent<Button>());
            v.mobileTypeItem = Engine.Prefab<RechargeMobileTypeItem>("RechargeMobileTypeItem", s => s.gameObject.AddComponent<Button>());
        });
        // The assignment chains from right to left: vibrate, then music, then audio are all set
        // on.
        Engine.Resources["ui_setting"] = () => Engine.Prefab<SettingView>("ui_setting", v => v.toggleAudio.isOn = v.toggleMusic.isOn = v.toggleVibrate.isOn = true);
        Engine.Resources["ui_mail"] = () => Engine.Prefab<MessageView>("ui_mail", v =>
        {
            AccountUnder(v.uiGuiThu, v.txtNguoiNhan.gameObject, v.txtTieuDe.gameObject, v.txtNoiDung.gameObject, v.btnSearchFriend.gameObject);
            // The compose panel starts hidden, and the help button is hidden as well.
            v.uiGuiThu.SetActive(false);
            AccountHide(v.btnHuongDan);
        });
    }

    /// <summary>A component added to an object and filled, as the prefab has it.</summary>
    static T AccountOn<T>(GameObject go) where T : Component
    {
        // An existing T is reused; otherwise one is added. Either way it is passed to Engine.Fill
        // before being returned.
        T c = go.GetComponent<T>() ?? go.AddComponent<T>();
        Engine.Fill(c);
        return c;
    }

    /// <summary>A reference the prefab leaves empty (the code sets it): the placeholder goes.</summary>
    static T AccountNone<T>(T placeholder) where T : Component
    {
        // DestroyImmediate removes the object at once, rather than at the end of the frame as
        // Destroy would. Returning null lets a caller clear the field in the same statement, as in
        // `x = AccountNone(x)`. The argument must be a live component, because its gameObject is
        // read.
        Object.DestroyImmediate(placeholder.gameObject);
        return null;
    }

    static void AccountHide(params Component[] controls)
    {
        foreach (Component c in controls)
        {
            // The whole GameObject is deactivated, not just the component. Anything else on that
            // object is hidden too.
            c.gameObject.SetActive(false);
        }
    }

    static GameObject AccountChild(Component owner, string name)
    {
        // A new object is made on every call, so two calls with the same name give two siblings.
        // Passing false to SetParent keeps the child's local position, rotation and scale at their
        // defaults relative to the owner.
        var go = new GameObject(name);
        go.transform.SetParent(owner.transform, false);
        return go;
    }

    static T AccountChild<T>(Component owner, string name) where T : Component
    {
        // This is the same as AccountChild, except the new child also carries a T that has been
        // filled.
        return AccountOn<T>(AccountChild(owner, name));
    }

    static void AccountUnder(GameObject parent, params GameObject[] children)
    {
        foreach (GameObject child in children)
        {
            // Passing false keeps each child's local values, so it takes its place relative to the
            // new parent.
            child.transform.SetParent(parent.transform, false);
        }
    }

    /// <summary>Buttons whose label is a child "Text".</summary>
    static void AccountLabelled(params GameObject[] buttons)
    {
        foreach (GameObject b in buttons)
        {
            // Every button gets a new child named "Text" that carries a filled Text component.
            AccountChild<Text>(b.transform, "Text");
        }
    }

    static T AccountTab<T>(UITab tabs, string name) where T : UITabButton
    {
        // The tab object gets a Button, an Image and an "Active" child before T is added and
        // filled.
        GameObject go = AccountChild(tabs, name);
        go.AddComponent<Button>();
        go.AddComponent<Image>();
        AccountChild(go.transform, "Active");
        T tab = AccountOn<T>(go);
        // tabManager points back to the UITab that owns the tab.
        tab.tabManager = tabs;
        // The loop runs backwards because SetParent takes the child out of go's list and shifts
        // the later indexes. Take children [Active, panel, x]: i=2 moves x into the panel, i=1
        // keeps the panel, and i=0 keeps Active. panelView must be set whenever any other child is
        // present.
        for (int i = go.transform.childCount - 1; i >= 0; i--)
        {
            Transform control = go.transform.GetChild(i);
            // Only "Active" and the panel itself stay directly on the tab object. Every other
            // child ends up inside panelView.
            if (control.name != "Active" && control.gameObject != tab.panelView)
            {
                control.SetParent(tab.panelView.transform, false);
            }
        }
        return tab;
    }

    /// <summary>The page button's call set in the inspector: DaiLyView.ChuyenPage(this button).</summary>
    public class AccountPageButton : MonoBehaviour
    {
        void Start()
        {
            Button button = GetComponent<Button>();
            // The listener is added in Start, so each clone wires itself once it first runs while
            // enabled. DaiLyView is looked up among the parents at click time, not when the
            // listener is added.
            button.onClick.AddListener(() => GetComponentInParent<DaiLyView>().ChuyenPage(button));
        }
    }
}
