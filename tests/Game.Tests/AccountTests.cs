/*
 * End-to-end tests of the account screens: leaderboards, the in-game top bar, friends, agents,
 * card exchange, help, events, running notices, lottery codes, profile, recharge, settings and
 * invites. Each test drives the game through clicks and typed input against the loopback web API,
 * after setting its replies with WebApiServer.Answer. LoggedIn runs first in every test. A reply
 * must be set before the action that makes the request; unanswered paths get 404 with "{}", and
 * "not json" replies drive the failure cases. Asserts search Player.Screen()'s text dump of paths
 * and values, and the "METHOD /path body" lines from WebApiServer.TakeSent.
 */
using System.Collections;
using System.IO;
using MVC.entrance.gate;
using Sfs2X;
using UnityEngine;
using UnityEngine.UI;
using WebApi;
using Xunit;

public class AccountTests
{
    // Boots and logs in through the login screen.
    static string LoggedIn()
    {
        Play.Forget(typeof(ManagerSingleton<ProfileManager>));
        // Play.Start returns the web API base URL; the leaderboard test builds absolute sub-type
        // urls from it.
        string webApi = Play.Start();
        // This reply fixes the account that every test relies on: user "an", token "tk", balance
        // 150000 and the first and last names, which show up later as "150.000", the profile name
        // and the form bodies the tests expect.
        Play.LogIn("an", "secret1", "{\"username\":\"an\",\"accesstoken\":\"tk\",\"balance\":150000,\"firstname\":\"Nguyen\",\"lastname\":\"An\",\"email\":\"an@x.vn\"}");
        Engine.Wait(1);
        // Draining what login sent leaves each test's TakeSent with only its own requests, so no
        // Contains check can match login traffic.
        WebApiServer.TakeSent();
        GameServer.TakeSent();
        return webApi;
    }

    static string Open(string window)
    {
        // Opens a window by name and waits so that its opening requests are answered before the
        // screen dump is taken.
        UIManager.Instance.openWindow(window);
        Engine.Wait(2);
        return Player.Screen();
    }

    [Fact]
    public void LeaderboardsShowOneTabPerTypeAndRowsPerSubType()
    {
        string webApi = LoggedIn();
        // Two types: the first has two sub-types whose urls point back at this server, the second
        // has none; the asserts expect one typeParent button per type and rows from the first
        // sub-type.
        WebApiServer.Answer("get_top_type", "{\"status\":1,\"data\":[{\"icon\":\"i\",\"name\":\"Đại gia\",\"sub_types\":[{\"name\":\"Ngày\",\"url\":\"" + webApi + "top_day\"},{\"name\":\"Tuần\",\"url\":\"" + webApi + "top_week\"}]},{\"icon\":\"i\",\"name\":\"Cao thủ\",\"sub_types\":[]}]}");
        WebApiServer.Answer("top_day", "{\"status\":1,\"data\":[{\"username\":\"binh\",\"score\":2500000,\"avatar\":\"\"},{\"username\":\"chi\",\"score\":1200,\"avatar\":\"\"}]}");
        WebApiServer.Answer("top_week", "{\"status\":0,\"data\":[]}");

        string screen = Open("ui_top");

        Assert.Contains("typeParent/button/txtName: \"Đại gia\"", screen);
        Assert.Contains("typeParent/button[2]/txtName: \"Cao thủ\"", screen);
        // Scores use '.' as the thousands separator: 2500000 becomes "2.500.000".
        Assert.Contains("container/Item/lblValue: \"2.500.000\"", screen);
        // Repeated sibling names carry "[n]" from the second one on, so Item[2] is the second row.
        Assert.Contains("container/Item[2]/lblUserName: \"chi\"", screen);
        // The second type has no sub-types, so after selecting it no lblUserName rows remain.
        Player.Click("UIManager/ui_top/typeParent/button[2]");
        Assert.DoesNotContain("lblUserName", Player.Screen());
    }

    [Fact]
    public void ALeaderboardTypeFailureAsksToCheckTheConnection()
    {
        LoggedIn();
        // A reply that is not JSON makes the type request fail, which must show the
        // check-connection message.
        WebApiServer.Answer("get_top_type", "not json");

        Assert.Contains("Vui lòng kiểm tra lại đường truyền!", Open("ui_top"));
    }

