/*
 * Exercises login, registration, server choice and connection handling from a fresh app launch,
 * with a fake web API and a scripted realtime server. Launch restarts the app with the given prefs
 * and answers the launch-time web calls, including a successful login for alice. Tests that need
 * another login answer replace it after Launch. Login types the form, clicks login and waits.
 * LoggedIn chains both and clears the realtime log, so later asserts see only new requests.
 */
using System.Collections;
using System.IO;
using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Requests;
using UnityEngine;
using WebApi;
using Xunit;

public class LoginTests
{
    static string Launch(string prefs = null, int forceUpdate = 0)
    {
        // A new launch of the app: no LoginManager yet (its constructor replays the cached login).
        Play.Forget(typeof(ManagerSingleton<LoginManager>));
        // A given prefs file replaces the default ones, as the cached-login test does.
        string webApi = Boot.Start(prefs ?? Play.Prefs());
        // Two realtime servers: "Máy chủ 1" on zone Game, used first, and "Máy chủ 2" on zone
        // Game2, which the server-list test switches to.
        WebApiServer.Answer("get_server_list", "{\"status\":1,\"data\":{\"api_sv\":{\"url\":\"" + webApi + "\"},\"realtime\":[{\"ip_address\":\"localhost\",\"port\":9933,\"zone\":\"Game\",\"type\":\"default\",\"name\":\"Máy chủ 1\"},{\"ip_address\":\"10.0.0.2\",\"port\":9933,\"zone\":\"Game2\",\"type\":\"other\",\"name\":\"Máy chủ 2\"}]}}");
        // A force_update of 1 opens the must-update window instead of the login screen.
        WebApiServer.Answer("get_pb", "{\"status\":1,\"data\":{\"force_update\":" + forceUpdate + ",\"download_link\":\"https://example.vn/app.apk\"}}");
        WebApiServer.Answer("get_local_push", "{\"status\":1,\"data\":[]}");
        WebApiServer.Answer("get_contact_info", "{\"status\":1,\"data\":{\"mobile\":\"0988 123 456\"}}");
        AnswerLogin("login", 1, "alice");
        return webApi;
    }

    static void AnswerLogin(string path, int status, string user)
    {
        // The body carries the message "Sai mật khẩu" whatever the status; the wrong-password test
        // expects it on screen with status 0. The currencies give IP 1000 as money and XU 50.
        WebApiServer.Answer(path, "{\"status\":" + status + ",\"msg\":\"Sai mật khẩu\",\"data\":{\"acc_id\":7,\"username\":\"" + user + "\",\"accesstoken\":\"tok-" + user + "\",\"currencies\":{\"XU\":{\"balance\":50},\"IP\":{\"balance\":1000}}}}");
    }

    static void Login(string user, string pass)
    {
        Player.Type("LoginView/panel_login/txtUserName", user);
        Player.Type("LoginView/panel_login/txtPassword", pass);
        Assert.Equal("ok", Player.Click("LoginView/panel_login/btnLogin"));
        // Two seconds let the web login and the realtime login that follows it both finish.
        Engine.Wait(2);
    }

    static void LoggedIn()
    {
        Launch();
        // Five seconds let the launch-time web calls complete before the form is used.
        Engine.Wait(5);
        Login("Alice", "secret1");
        Assert.Equal(ESceneName.Hall, GameManager.CurrentScene);
        GameServer.TakeSent();
    }

    [Fact]
    public void PasswordLoginSendsTheFormThenLogsInRealtimeWithTheTokenAndLoadsTheHall()
    {
        Launch();
        Engine.Wait(5);
        WebApiServer.TakeSent();

        Login("Alice", "secret1");

        // The name typed as "Alice" is posted as "alice", along with the fixed game and cp fields.
        Assert.Contains(WebApiServer.TakeSent(), x => x.StartsWith("POST /login username=alice&password=secret1&game=SYVITIA&cp=1&devtoken="));
        // The realtime login sends the token from the web answer, not the password, on the first
        // server's zone.
        Assert.Contains("LoginRequest user=alice zone=Game params={\"accessToken\":\"tok-alice\"}", GameServer.TakeSent());
        Assert.Equal(ESceneName.Hall, GameManager.CurrentScene);
        Assert.Equal(1000, GameManager.Instance.userInfo.money);
        Assert.Equal("normal", PlayerPrefs.GetString(Fields.Cache.SAVE_LOGIN_TYPE));
    }

    [Fact]
    public void ALoginAnswerWithNoCurrenciesStillLoadsTheHallWithTheBalance()
    {
        Launch();
        // Currencies null with a top-level balance of 1000 still yields money 1000.
        WebApiServer.Answer("login", "{\"status\":1,\"data\":{\"acc_id\":7,\"username\":\"alice\",\"accesstoken\":\"tok-alice\",\"balance\":1000,\"currencies\":null}}");
        Engine.Wait(5);

        Login("alice", "secret1");

        Assert.Equal(ESceneName.Hall, GameManager.CurrentScene);
        Assert.Equal(1000, GameManager.Instance.userInfo.money);
    }

