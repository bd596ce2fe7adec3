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
        string webApi = Boot.Start(Path.Combine(Path.GetTempPath(), "game-tests-prefs-" + System.Guid.NewGuid() + ".json"));
        WebApiServer.Answer("get_server_list", "{\"status\":1,\"data\":{\"api_sv\":{\"url\":\"" + webApi + "\"},\"realtime\":[{\"ip_address\":\"localhost\",\"port\":9933,\"zone\":\"Game\",\"type\":\"default\",\"name\":\"S1\"}]}}");
        WebApiServer.Answer("get_pb", "{\"status\":1,\"data\":{\"force_update\":0,\"download_link\":\"\"}}");
        WebApiServer.Answer("get_local_push", "{\"status\":1,\"data\":[]}");
        WebApiServer.Answer("get_contact_info", "{\"status\":1,\"data\":{\"address\":\"HN\",\"mobile\":\"1\",\"email\":\"a@b.vn\",\"fb_page\":\"fb\"}}");
        Engine.Wait(5);
        WebApiServer.Answer("login", "{\"status\":1,\"data\":{\"username\":\"an\",\"accesstoken\":\"tk\",\"balance\":150000,\"firstname\":\"Nguyen\",\"lastname\":\"An\",\"email\":\"an@x.vn\"}}");
        Player.Type("LoginView/panel_login/txtUserName", "an");
        Player.Type("LoginView/panel_login/txtPassword", "secret1");
        Player.Click("LoginView/panel_login/btnLogin");
        Engine.Wait(3);
        WebApiServer.TakeSent();
        GameServer.TakeSent();
        return webApi;
    }

    static string Open(string window)
    {
        UIManager.Instance.openWindow(window);
        Engine.Wait(2);
        return Player.Screen();
    }

    [Fact]
    public void LeaderboardsShowOneTabPerTypeAndRowsPerSubType()
    {
        string webApi = LoggedIn();
        WebApiServer.Answer("get_top_type", "{\"status\":1,\"data\":[{\"icon\":\"i\",\"name\":\"Đại gia\",\"sub_types\":[{\"name\":\"Ngày\",\"url\":\"" + webApi + "top_day\"},{\"name\":\"Tuần\",\"url\":\"" + webApi + "top_week\"}]},{\"icon\":\"i\",\"name\":\"Cao thủ\",\"sub_types\":[]}]}");
        WebApiServer.Answer("top_day", "{\"status\":1,\"data\":[{\"username\":\"binh\",\"score\":2500000,\"avatar\":\"\"},{\"username\":\"chi\",\"score\":1200,\"avatar\":\"\"}]}");
        WebApiServer.Answer("top_week", "{\"status\":0,\"data\":[]}");

        string screen = Open("ui_top");

        Assert.Contains("typeParent/button/txtName: \"Đại gia\"", screen);
        Assert.Contains("typeParent/button[2]/txtName: \"Cao thủ\"", screen);
        Assert.Contains("container/Item/lblValue: \"2.500.000\"", screen);
        Assert.Contains("container/Item[2]/lblUserName: \"chi\"", screen);
        Player.Click("UIManager/ui_top/typeParent/button[2]");
        Assert.DoesNotContain("lblUserName", Player.Screen());
    }

    [Fact]
    public void ALeaderboardTypeFailureAsksToCheckTheConnection()
    {
        LoggedIn();
        WebApiServer.Answer("get_top_type", "not json");

        Assert.Contains("Vui lòng kiểm tra lại đường truyền!", Open("ui_top"));
    }

    [Fact]
    public void TheInGameTopBarRegistersToLeaveAndOpensSettings()
    {
        LoggedIn();
        GameManager.Instance.GAME = EGame.TLMN;
        TopMenuGPView bar = Engine.Build<TopMenuGPView>("TopMenuGPView", v =>
        {
            new GameObject("fill").AddComponent<Image>().transform.SetParent(v.imgBattery.transform);
            v.sprs_wifi = new Sprite[6];
        });
        Engine.Wait(1);

        Player.Toggle("TopMenuGPView/cbRegisOut", true);
        Player.Toggle("TopMenuGPView/cbRegisOut", false);
        Player.Click("TopMenuGPView/btnSettting");

        string sent = string.Join("\n", GameServer.TakeSent());
        Assert.Matches("command.*38[\\s\\S]*command.*39", sent);
        Assert.Equal("TLMN", bar.txtNameGame.text);
        Assert.Matches("^\\d\\d:\\d\\d:\\d\\d$", bar.txtTime.text);
        Assert.NotNull(GameObject.Find("ui_setting"));
    }

    [Fact]
    public void AFriendsRowOpensThePlayerCard()
    {
        LoggedIn();
        WebApiServer.Answer("friend_list", "{\"status\":1,\"data\":[{\"username\":\"binh\",\"level\":2,\"exp\":1,\"avatar\":\"\"},{\"username\":\"chi\",\"level\":5,\"exp\":3,\"avatar\":\"\"}]}");
        WebApiServer.Answer("get_account_info", "{\"status\":1,\"data\":{\"username\":\"chi\",\"firstname\":\"Le\",\"lastname\":\"Chi\",\"gender\":0,\"balance\":2500000,\"level\":5,\"vip_level\":2,\"experience\":1234}}");
        Open("ui_buddy");

        Player.Click("UIManager/ui_buddy/gvFriend/BuddyItem(Clone)[2]");
        Engine.Wait(2);
        string screen = Player.Screen();

        Assert.Contains("ui_player_info/lblUserName: \"chi\"", screen);
        Assert.Contains("ui_player_info/lblGender: \"Nữ\"", screen);
        Assert.Contains("ui_player_info/lblMoney: \"2.500.000\"", screen);
        Assert.Contains("ui_player_info/lblExp: \"1.234\"", screen);
        Player.Click("UIManager/ui_player_info/btnInvite");
        Engine.Wait(1);
        Assert.Contains("POST /add_friend username=an&accesstoken=tk&friend=chi", string.Join("\n", WebApiServer.TakeSent()));
    }

    [Fact]
    public void FriendsListSearchAndRequests()
    {
        LoggedIn();
        WebApiServer.Answer("friend_list", "{\"status\":1,\"data\":[{\"username\":\"binh\",\"level\":2,\"exp\":1,\"avatar\":\"\"},{\"username\":\"chi\",\"level\":5,\"exp\":3,\"avatar\":\"\"}]}");
        WebApiServer.Answer("request_friend_list", "{\"status\":1,\"data\":[{\"username\":\"dung\",\"level\":1,\"exp\":0,\"avatar\":\"\"}]}");
        WebApiServer.Answer("confirm_request_friend", "{\"status\":1,\"msg\":\"Đã đồng ý\"}");
        Assert.Contains("btnGetAllFriend/Text: \"Danh sách bạn bè (2)\"", Open("ui_buddy"));

        Player.Type("UIManager/ui_buddy/inputSearch", "chi");
        Player.Click("UIManager/ui_buddy/btnSearch");
        Engine.Wait(1);
        string screen = Player.Screen();
        Assert.Contains("\"chi\"", screen);
        Assert.DoesNotContain("\"binh\"", screen);

        Player.Click("UIManager/ui_buddy/btnSendRequest");
        Assert.Contains("Hãy nhập tên người chơi!", Player.Screen());

        Player.Click("UIManager/ui_buddy/btnGetListRequest");
        Engine.Wait(1);
        Player.Click("UIManager/ui_buddy/gvRequestFriend/BuddyItem(Clone)/btnDongY");
        Engine.Wait(1);
        Assert.Contains("Đã đồng ý", Player.Screen());
        Assert.Contains("POST /confirm_request_friend username=an&accesstoken=tk&friend=dung&confirm=accept", string.Join("\n", WebApiServer.TakeSent()));
    }
}
