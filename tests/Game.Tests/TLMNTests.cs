using System.IO;
using System.Linq;
using System.Reflection;
using Sfs2X;
using UnityEngine;
using WebApi;
using Xunit;

public class TLMNTests
{
    const string Seats = "{\"command\":25,\"currency\":\"IP\",\"betting\":1000,\"gameState\":\"2\",\"time\":10000,\"players\":[{\"userName\":\"alice\",\"money\":50000,\"slot\":0,\"isMaster\":true},{\"userName\":\"bob\",\"money\":30000,\"slot\":1}]}";
    const string Deal = "{\"command\":28,\"players\":[{\"userName\":\"alice\",\"handSize\":13},{\"userName\":\"bob\",\"handSize\":13}],\"hand\":[0,5,9,13,17,21,25,29,33,37,41,45,51]}";

    /// <summary>Boots, logs in as alice and is joined by the server into a game room of that group (its scene loads).</summary>
    static string Enter(string group)
    {
        // A fresh process: the table's manager is a static singleton that an earlier test may have left mid-command.
        typeof(GamePlayBase<GamePlayTLMNManager>).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        string webApi = Boot.Start(Path.Combine(Path.GetTempPath(), "game-tests-prefs-" + System.Guid.NewGuid() + ".json"));
        WebApiServer.Answer("get_server_list", "{\"status\":1,\"data\":{\"api_sv\":{\"url\":\"" + webApi + "\"},\"realtime\":[{\"ip_address\":\"localhost\",\"port\":9933,\"zone\":\"Game\",\"type\":\"default\",\"name\":\"Máy chủ 1\"}]}}");
        WebApiServer.Answer("get_pb", "{\"status\":1,\"data\":{\"force_update\":0,\"download_link\":\"\"}}");
        WebApiServer.Answer("get_local_push", "{\"status\":1,\"data\":[]}");
        WebApiServer.Answer("get_contact_info", "{\"status\":1,\"data\":{\"address\":\"HN\",\"mobile\":\"1\",\"email\":\"a@b.vn\",\"fb_page\":\"fb\"}}");
        WebApiServer.Answer("login", "{\"status\":1,\"data\":{\"acc_id\":7,\"username\":\"alice\",\"accesstoken\":\"tok\",\"money\":50000}}");
        Engine.Wait(5);
        Player.Type("LoginView/panel_login/txtUserName", "alice");
        Player.Type("LoginView/panel_login/txtPassword", "secret");
        Player.Click("LoginView/panel_login/btnLogin");
        Engine.Wait(2);
        GameServer.CreateRoom(500, "Room500", group, true);
        GameServer.JoinRoom(500);
        Engine.Wait(0.5f);
        GameServer.TakeSent();
        return group == "13" ? "GamePlaySamView/" : "GamePlayTLMNView/";
    }

    static void Server(string json, float wait = 0.3f)
    {
        GameServer.Send(GameManager.Instance.GAME.ToString(), json);
        Engine.Wait(wait);
    }

    static string Sent()
    {
        return string.Join("\n", GameServer.TakeSent());
    }

    static bool Shown(string path)
    {
        GameObject go = Player.Find(path);
        return go != null && go.activeInHierarchy;
    }

    static string Text(string path)
    {
        return Player.Find(path).GetComponent<UnityEngine.UI.Text>().text;
    }

    [Fact]
    public void AResumeSeatsYouFirstShowsTheTrashAndTheTurnAndALaterOneRemovesThoseGone()
    {
        string v = Enter("1");
        Server("{\"command\":40,\"gameState\":\"5\",\"betting\":5000,\"time\":15000,\"players\":[{\"userName\":\"bob\",\"money\":30000,\"slot\":1,\"handSize\":7},{\"userName\":\"alice\",\"money\":50000,\"slot\":0},{\"userName\":\"carol\",\"money\":20000,\"slot\":2,\"handSize\":9}],\"hand\":[1,2,3],\"trash\":[40,41],\"toPlayer\":{\"userName\":\"alice\"}}", 2);
        Assert.Equal("alice", Text(v + "Seat0/txtName"));
        Assert.Equal("9", Text(v + "Seat2/txtNumberCard"));
        Assert.Equal("Mức cược 5.000", Text(v + "lblBetRoom"));
        Assert.Equal(2, Player.Find(v + "centerPort").transform.childCount);
        Assert.True(Shown(v + "btnSkip"));

        Server("{\"command\":40,\"gameState\":\"2\",\"time\":8000,\"players\":[{\"userName\":\"alice\",\"slot\":0},{\"userName\":\"bob\",\"slot\":1}]}", 1);
        Assert.True(Shown(v + "Seat2/btnInvite"));
    }