    [Fact]
    public void TheInGameTopBarRegistersToLeaveAndOpensSettings()
    {
        LoggedIn();
        // The bar's game name comes from GameManager.GAME: TLMN gives txtNameGame "TLMN".
        GameManager.Instance.GAME = EGame.TLMN;
        // The lambda fills references before the view runs: a child Image under imgBattery and an
        // empty six-slot wifi sprite array.
        TopMenuGPView bar = Engine.Build<TopMenuGPView>("TopMenuGPView", v =>
        {
            new GameObject("fill").AddComponent<Image>().transform.SetParent(v.imgBattery.transform);
            v.sprs_wifi = new Sprite[6];
        });
        Engine.Wait(1);

        // Ticking and then unticking cbRegisOut must send a command with 38 and then one with 39,
        // in that order.
        Player.Toggle("TopMenuGPView/cbRegisOut", true);
        Player.Toggle("TopMenuGPView/cbRegisOut", false);
        Player.Click("TopMenuGPView/btnSettting");

        string sent = string.Join("\n", GameServer.TakeSent());
        // [\s\S]* spans the newlines of the joined log, so 39 only has to come in some line after
        // the one with 38.
        Assert.Matches("command.*38[\\s\\S]*command.*39", sent);
        Assert.Equal("TLMN", bar.txtNameGame.text);
        // txtTime is checked only by its HH:mm:ss shape, since its value depends on when the test
        // runs.
        Assert.Matches("^\\d\\d:\\d\\d:\\d\\d$", bar.txtTime.text);
        Assert.NotNull(GameObject.Find("ui_setting"));
    }

    [Fact]
    public void AFriendsRowOpensThePlayerCard()
    {
        LoggedIn();
        WebApiServer.Answer("friend_list", "{\"status\":1,\"data\":[{\"username\":\"binh\",\"level\":2,\"exp\":1,\"avatar\":\"\"},{\"username\":\"chi\",\"level\":5,\"exp\":3,\"avatar\":\"\"}]}");
        // The account-info reply is for the second friend, the row that is clicked below.
        WebApiServer.Answer("get_account_info", "{\"status\":1,\"data\":{\"username\":\"chi\",\"firstname\":\"Le\",\"lastname\":\"Chi\",\"gender\":0,\"balance\":2500000,\"level\":5,\"vip_level\":2,\"experience\":1234}}");
        Open("ui_buddy");

        Player.Click("UIManager/ui_buddy/uiListFriend/gvFriend/BuddyItem(Clone)[2]");
        Engine.Wait(2);
        string screen = Player.Screen();

        Assert.Contains("ui_player_info/lblUserName: \"chi\"", screen);
        // Gender 0 gives "Nữ", and balance 2500000 and experience 1234 are shown with '.'
        // grouping.
        Assert.Contains("ui_player_info/lblGender: \"Nữ\"", screen);
        Assert.Contains("ui_player_info/lblMoney: \"2.500.000\"", screen);
        Assert.Contains("ui_player_info/lblExp: \"1.234\"", screen);
        Player.Click("UIManager/ui_player_info/btnInvite");
        Engine.Wait(1);
        // btnInvite posts add_friend with the logged-in name and token and the card's username as
        // friend; the recorded body is URL-decoded.
        Assert.Contains("POST /add_friend username=an&accesstoken=tk&friend=chi", string.Join("\n", WebApiServer.TakeSent()));
        // btnChat opens ui_mail with the card's username in the recipient field and, a frame
        // later, the card is closed.
        Player.Click("UIManager/ui_player_info/btnChat");
        Engine.Frame();
        Assert.Contains("ui_mail/uiGuiThu/txtNguoiNhan: input \"chi\"", Player.Screen());
        Assert.Null(GameObject.Find("ui_player_info"));
    }

    [Fact]
    public void AFriendsRowWhoseInfoFailsClosesTheWaiting()
    {
        LoggedIn();
        WebApiServer.Answer("friend_list", "{\"status\":1,\"data\":[{\"username\":\"binh\",\"level\":2,\"exp\":1,\"avatar\":\"\"}]}");
        // With an unreadable info reply, the waiting panel must still be taken down.
        WebApiServer.Answer("get_account_info", "not json");
        Open("ui_buddy");

        Player.Click("UIManager/ui_buddy/uiListFriend/gvFriend/BuddyItem(Clone)");
        Engine.Wait(2);

        Assert.DoesNotContain("panelWaitting", Player.Screen());
    }