    [Fact]
    public void AWrongPasswordShowsTheMessageStaysOnLoginAndClearsTheCachedLogin()
    {
        Launch();
        // Status 0 replaces Launch's successful answer. No realtime login follows, and the saved
        // user name is removed.
        AnswerLogin("login", 0, "bob");
        Engine.Wait(5);

        Login("bob", "wrong");

        Assert.Contains("\"Sai mật khẩu\"", Player.Screen());
        Assert.Empty(GameServer.TakeSent());
        Assert.Equal(ESceneName.Login, GameManager.CurrentScene);
        Assert.False(PlayerPrefs.HasKey(Fields.Cache.SAVE_USERNAME));
    }

    [Fact]
    public void ARealtimeLoginErrorShowsTheServersMessage()
    {
        Launch();
        Engine.Wait(5);
        // Set before the click, so the realtime login reached after a good web login fails with
        // this text.
        GameServer.LoginError = "Tài khoản bị khóa";

        Login("alice", "secret1");

        Assert.Contains("\"Tài khoản bị khóa\"", Player.Screen());
        Assert.Equal(ESceneName.Login, GameManager.CurrentScene);
    }

    [Fact]
    public void ALoginWithNoWebAnswerShowsTheMessageWithoutTheWaitingPanel()
    {
        Launch();
        // A body that is not JSON is treated as a failed connection.
        WebApiServer.Answer("login", "no answer");
        Engine.Wait(5);

        Login("alice", "secret1");

        Assert.Contains("\"Kết nối tới máy chủ thất bại!\"", Player.Screen());
        Assert.DoesNotContain("Đang đăng nhập", Player.Screen());
    }

    [Fact]
    public void FacebookSignInThatFailsShowsTheMessageAndCallsNoServer()
    {
        Launch();
        Engine.Wait(5);
        WebApiServer.TakeSent();

        Assert.Equal("ok", Player.Click("LoginView/panel_login/btnLoginFacebook"));
        Engine.Wait(1);

        Assert.Contains("\"Đăng nhập thất bại.\"", Player.Screen());
        Assert.Empty(WebApiServer.TakeSent());
    }

    [Fact]
    public void TheCachedNormalLoginIsReplayedAtTheNextLaunch()
    {
        // A unique temp file per run keeps this saved login out of other tests.
        string prefs = Path.Combine(Path.GetTempPath(), "game-tests-prefs-" + System.Guid.NewGuid() + ".json");
        File.WriteAllText(prefs, "{\"SAVE_USERNAME\":{\"string\":\"alice\"},\"SAVE_PASSWORD\":{\"string\":\"secret1\"},\"LOGIN_TYPE\":{\"string\":\"normal\"}}");
        Launch(prefs);

        Engine.Wait(5);

        // No form is touched: the launch itself posts the saved name and password.
        Assert.Contains(WebApiServer.TakeSent(), x => x.StartsWith("POST /login username=alice&password=secret1&"));
        Assert.Equal(ESceneName.Hall, GameManager.CurrentScene);
    }

    [Fact]
    public void RegisterRefusesMismatchedPasswordsThenRegistersAndLogsIn()
    {
        Launch();
        AnswerLogin("register", 1, "carol");
        Engine.Wait(5);
        WebApiServer.TakeSent();
        Player.Click("LoginView/panel_login/btnRegister");
        Player.Type("LoginView/panel_register/txtReName", "Carol");
        Player.Type("LoginView/panel_register/txtReEmail", "carol@mail.vn");
        Player.Type("LoginView/panel_register/txtRePass", "pw1");
        // The confirmation differs from the password, so the first send is refused with a message.
        Player.Type("LoginView/panel_register/txtReComPass", "pw2");

        Player.Click("LoginView/panel_register/btnSendRegister");
        Assert.Contains("\"Hai mật khẩu không trùng nhau. Vui lòng kiểm tra lại!\"", Player.Screen());
        Player.Click("UIManager/panelMessage/btnMessageOk");
        Player.Type("LoginView/panel_register/txtReComPass", "pw1");
        Player.Click("LoginView/panel_register/btnSendRegister");
        Engine.Wait(2);

        // Registration posts the name lowercased, then logs into realtime with the token from the
        // register answer.
        Assert.Contains(WebApiServer.TakeSent(), x => x.StartsWith("POST /register username=carol&password=pw1&email=carol@mail.vn&"));
        Assert.Contains("LoginRequest user=carol zone=Game params={\"accessToken\":\"tok-carol\"}", GameServer.TakeSent());
        Assert.Equal(ESceneName.Hall, GameManager.CurrentScene);
    }