    [Fact]
    public void AddedPlayersTakeASeatLeavingFreesItAndTheNewMasterGetsTheIcon()
    {
        string v = Enter("1");
        Server(Seats);
        Server("{\"command\":22,\"player\":{\"userName\":\"carol\",\"money\":20000,\"slot\":2}}");
        Assert.Equal("carol", Text(v + "Seat2/txtName"));
        Server("{\"command\":23,\"player\":{\"userName\":\"carol\"}}");
        Assert.True(Shown(v + "Seat2/btnInvite"));
        Server("{\"command\":29,\"player\":{\"userName\":\"bob\"}}");
        Assert.True(Shown(v + "Seat1/master"));
    }

    [Fact]
    public void TheMastersStartAsksForANewGameAndADelayCountsDown()
    {
        string v = Enter("1");
        Server(Seats);
        Player.Click(v + "btnStart");
        Assert.Contains("{\"command\":33", Sent());
        Server("{\"command\":27,\"time\":5000}");
        Assert.Equal("4 s", Text(v + "timeStart/txtTimeStart"));
    }

    [Fact]
    public void ADealGivesYouYourCardsAndShowsTheOthersCounts()
    {
        string v = Enter("1");
        Server(Seats);
        Server(Deal, 2);
        Assert.Equal(13, Player.Find(v + "Seat0").GetComponentsInChildren<CardTexture>().Length);
        Assert.Equal("13", Text(v + "Seat1/txtNumberCard"));
        Assert.False(Shown(v + "timeStart"));
    }

    [Fact]
    public void OnYourTurnAPickedCardIsPlayedAndSkipPlaysNone()
    {
        string v = Enter("1");
        Server(Seats);
        Server(Deal, 2);
        Server("{\"command\":20,\"toPlayer\":{\"userName\":\"alice\"},\"newTurn\":false,\"time\":20000}");
        Assert.False(Shown(v + "btnDiscard"));
        Player.Click(v + "Seat0/Card(Clone)[2]");
        Player.Click(v + "btnDiscard");
        Player.Click(v + "btnSkip");
        Assert.Equal(new[] { "{\"cards\":[5],\"command\":20,\"action\":0}", "{\"cards\":[],\"command\":20,\"action\":0}" },
            GameServer.TakeSent().Select(line => line.Split(' ')[2]));
    }

    [Fact]
    public void PlaysGoToTheCentreTwoPilesAtMostAndANewRoundClearsThem()
    {
        string v = Enter("1");
        Server(Seats);
        Server(Deal, 2);
        Server("{\"command\":20,\"lastPlayer\":{\"userName\":\"bob\",\"handSize\":12},\"cards\":[48],\"userName\":\"bob\",\"toPlayer\":{\"userName\":\"alice\"},\"newTurn\":false,\"time\":20000}", 2);
        Server("{\"command\":20,\"lastPlayer\":{\"userName\":\"bob\",\"handSize\":10},\"cards\":[49,50],\"userName\":\"bob\",\"toPlayer\":{\"userName\":\"alice\"},\"newTurn\":false,\"time\":20000}", 2);
        Server("{\"command\":20,\"lastPlayer\":{\"userName\":\"bob\",\"handSize\":9},\"cards\":[2],\"userName\":\"bob\",\"toPlayer\":{\"userName\":\"alice\"},\"newTurn\":false,\"time\":20000}", 2);
        Assert.Equal(3, Player.Find(v + "centerPort").transform.childCount);
        Assert.Equal("9", Text(v + "Seat1/txtNumberCard"));
        Assert.True(Shown(v + "Seat0/imgCountDown"));
        Server("{\"command\":20,\"toPlayer\":{\"userName\":\"bob\"},\"newTurn\":true,\"time\":20000}");
        Assert.Equal(0, Player.Find(v + "centerPort").transform.childCount);
    }

    [Fact]
    public void SamsCallTimeShowsTheButtonWhichCallsAndMarksCallersAndOneCardLeft()
    {
        string v = Enter("13");
        Server(Seats);
        Server("{\"command\":35,\"action\":5,\"time\":10000}");
        Assert.Equal("Thời gian báo Sâm!", Text(v + "timeStart/lblTitle/Text"));
        Player.Click(v + "btnBaoSam");
        Assert.Contains("{\"command\":20,\"action\":4}", Sent());
        Server("{\"command\":35,\"action\":4,\"userName\":\"alice\"}");
        Server("{\"command\":35,\"action\":6,\"userName\":\"bob\"}");
        Assert.True(Shown(v + "Seat0/objBaoSam"));
        Assert.True(Shown(v + "Seat1/objOneCard"));
    }