    [Fact]
    public void FriendsListSearchAndRequests()
    {
        LoggedIn();
        WebApiServer.Answer("friend_list", "{\"status\":1,\"data\":[{\"username\":\"binh\",\"level\":2,\"exp\":1,\"avatar\":\"\"},{\"username\":\"chi\",\"level\":5,\"exp\":3,\"avatar\":\"\"}]}");
        WebApiServer.Answer("request_friend_list", "{\"status\":1,\"data\":[{\"username\":\"dung\",\"level\":1,\"exp\":0,\"avatar\":\"\"}]}");
        WebApiServer.Answer("confirm_request_friend", "{\"status\":1,\"msg\":\"Đã đồng ý\"}");
        // The friends button counts the rows: two friends give "(2)".
        Assert.Contains("btnGetAllFriend/Text: \"Danh sách bạn bè (2)\"", Open("ui_buddy"));

        // Search filters the rows by the typed name, so once "chi" is searched no "binh" text
        // remains.
        Player.Type("UIManager/ui_buddy/inputSearch", "chi");
        Player.Click("UIManager/ui_buddy/btnSearch");
        Engine.Wait(1);
        string screen = Player.Screen();
        Assert.Contains("\"chi\"", screen);
        Assert.DoesNotContain("\"binh\"", screen);

        // Here btnSendRequest shows a message on screen instead of sending.
        Player.Click("UIManager/ui_buddy/btnSendRequest");
        Assert.Contains("Hãy nhập tên người chơi!", Player.Screen());

        // The requests tab replaces the friends grid, so gvFriend leaves the screen.
        Player.Click("UIManager/ui_buddy/btnGetListRequest");
        Engine.Wait(1);
        Assert.DoesNotContain("gvFriend", Player.Screen());
        // Accepting the request posts confirm_request_friend with confirm=accept and shows the
        // reply's msg.
        Player.Click("UIManager/ui_buddy/uiListRequest/gvRequestFriend/BuddyItem(Clone)/btnDongY");
        Engine.Wait(1);
        Assert.Contains("Đã đồng ý", Player.Screen());
        Assert.Contains("POST /confirm_request_friend username=an&accesstoken=tk&friend=dung&confirm=accept", string.Join("\n", WebApiServer.TakeSent()));
    }

    [Fact]
    public void ASecondSearchShowsTheSecondFriend()
    {
        LoggedIn();
        WebApiServer.Answer("friend_list", "{\"status\":1,\"data\":[{\"username\":\"binh\",\"level\":2,\"exp\":1,\"avatar\":\"\"},{\"username\":\"chi\",\"level\":5,\"exp\":3,\"avatar\":\"\"}]}");
        Open("ui_buddy");

        // Two searches with no wait between them: the second must replace the first's result,
        // showing binh and not chi.
        Player.Type("UIManager/ui_buddy/inputSearch", "chi");
        Player.Click("UIManager/ui_buddy/btnSearch");
        Player.Type("UIManager/ui_buddy/inputSearch", "binh");
        Player.Click("UIManager/ui_buddy/btnSearch");
        string screen = Player.Screen();

        Assert.Contains("/username: \"binh\"", screen);
        Assert.DoesNotContain("/username: \"chi\"", screen);
    }

