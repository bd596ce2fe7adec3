/*
 * Drives the app from boot against a scripted web API and checks the scene after the simulated
 * clock has moved. Each test starts the boot with stored prefs, queues canned replies keyed by
 * endpoint, then waits and reads the screen. A server list with status 1, plus the update, push
 * and contact replies, lets boot reach the login screen with the hotline from the contact data. A
 * status of 0 leaves the splash up with an error text.
 */
using System.IO;
using UnityEngine;
using WebApi;
using Xunit;

public class BootTests
{
    /// <summary>
    /// Queues the server-list reply. Its api_sv url is the address Boot.Start returned, so the
    /// later web calls come back to the same scripted server. The status decides whether boot
    /// carries on (1) or stops with the error text (0).
    /// </summary>
    static void AnswerServerList(string webApi, int status)
    {
        WebApiServer.Answer("get_server_list", "{\"status\":" + status + ",\"data\":{\"api_sv\":{\"url\":\"" + webApi + "\"},\"realtime\":[{\"ip_address\":\"localhost\",\"port\":9933,\"zone\":\"Game\",\"type\":\"default\",\"name\":\"Máy chủ 1\"}]}}");
    }

    [Fact]
    public void BootReachesTheLoginScreenWithTheHotlineFromTheContactAnswer()
    {
        string webApi = Boot.Start(Play.Prefs());
        AnswerServerList(webApi, 1);
        WebApiServer.Answer("get_pb", "{\"status\":1,\"data\":{\"force_update\":0,\"download_link\":\"\"}}");
        WebApiServer.Answer("get_local_push", "{\"status\":1,\"data\":[]}");
        WebApiServer.Answer("get_contact_info", "{\"status\":1,\"data\":{\"address\":\"HN\",\"mobile\":\"0988 123 456\",\"email\":\"a@b.vn\",\"fb_page\":\"fb\"}}");

        Engine.Wait(5);

        string screen = Player.Screen();
        Assert.Contains("\"Hotline: 0988 123 456\"", screen);
        Assert.Contains("LoginView/panel_login/btnLogin", screen);
        Assert.Null(GameObject.Find("SplashView"));
        Assert.Single(GameManager.Instance.serverList);
        Assert.Equal("1", GameManager.Instance.stt.cp);
    }

    [Fact]
    public void AServerListErrorShowsTheMessageAndStaysOnTheSplash()
    {
        string webApi = Boot.Start(Play.Prefs());
        AnswerServerList(webApi, 0);

        Engine.Wait(5);

        Assert.Contains("Có lỗi xảy ra. Vui lòng tắt app và khởi động lại!", Player.Screen());
        Assert.NotNull(GameObject.Find("SplashView"));
        Assert.Null(GameObject.Find("LoginView"));
    }

    [Fact]
    public void TheSplashLoadingBarFillsOverTimeFromItsRestart()
    {
        string webApi = Boot.Start(Play.Prefs());
        AnswerServerList(webApi, 0);

        Engine.Wait(2.3f);

        Assert.InRange(GameObject.Find("SplashView").GetComponent<SplashView>().loadingImage.fillAmount, 0.1f, 0.5f);
    }
}