    [Fact]
    public void RegisterWithAnEmptyFieldShowsTheMessageAndPostsNothing()
    {
        Launch();
        Engine.Wait(5);
        WebApiServer.TakeSent();
        Player.Click("LoginView/panel_login/btnRegister");
        // Only the name is filled in, so sending is refused before any web request.
        Player.Type("LoginView/panel_register/txtReName", "dan");

        Player.Click("LoginView/panel_register/btnSendRegister");
        Engine.Wait(1);

        Assert.Contains("\"Các trường dữ liệu không được để trống.\"", Player.Screen());
        Assert.Empty(WebApiServer.TakeSent());
    }

    [Fact]
    public void ForgotPasswordOpensItsWindow()
    {
        Launch();
        Engine.Wait(5);

        Assert.Equal("ok", Player.Click("LoginView/panel_login/btnForgetPass"));

        Assert.True(UIManager.Instance.isWindowOpen("ui_forget_pass"));
    }

    [Fact]
    public void ChoosingAnotherServerDisconnectsAndLogsInAgainOnIt()
    {
        Launch();
        Engine.Wait(5);
        Login("alice", "secret1");
        Player.Click("HallView/menu/btn_server_list");
        // The current server's item is marked as selected in the list.
        Assert.True(Player.Find("ui_server_list/serverItem(Clone)/imgSelected").activeSelf);
        GameServer.TakeSent();

        // Index [2] picks the second item. The client logs in again on Game2 with the same token.
        Assert.Equal("ok", Player.Click("ui_server_list/serverItem(Clone)[2]"));
        Engine.Wait(2);

        Assert.Contains("LoginRequest user=alice zone=Game2 params={\"accessToken\":\"tok-alice\"}", GameServer.TakeSent());
        Assert.Equal("Máy chủ 2", GameManager.Instance.serverCurrent.serverName);
        Assert.Equal(ESceneName.Hall, GameManager.CurrentScene);
    }

    [Fact]
    public void ALostConnectionShowsTheMessageAndGoesBackToLogin()
    {
        LoggedIn();

        GameServer.Raise(SFSEvent.CONNECTION_LOST, null);
        Engine.Frame();
        Engine.Frame();

        Assert.Contains("\"Bạn đã bị mất kết nối tới máy chủ!\"", Player.Screen());
        Assert.Equal(ESceneName.Login, GameManager.CurrentScene);
    }

    [Fact]
    public void UpdateMoneyForMeChangesMyMoney()
    {
        LoggedIn();

        // A money update for this user in IP sets money to 5000 and leaves the XU balance of 50
        // untouched.
        Boot.Run("server pluginRequest {\"command\":201,\"userName\":\"alice\",\"value\":5000,\"field\":\"money\",\"currency\":\"IP\"}");

        Assert.Equal(5000, GameManager.Instance.userInfo.money);
        Assert.Equal(50, GameManager.Instance.userInfo.xu);
    }

    [Fact]
    public void RetryOpensTheWifiWindowAndResumeClosesIt()
    {
        LoggedIn();

        GameServer.Raise(SFSEvent.CONNECTION_RETRY, null);
        Engine.Frame();
        Assert.True(UIManager.Instance.isWindowOpen("ui_wifi"));
        GameServer.Raise(SFSEvent.CONNECTION_RESUME, null);
        Engine.Frame();

        Assert.False(UIManager.Instance.isWindowOpen("ui_wifi"));
    }

    [Fact]
    public void LogoutClearsTheLoginTypeAndLoadsLogin()
    {
        LoggedIn();

        // The logout request is sent directly, without the confirm dialog. The client's handling
        // of it still clears the login type.
        NetworkEngine.SendMessage(new LogoutRequest());
        Engine.Frame();
        Engine.Frame();

        Assert.Equal(ESceneName.Login, GameManager.CurrentScene);
        Assert.False(PlayerPrefs.HasKey(Fields.Cache.SAVE_LOGIN_TYPE));
        Assert.NotNull(GameObject.Find("LoginView"));
    }

    [Fact]
    public void MustUpdateOpensItsWindowWhoseButtonOpensTheDownloadLink()
    {
        Launch(forceUpdate: 1);
        Engine.Wait(5);

        Assert.Equal("ok", Player.Click("ui_must_update/btnUpdate"));

        // The must-update window replaces the login screen, and its button opens the download
        // link.
        Assert.Null(GameObject.Find("LoginView"));
        Assert.Contains("https://example.vn/app.apk", Application.OpenedURLs);
    }

    [Fact]
    public void BackOnTheLoginScreenAsksAndQuits()
    {
        Launch();
        Engine.Wait(5);

        // The Escape key acts as the back button and asks before quitting.
        Boot.Run("key Escape");
        Assert.Contains("\"Bạn có muốn thoát khỏi game?\"", Player.Screen());
        Player.Click("UIManager/panelConfirm/btnConfirmOk");

        Assert.True(Engine.QuitRequested);
    }
}