    [Fact]
    public void AgentsListTransferAndHistoryPages()
    {
        LoggedIn();
        // dl2's fb_url is empty, and the asserts expect that to remove its Facebook button while
        // dl1 keeps its own.
        WebApiServer.Answer("get_ds_daily", "{\"status\":1,\"data\":[{\"username\":\"dl1\",\"address\":\"HN\",\"display_name\":\"Đại lý 1\",\"fb_url\":\"http://fb/dl1\",\"mobile\":\"0911\"},{\"username\":\"dl2\",\"address\":\"HCM\",\"display_name\":\"Đại lý 2\",\"fb_url\":\"\",\"mobile\":\"0922\"}]}");
        // page_list [1,2] gives two page buttons, and the amount 50000 shows as "50.000".
        WebApiServer.Answer("get_tranfer_log", "{\"status\":1,\"data\":{\"items\":[{\"created_time\":\"2026-12-01\",\"note\":\"nạp\",\"amount\":50000,\"with_acc\":\"dl1\"}],\"page_info\":{\"page_list\":[1,2]}}}");
        string screen = Open("ui_daily");
        Assert.Contains("DaiLyItem(Clone)[2]/txtDaiLy: \"Đại lý 2\"", screen);
        Assert.Contains("DaiLyItem(Clone)/btnFacebook", screen);
        Assert.DoesNotContain("DaiLyItem(Clone)[2]/btnFacebook", screen);

        // Transfer on a row switches to the transfer tab with that agent's username filled in.
        Player.Click("UIManager/ui_daily/tabDanhSach/contentDanhSach/DaiLyItem(Clone)[2]/btnChuyenKhoan");
        Assert.Contains("ui_daily/tabChuyenKhoan/username: input \"dl2\"", Player.Screen());

        Player.Click("UIManager/ui_daily/btnLichSu");
        Engine.Wait(1);
        Assert.Contains("LichSuItem(Clone)/txtSotien: \"50.000\"", Player.Screen());
        // The second page button must request page 2, checked through "page=2" in the recorded
        // line.
        Player.Click("UIManager/ui_daily/tabLichSu/page/btnPage(Clone)[2]");
        Engine.Wait(1);
        Assert.Contains("page=2", string.Join("\n", WebApiServer.TakeSent()));
    }

    [Fact]
    public void AgentsListOrHistoryFailureClosesTheWaiting()
    {
        LoggedIn();
        // Both lists fail to parse; neither opening the window nor the history tab may leave
        // panelWaitting on screen.
        WebApiServer.Answer("get_ds_daily", "not json");
        WebApiServer.Answer("get_tranfer_log", "not json");
        Assert.DoesNotContain("panelWaitting", Open("ui_daily"));

        Player.Click("UIManager/ui_daily/btnLichSu");
        Engine.Wait(1);
        Assert.DoesNotContain("panelWaitting", Player.Screen());
    }

    [Fact]
    public void CardExchangeTilesDetailAndTheCardAnswer()
    {
        LoggedIn();
        // Tiles are one per amount, valued by exchange_rate: 50000 × 1.2 = 60000, hence "60.000"
        // on the second tile.
        WebApiServer.Answer("list_mobile_card", "{\"status\":1,\"data\":[{\"name\":\"Viettel\",\"url\":\"\",\"amounts\":[10000,50000],\"exchange_rate\":1.2}]}");
        WebApiServer.Answer("mobile_card", "{\"status\":1,\"data\":{\"card_id\":\"9\",\"card_pin\":\"1234\",\"card_serial\":\"SR1\",\"card_type\":\"Viettel\",\"card_expiredate\":\"2027-01-01\",\"status\":\"wait\"}}");
        WebApiServer.Answer("exchange_history", "{\"status\":1,\"data\":[{\"created_time\":\"2026-12-02\",\"card_type\":\"Mobi\",\"card_pin\":\"222\",\"card_amount\":\"20000\",\"card_serial\":\"S2\",\"status\":\"wait\"}]}");
        string screen = Open("ui_exchange");
        Assert.Contains("AmountMobileCardItem(Clone)[2]/txtAmount: \"60.000\"", screen);

        // The gift name uses the card name and the face amount (50000), not the 60000 on the tile.
        Player.Click("UIManager/ui_exchange/uiTheCao/parentTheCao/AmountMobileCardItem(Clone)[2]");
        Assert.Contains("txtNameGift: \"Viettel 50.000\"", Player.Screen());
        // The exchange posts only after the confirm dialog's OK, sending card_type and the face
        // amount; the reply's pin and serial appear in the message.
        Player.Click("UIManager/ui_exchange/uiTheCao/btnDoiThe");
        Player.Click("UIManager/panelConfirm/btnConfirmOk");
        Engine.Wait(1);
        Assert.Contains("Hãy đợi xác nhận từ Admin!\\nLoại thẻ cào: Viettel\\nPin: 1234\\nSerial: SR1", Player.Screen());
        Assert.Contains("POST /mobile_card username=an&card_type=Viettel&amount=50000", string.Join("\n", WebApiServer.TakeSent()));

        // History joins card_type with a label for the "wait" status.
        Player.Click("UIManager/ui_exchange/btnHistory");
        Engine.Wait(1);
        Assert.Contains("HistoryItem(Clone)/txtType: \"Mobi (Chưa xác nhận)\"", Player.Screen());
    }