    [Fact]
    public void AFinishShowsWinnerAndLoserWithTheirMoneyThenTheWaitForTheNextGame()
    {
        string v = Enter("1");
        Server(Seats);
        Server(Deal, 2);
        Server("{\"command\":30,\"finishType\":\"Thắng\",\"winner\":\"alice\",\"result\":{\"summary\":[{\"userName\":\"alice\",\"moneyExchange\":2000},{\"userName\":\"bob\",\"moneyExchange\":-2000,\"hand\":[48,49]}]},\"cards\":[45],\"lastPlayer\":{\"userName\":\"alice\",\"handSize\":0},\"time\":6000}", 1);
        Assert.True(Shown(v + "Seat0/Win"));
        Assert.True(Shown(v + "Seat1/Lose"));
        Assert.Equal("-2.000", Text(v + "Seat1/resultFinish"));
        Assert.Equal(2, Player.Find(v + "Seat1/PotFinish").transform.childCount);
        Engine.Wait(5);
        Assert.Equal("Đợi người chơi khác sẵn sàng :", Text(v + "timeStart/lblTitle/Text"));
    }

    [Fact]
    public void MoneyInTheTablesCurrencyUpdatesTheSeat()
    {
        string v = Enter("1");
        Server(Seats);
        Server("{\"command\":201,\"userName\":\"bob\",\"value\":45000,\"field\":\"money\",\"currency\":\"XU\"}");
        Assert.Equal("30K", Text(v + "Seat1/txtMoney"));
        Server("{\"command\":201,\"userName\":\"bob\",\"value\":45000,\"field\":\"money\",\"currency\":\"IP\"}");
        Assert.Equal("45K", Text(v + "Seat1/txtMoney"));
    }

    [Fact]
    public void AWarningIsShownAnInviteOpensItsWindowAndBeingKickedLeavesTheRoom()
    {
        Enter("1");
        Server(Seats);
        Server("{\"command\":24,\"content\":\"Bàn sắp đóng\"}");
        Server("{\"command\":12,\"users\":[{\"userName\":\"dan\",\"money\":1000}]}");
        Assert.Contains("\"Bàn sắp đóng\"", Player.Screen());
        Assert.True(Shown("UIManager/ui_invite"));
        Assert.Equal("dan", ManagerSingleton<InviteManager>.Instance.users[0].userName);
        Server("{\"command\":14,\"msg\":\"Bạn bị mời ra\",\"userName\":\"alice\"}");
        Assert.Contains("LeaveRoomRequest room=500", Sent());
        Assert.Contains("\"Bạn bị mời ra\"", Player.Screen());
    }

    [Fact]
    public void TheChatWindowGetsTheTablesChatLineAndSeats()
    {
        string v = Enter("1");
        ChatView chat = Object.FindObjectOfType<ChatView>();
        Assert.Same(Player.Find(v + "singleChat").GetComponent<UnityEngine.UI.Text>(), chat.txtSingleChat);
        Assert.Same(Player.Find(v + "Seat1").GetComponent<PlayerViewTLMN>(), chat.player_views[1]);
        Assert.True(chat.gameObject.activeInHierarchy);
    }

    [Fact]
    public void QuitAsksFirstThenLeavesTheRoomForTheHall()
    {
        Enter("1");
        Server(Seats);
        Player.Click("TopMenuGPView/btnQuit");
        Player.Click("UIManager/panelConfirm/btnConfirmOk");
        Engine.Wait(0.5f);
        Assert.Contains("LeaveRoomRequest room=500", Sent());
        Assert.Null(GameObject.Find("GamePlayTLMNView"));
        Assert.Equal(ESceneName.Hall, GameManager.CurrentScene);
    }

    [Fact]
    public void OnlyFourConsecutivePairsPickedOutOfTurnOfferTheDiscard()
    {
        string v = Enter("1");
        Server(Seats);
        Server("{\"command\":28,\"players\":[{\"userName\":\"alice\",\"handSize\":13},{\"userName\":\"bob\",\"handSize\":13}],\"hand\":[0,1,8,9,12,13,20,21,4,5,38,42,46]}", 2);
        for (int i = 1; i <= 8; i++)
        {
            Player.Click(v + "Seat0/Card(Clone)" + (i == 1 ? "" : "[" + i + "]"));
        }
        Assert.False(Shown(v + "btnDiscard"));
        Player.Click(v + "Seat0/Card(Clone)[7]");
        Player.Click(v + "Seat0/Card(Clone)[8]");
        Player.Click(v + "Seat0/Card(Clone)[9]");
        Player.Click(v + "Seat0/Card(Clone)[10]");
        Assert.True(Shown(v + "btnDiscard"));
    }
}