    [Fact]
    public void HelpListsSubjectsAndLoadsTheChosenOne()
    {
        LoggedIn();
        WebApiServer.Answer("help", "{\"status\":1,\"data\":[{\"help_id\":\"7\",\"subject\":\"Tiến lên\",\"content\":\"\"},{\"help_id\":\"8\",\"subject\":\"Phỏm\",\"content\":\"\"}]}");
        WebApiServer.Answer("help_game", "{\"status\":1,\"data\":{\"help_id\":\"7\",\"content\":\"Luật TLMN\"}}");
        // Opening the window loads the content of the first subject (id 7).
        Assert.Contains("txtContentHelp: \"Luật TLMN\"", Open("ui_help"));

        // The reply is swapped before the click, so the new content proves that a fresh request
        // was made; the title is the subject in upper case.
        WebApiServer.Answer("help_game", "{\"status\":1,\"data\":{\"help_id\":\"8\",\"content\":\"Luật Phỏm\"}}");
        Player.Click("UIManager/ui_help/uiListHelp/HelpItem(Clone)[2]");
        Engine.Wait(1);
        string screen = Player.Screen();
        Assert.Contains("txtTitle: \"PHỎM\"", screen);
        Assert.Contains("txtContentHelp: \"Luật Phỏm\"", screen);
        // The subjects are cached as id_subject pairs, each ending in ';'.
        Assert.Equal("7_Tiến lên;8_Phỏm;", PlayerPrefs.GetString(Fields.Cache.HELP_NAME));
    }

    [Fact]
    public void EventsNewestFirstDetailAndBackToTheList()
    {
        LoggedIn();
        // Event 2 has the later created_time and is listed first although it comes second in the
        // data; subjects show in upper case, and HOT gives spr_hot on the second row.
        WebApiServer.Answer("event", "{\"status\":1,\"data\":[{\"created_time\":\"2026-12-01\",\"event_id\":\"1\",\"subject\":\"Khuyến mãi\",\"content\":\"Nạp thẻ x2\",\"event_type\":\"HOT\"},{\"created_time\":\"2026-12-02\",\"event_id\":\"2\",\"subject\":\"Giải đấu\",\"content\":\"Thắng 10 ván\",\"event_type\":\"NEW\"}]}");
        string screen = Open("ui_event");
        Assert.Contains("EventItem(Clone)/txtSubject: \"GIẢI ĐẤU\"", screen);
        Assert.Contains("EventItem(Clone)[2]/imageType: image spr_hot", screen);

        // The first close goes from the detail back to the list; only the second close removes the
        // window, a frame later.
        Player.Click("UIManager/ui_event/ui_list_event/content/EventItem(Clone)[2]");
        Assert.Contains("txtContentEvent: \"Nạp thẻ x2\"", Player.Screen());
        Player.Click("UIManager/ui_event/btnClose");
        Assert.Contains("EventItem(Clone)[2]", Player.Screen());
        Player.Click("UIManager/ui_event/btnClose");
        Engine.Frame();
        Assert.Null(GameObject.Find("ui_event"));
    }

    [Fact]
    public void ARunningNoticeScrollsItsTimesAndOpensItsEvent()
    {
        LoggedIn();
        // Notification 224 with this model puts its content in txtRunning; target and targetId
        // choose what a click opens.
        Gate.instance.sendNotification(224, new RunningMessageModel { content = "Sự kiện mới", target = "event", targetId = "2", number = 2 });
        Assert.Contains("txtRunning: \"Sự kiện mới\"", Player.Screen());

        // Clicking the banner opens ui_event on the event whose id is targetId "2".
        Player.Click("RunningMessageView/background");
        Engine.Frame();
        Assert.Equal("2", GameObject.Find("ui_event").GetComponent<EventView>().event_id);
        UIManager.Instance.closeWindow("ui_event", true);
        // After Engine.Wait(60) the notice text must be gone from the screen.
        Engine.Wait(60);
        Assert.DoesNotContain("Sự kiện mới", Player.Screen());
    }

    [Fact]
    public void LotteryCodesOfTheChosenDayAndCurrency()
    {
        LoggedIn();
        // Codes are keyed by today's date as yyyy-MM-dd, the day the popup shows first.
        string today = System.DateTime.Now.ToString("yyyy-MM-dd");
        // Each day holds its result and a list of codes per currency: two for IP and one for XU.
        ManagerSingleton<ViewCodeManager>.Instance.SetData(new Hashtable { { today, new Hashtable { { "result", "12345" }, { "codes", new Hashtable { { "IP", new ArrayList { "A1", "A2" } }, { "XU", new ArrayList { "X1" } } } } } } });

        string screen = Open("ui_popup_maduthuong");
        Assert.Contains("txtKetQuaXS: \"12345\"", screen);
        // The count starts on IP (2), and btnChangeCurrency switches it to XU (1).
        Assert.Contains("lblCountCode: \"2\"", screen);
        Player.Click("UIManager/ui_popup_maduthuong/btnChangeCurrency");
        Engine.Frame();
        Assert.Contains("lblCountCode: \"1\"", Player.Screen());
    }

    [Fact]
    public void ADayWithoutLotteryCodesShowsNoneOfTheDayBefore()
    {
        LoggedIn();
        string today = System.DateTime.Now.ToString("yyyy-MM-dd");
        ManagerSingleton<ViewCodeManager>.Instance.SetData(new Hashtable { { today, new Hashtable { { "result", "12345" }, { "codes", new Hashtable { { "IP", new ArrayList { "A1", "A2" } } } } } } });
        Open("ui_popup_maduthuong");

        // Choosing option 1 picks another day; that day has no data, so the count is 0 and neither
        // today's result nor any code row may stay.
        Player.Type("UIManager/ui_popup_maduthuong/drdDate", "1");
        Engine.Frame();
        string screen = Player.Screen();

        Assert.Contains("lblCountCode: \"0\"", screen);
        Assert.DoesNotContain("\"12345\"", screen);
        Assert.DoesNotContain("ViewCodeItem", screen);
    }

    [Fact]
    public void ProfileChangesPasswordInfoAndAvatar()
    {
        LoggedIn();
        WebApiServer.Answer("change_password", "{\"status\":1,\"msg\":\"Đổi mật khẩu thành công\"}");
        WebApiServer.Answer("update_info", "{\"status\":1}");
        WebApiServer.Answer("upload_avatar", "{\"status\":1,\"data\":\"http://img/an.png\"}");
        string screen = Open("ui_profile");
        // The name is the firstname followed by the lastname, and balance 150000 shows as
        // "150.000".
        Assert.Contains("ui_profile/txtName: \"Nguyen An\"", screen);
        Assert.Contains("ui_profile/txtMoney: \"150.000\"", screen);
        string general = "UIManager/ui_profile/tabGeneral/panelView/";

        // The new and repeated passwords differ, so a message is shown; the later try with
        // matching passwords is what posts new_pass=secret2.
        Player.Type(general + "txtOldPass", "secret1");
        Player.Type(general + "txtNewPass", "secret2");
        Player.Type(general + "txtReNewPass", "secret3");
        Player.Click(general + "btnChangePass");
        Assert.Contains("Mật khẩu mới không trùng nhau", Player.Screen());
        Player.Type(general + "txtReNewPass", "secret2");
        Player.Click(general + "btnChangePass");
        // A one-word name is refused; "Tran Van An" is split at its first space into firstname
        // "Tran" and lastname "Van An".
        Player.Type(general + "txtName", "An");
        Player.Click(general + "btnChange");
        Assert.Contains("Nhập lại họ tên!", Player.Screen());
        Player.Type(general + "txtName", "Tran Van An");
        Player.Click(general + "btnChange");
        Engine.Wait(1);
        // A successful change stores the new password in the saved-password pref.
        Assert.Equal("secret2", PlayerPrefs.GetString(Fields.Cache.SAVE_PASSWORD));
        Assert.Equal("Van An", GameManager.Instance.userInfo.lastname);

        // The short wait lets the confirm dialog appear before its OK is clicked; the upload
        // reply's data url becomes the user's avatar.
        Player.Click("UIManager/ui_profile/btnPickImageFromAlbum");
        Engine.Wait(0.1f);
        Player.Click("UIManager/panelConfirm/btnConfirmOk");
        Engine.Wait(1);
        string sent = string.Join("\n", WebApiServer.TakeSent());
        Assert.Contains("POST /change_password username=an&old_pass=secret1&new_pass=secret2", sent);
        Assert.Contains("POST /update_info username=an&firstname=Tran&lastname=Van An&email=an@x.vn", sent);
        Assert.Contains("POST /upload_avatar", sent);
        Assert.Equal("http://img/an.png", GameManager.Instance.userInfo.avatar);
    }

    [Fact]
    public void TheAvatarTabShowsOneItemACachedAvatarOldestFirst()
    {
        LoggedIn();
        // The cache maps creation time to image data; the keys are given newest first to show that
        // the tab sorts them.
        PlayerPrefs.SetString(Fields.Cache.LIST_AVATAR, "{\"2026-12-02T00:00:00\":\"AA==\",\"2026-12-01T00:00:00\":\"AA==\"}");
        Open("ui_profile");

        // Leaving the tab and coming back must not duplicate items, so the two cached avatars must
        // still give two AvatarItems.
        Player.Click("UIManager/ui_profile/tabAvatar");
        Player.Click("UIManager/ui_profile/tabGeneral");
        Player.Click("UIManager/ui_profile/tabAvatar");
        Engine.Frame();

        AvatarItem[] items = Player.Find("UIManager/ui_profile/tabAvatar/panelView/gridAvatar").GetComponentsInChildren<AvatarItem>();
        Assert.Equal(2, items.Length);
        // Oldest first: the day-1 item comes before the day-2 item.
        Assert.Equal(1, items[0].dateCreated.Day);
        Assert.Equal(2, items[1].dateCreated.Day);

        WebApiServer.Answer("upload_avatar", "{\"status\":1}");
        WebApiServer.TakeSent();
        // Clicking a cached avatar and confirming uploads it again.
        Player.Click("UIManager/ui_profile/tabAvatar/panelView/gridAvatar/AvatarItem(Clone)");
        Player.Click("UIManager/panelConfirm/btnConfirmOk");
        Engine.Wait(1);
        Assert.Contains("POST /upload_avatar", string.Join("\n", WebApiServer.TakeSent()));
    }

    [Fact]
    public void ProfileActivationByMailAndSms()
    {
        LoggedIn();
        WebApiServer.Answer("get_code_active_email", "{\"status\":1}");
        WebApiServer.Answer("get_temple_sms", "{\"status\":1,\"data\":{\"number\":\"8085\",\"syntax\":\"KH an\"}}");
        Open("ui_profile");

        Player.Click("UIManager/ui_profile/tabActive");
        Player.Click("UIManager/ui_profile/tabActive/panelView/btnSendMail");
        Engine.Wait(1);
        Assert.Contains("Đã gửi thư kích hoạt đến email của bạn", Player.Screen());
        Player.Click("UIManager/ui_profile/tabActive/panelView/btnSendSMS");
        Engine.Wait(1);
        string screen = Player.Screen();
        // The SMS instructions show the reply's number 8085 in the expected text.
        Assert.Contains("KH tentaikhoan gửi tới 8085", screen);
        // Once both have been sent, each send button is disabled.
        Assert.Contains("ui_profile/tabActive/panelView/btnSendMail: button (disabled)", screen);
        Assert.Contains("ui_profile/tabActive/panelView/btnSendSMS: button (disabled)", screen);
    }

    [Fact]
    public void RechargeTabsAndSmsRowsByFee()
    {
        LoggedIn();
        // With adc set, the SMS button is disabled and btnNapThe is absent.
        GameManager.Instance.adc = true;
        Assert.Contains("ui_recharge/btnNapSMS: button (disabled)", Open("ui_recharge"));
        Assert.DoesNotContain("btnNapThe", Player.Screen());

        // Rows are sorted by fee, so the 10000 row comes first; lblCuPhap fills the template's {0}
        // with the user name and adds the code, giving "'NAP an' gửi 8785".
        WebApiServer.Answer("get_list_sms", "{\"status\":1,\"telco\":[\"Viettel\",\"Mobi\"],\"data\":[{\"code\":\"8785\",\"fee\":\"50000\",\"gold_value\":\"60000\",\"img\":\"\",\"templates\":{\"Viettel\":\"NAP {0}\"}},{\"code\":\"8685\",\"fee\":\"10000\",\"gold_value\":\"12000\",\"img\":\"\",\"templates\":{\"Viettel\":\"NAP {0}\"}}]}");
        string screen = Open("ui_recharge_sms");
        Assert.Contains("RechargeSMSItem(Clone)/lblFee: \"10.000 VND\"", screen);
        Assert.Contains("RechargeSMSItem(Clone)[2]/lblCuPhap: \"'NAP an' gửi 8785\"", screen);
        // The carrier dropdown lists telco in order plus a last "Khác" option.
        Assert.Equal(new[] { "Viettel", "Mobi", "Khác" }, GameObject.Find("ui_recharge_sms").GetComponent<RechargeSMSView>().drdTypeSMS.options.ConvertAll(o => o.text).ToArray());
    }

    [Fact]
    public void AnSmsRowWithoutATemplateForThisCarrierDoesNotStopTheOthers()
    {
        LoggedIn();
        // The 10000 row has a template only for Mobi, yet both rows must be built.
        WebApiServer.Answer("get_list_sms", "{\"status\":1,\"telco\":[\"Viettel\",\"Mobi\"],\"data\":[{\"code\":\"8785\",\"fee\":\"50000\",\"gold_value\":\"60000\",\"img\":\"\",\"templates\":{\"Viettel\":\"NAP {0}\"}},{\"code\":\"8685\",\"fee\":\"10000\",\"gold_value\":\"12000\",\"img\":\"\",\"templates\":{\"Mobi\":\"MB {0}\"}}]}");

        string screen = Open("ui_recharge_sms");

        Assert.Contains("RechargeSMSItem(Clone)/lblFee: \"10.000 VND\"", screen);
        Assert.Contains("RechargeSMSItem(Clone)[2]/lblCuPhap: \"'NAP an' gửi 8785\"", screen);
    }

    [Fact]
    public void SettingsTogglesAreKeptAndExitAsksToLogOut()
    {
        LoggedIn();
        Open("ui_setting");
        // Turning music off saves 0 under "music" at once, and reopening the window must show the
        // toggle off.
        Player.Toggle("UIManager/ui_setting/toggleMusic", false);
        Assert.Equal(0f, PlayerPrefs.GetFloat("music", 1));
        UIManager.Instance.closeWindow("ui_setting", true);

        Assert.Contains("ui_setting/toggleMusic: toggle off", Open("ui_setting"));
        // Exit asks for confirmation first.
        Player.Click("UIManager/ui_setting/btnExitGame");
        Assert.Contains("Bạn có chắc chắn muốn thoát?", Player.Screen());
    }

    [Fact]
    public void InviteCodeConfirmAndFacebookWithoutSignIn()
    {
        LoggedIn();
        WebApiServer.Answer("get_invitecode", "{\"status\":1,\"data\":\"ABC123\"}");
        WebApiServer.Answer("get_invite_content", "{\"status\":1,\"data\":[{\"invite_friend_content_sms\":\"Mời bạn\"}]}");
        WebApiServer.Answer("confirm_invite_code", "{\"status\":0,\"msg\":\"Mã không đúng\"}");
        Assert.Contains("txtInviteCode: \"ABC123\"", Open("ui_invite_friend"));

        // A status 0 reply to the confirm shows the reply's msg.
        Player.Type("UIManager/ui_invite_friend/inputInviteCode", "XYZ");
        Player.Click("UIManager/ui_invite_friend/btnConfirmCode");
        Engine.Wait(1);
        Assert.Contains("Mã không đúng", Player.Screen());
        // Without a Facebook sign-in, the like button shows a failure message.
        Player.Click("UIManager/ui_invite_friend/btnLikeFacebook");
        Engine.Wait(1);
        Assert.Contains("Đăng nhập facebook không thành công!", Player.Screen());
        string sent = string.Join("\n", WebApiServer.TakeSent());
        // get_invite_content is fetched with GET, while confirm_invite_code is posted with the
        // typed code.
        Assert.Contains("GET /get_invite_content", sent);
        Assert.Contains("POST /confirm_invite_code username=an&accesstoken=tk&invite_code=XYZ", sent);
    }
}
