/*
 * Drives the hall and lobby screens end to end against a scripted game server and web API, and
 * asserts on the requests the client sends and on the rendered screen. Hall boots, answers the
 * banner calls, logs in as user1 and feeds a game list. Lobby builds on Hall, opens one game and
 * feeds its bet tables and room list. Server pushes a pluginRequest reply and runs one frame, and
 * Sent drains the game server's recorded requests as newline-joined text. The helpers drain both
 * sent queues before returning, so each test's assertions see only what the test itself caused.
 */
using System.IO;
using System.Linq;
using MVC.entrance.gate;
using MVC.interfaces;
using Sfs2X;
using UnityEngine;
using WebApi;
using Xunit;

public class HallTests
{
    /// <summary>
    /// Two games: gameId 1 in room 5, and gameId 19. Lobby rewrites only the text "\"gameId\":1,".
    /// The gameId 19 entry does not contain it, so Lobby(18) lists gameIds 18 and 19.
    /// </summary>
    const string Games = "{\"command\":1,\"rooms\":[{\"id\":5,\"gameId\":1,\"name\":\"Tiến Lên\",\"gameCode\":\"TLMN\",\"webview_url\":\"\"},{\"id\":6,\"gameId\":19,\"name\":\"Phỏm\",\"gameCode\":\"PhomSolo\",\"webview_url\":\"\"}]}";

    /// <summary>Boot, log in as user1 and reach the Hall with these games listed.</summary>
    static void Hall(string games = Games)
    {
        // The returned base address is used to build the banner image URL, so the image request
        // goes to the same fake web API, which answers b1.png next.
        string webApi = Play.Start();
        WebApiServer.Answer("get_list_banner", "{\"status\":1,\"data\":[{\"image\":\"" + webApi + "b1.png\",\"url\":\"http://km.vn/1\"}]}");
        WebApiServer.Answer("b1.png", "{}");
        // The Hall first shows this balance of 125000 as "125.000".
        Play.LogIn("user1", "pass1", "{\"username\":\"user1\",\"accesstoken\":\"tok\",\"balance\":125000}");
        Server(games);
        Engine.Wait(0.1f);
        // Clears the login and game-list traffic so callers start from empty logs.
        GameServer.TakeSent();
        WebApiServer.TakeSent();
    }

    /// <summary>From the Hall into the lobby of gameId, with its bet tables (IP 1000, 5000) and two rooms (102 locked).</summary>
    static void Lobby(int gameId)
    {
        Hall(Games.Replace("\"gameId\":1,", "\"gameId\":" + gameId + ","));
        // The click must report "ok", so a missing game_<id> item fails here instead of at a later
        // assert.
        Assert.Equal("ok", Player.Click("HallView/gridGame/game_" + gameId));
        Engine.Wait(0.1f);
        // Room 101 is playing with 2 of 5 seats taken and room 102 bets 50000. The lobby test
        // reads these back as "2/5" and "Cược 50.000".
        Server("{\"command\":19,\"result\":[{\"currency\":\"IP\",\"name\":\" IP\",\"bettingValues\":[1000,5000]}]}");
        Server("{\"command\":2,\"rooms\":[{\"id\":101,\"name\":\"Bàn 1\",\"maxPlayers\":5,\"gamePlaying\":true,\"numPlayers\":2,\"gameConfigs\":{\"betting\":1000}},"
            + "{\"id\":102,\"name\":\"VIP\",\"locked\":true,\"maxPlayers\":4,\"numPlayers\":1,\"gameConfigs\":{\"betting\":50000}}]}");
        Engine.Wait(0.1f);
        GameServer.TakeSent();
    }

    /// <summary>The game extension's reply, as the start's `server` command gives it.</summary>
    static void Server(string json)
    {
        // The reply arrives under the pluginRequest command, and one frame lets the client handle
        // it before the caller asserts.
        GameServer.Send("pluginRequest", json);
        Engine.Frame();
    }

    static string Sent()
    {
        return string.Join("\n", GameServer.TakeSent());
    }

    /// <summary>Records the notifications of one id that reach a mediator.</summary>
    class Listener : ViewMediator
    {
        readonly uint notifyId;
        /// <summary>
        /// Starts as "none" so that a delivered null body can be told apart from no delivery at
        /// all.
        /// </summary>
        public object body = "none";
        /// <summary>
        /// Registers itself with Gate on construction, always under mediator id 9999.
        /// </summary>
        public Listener(uint notifyId) : base(9999) { this.notifyId = notifyId; Gate.instance.registerMediator(this); }
        public override System.Collections.Generic.IList<uint> listReferNotification() { return new[] { notifyId }; }
        public override void handleNotification(INotification notification) { body = notification.body; }
    }

    [Fact]
    public void TheSameGameListTwiceListsEachGameOnce()
    {
        Hall();
        // The second identical list must replace the first, not add to it: two grid items and two
        // hall rooms remain.
        Server(Games);

        Assert.Same(HallManager.Instance, GameManager.Instance.currentRoom);
        Assert.Equal(2, GameObject.Find("HallView/gridGame").transform.childCount);
        Assert.Contains("HallView/gridGame/game_19/txtGameName: \"Phỏm\"", Player.Screen());
        Assert.True(GameObject.Find("HallView/gridGame/game_19").GetComponent<HallItem>().isSolo);
        Assert.Equal(2, GameManager.Instance.hallRooms.Count);
    }

    [Fact]
    public void OpeningGames()
    {
        // Four kinds of entry: gameId 10 is coming soon, 30 has a web view URL, 6 has an empty
        // one, and 1 is a normal game in room 5.
        Hall("{\"command\":1,\"rooms\":[{\"id\":8,\"gameId\":10,\"isComingSoon\":true},{\"id\":9,\"gameId\":30,\"webview_url\":\"http://w.vn/g?x=1\"},"
            + "{\"id\":10,\"gameId\":6,\"webview_url\":\"\"},{\"id\":5,\"gameId\":1,\"name\":\"Tiến Lên\",\"webview_url\":\"\"}]}");

        Player.Click("HallView/gridGame/game_10");
        Assert.Contains("Game sẽ xuất hiện trong bản cập nhật tới!", Player.Screen());
        Player.Click("HallView/gridGame/game_30");
        // The URL already has a query, so the user's name, token and cp=1 are appended with "&".
        Assert.Equal("http://w.vn/g?x=1&username=user1&accesstoken=tok&cp=1", Application.OpenedURLs.Last());
        Player.Click("HallView/gridGame/game_6");
        // Game 6 opens no page; instead it sends command 21 to the extension.
        Assert.Contains("{\"command\":21,", Sent());
        Player.Click("HallView/gridGame/game_1");
        Engine.Wait(0.1f);

        // A normal game joins its hall room (5 here). It then asks for the bet tables (command 19)
        // and the room list (command 2) of its gameId.
        Assert.Equal("JoinRoomRequest room=5 leave=-1\nExtensionRequest pluginRequest {\"command\":19,\"gameId\":1}\nExtensionRequest pluginRequest {\"command\":2,\"gameId\":1}", Sent());
        Assert.Equal(ESceneName.Lobby, GameManager.CurrentScene);
        Assert.Equal(1, GameManager.Instance.hallScenceSelect.gameId);
    }

    [Fact]
    public void TheLobbyShowsBetTablesAndRooms()
    {
        Lobby(1);

        string screen = Player.Screen();
        Assert.Contains("LobbyView/gridTable/table_IP_5000/txtMoney: \"5K IP\"", screen);
        Assert.Contains("LobbyView/gridRoom/room_102/txtInfor: \"Cược 50.000\"", screen);
        Assert.Contains("LobbyView/gridRoom/room_102/imgLock: image locked", screen);
        Assert.Contains("LobbyView/gridRoom/room_101/imgStatus: image playing", screen);
        Assert.Contains("LobbyView/gridRoom/room_101/txtNumberPlayer: \"2/5\"", screen);
    }

    [Fact]
    public void ABetTableJoinsWithItsBetHalfASecondLater()
    {
        Lobby(1);
        // Set directly so that the join request carries isSolo true.
        GameManager.Instance.isSolo = true;

        Player.Click("LobbyView/gridTable/table_IP_1000");
        // Nothing is sent at the click. The join request (command 37) goes out only after the
        // half-second wait.
        Assert.Equal("", Sent());
        Engine.Wait(0.5f);

        Assert.Equal("ExtensionRequest pluginRequest {\"command\":37,\"gameId\":1,\"gameConfigs\":{\"betting\":1000,\"currency\":\"IP\",\"isSolo\":true}}", Sent());
    }

    [Fact]
    public void APokerTableAsksThePlayModeThenJoinsWithIt()
    {
        // GameId 18 opens the play-mode window instead of joining. Its btnNhatAnTat choice adds
        // gameType 1 to the join and closes the window.
        Lobby(18);

        Player.Click("LobbyView/gridTable/table_IP_5000");
        Engine.Wait(0.1f);
        Assert.Equal("ok", Player.Click("UIManager/ui_chon_kieu_choi/btnNhatAnTat"));

        Assert.Equal("ExtensionRequest pluginRequest {\"command\":37,\"gameId\":18,\"gameConfigs\":{\"betting\":5000,\"currency\":\"IP\",\"isSolo\":false,\"gameType\":1}}", Sent());
        Assert.False(UIManager.Instance.isWindowOpen("ui_chon_kieu_choi"));
    }

    [Fact]
    public void APhomTableOpensThePhomPopupWhoseModeIsAcceptUTron()
    {
        // GameId 19 opens a different window, where btnChuong sends acceptUTron false.
        Lobby(19);

        Player.Click("LobbyView/gridTable/table_IP_1000");
        Engine.Wait(0.1f);
        Player.Click("UIManager/ui_chon_kieu_choi_phom/btnChuong");

        Assert.Contains("\"gameId\":19,\"gameConfigs\":{\"betting\":1000,\"currency\":\"IP\",\"acceptUTron\":false}", Sent());
    }

    [Fact]
    public void ALockedRoomAsksThePasswordAndAWrongOneIsRefused()
    {
        Lobby(1);

        // Room 101 is not locked, so command 31 goes out at once with an empty password.
        Player.Click("LobbyView/gridRoom/room_101");
        Assert.Equal("ExtensionRequest pluginRequest {\"command\":31,\"pass\":\"\",\"roomId\":101,\"gameId\":1}", Sent());
        Player.Click("LobbyView/gridRoom/room_102");
        Player.Type("UIManager/panelDialog/inputDialog", "sai");
        Player.Click("UIManager/panelDialog/btnDialogOk");
        Assert.Contains("\"pass\":\"sai\",\"roomId\":102", Sent());
        // Result 0 refuses the join, and its message is shown.
        Server("{\"command\":31,\"result\":0,\"message\":\"Sai mật khẩu\"}");
        Assert.Contains("\"Sai mật khẩu\"", Player.Screen());

        Player.Click("UIManager/panelMessage/btnMessageOk");
        Player.Click("LobbyView/gridRoom/room_102");
        Player.Type("UIManager/panelDialog/inputDialog", "dung");
        Player.Click("UIManager/panelDialog/btnDialogOk");
        Assert.Contains("\"pass\":\"dung\",\"roomId\":102", Sent());
        // Creating room 102 in group "1" and joining it moves the client into the TLMN gameplay
        // scene.
        GameServer.CreateRoom(102, "VIP", "1", true);
        GameServer.JoinRoom(102);
        Engine.Frame();
        Assert.Equal(ESceneName.GameplayTLMN, GameManager.CurrentScene);
    }

    [Fact]
    public void LeavingATableGoesBackToItsLobbyAndTheLobbysBackToTheHall()
    {
        Lobby(1);
        GameServer.CreateRoom(101, "Bàn 1", "1", true);
        GameServer.JoinRoom(101);
        Engine.Wait(0.5f);
        Player.Click("TopMenuGPView/btnQuit");
        Player.Click("UIManager/panelConfirm/btnConfirmOk");
        Engine.Wait(0.5f);

        // Leaving the table rejoins room 5, the game's hall room, which brings back its lobby. The
        // lobby's back button then leaves room 5 for the Hall.
        Assert.Contains("LeaveRoomRequest room=101\nJoinRoomRequest room=5", Sent());
        Assert.Equal(ESceneName.Lobby, GameManager.CurrentScene);

        Assert.Equal("ok", Player.Click("LobbyView/btnBack"));
        Assert.Contains("LeaveRoomRequest room=5", Sent());
        Assert.Equal(ESceneName.Hall, GameManager.CurrentScene);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void AFailedCreateShowsTheMessageAndACreatedRoomIsJoined()
    {
        Hall();

        Server("{\"command\":21,\"result\":0}");
        Assert.Contains("\"Tạo phòng không thành công!\"", Player.Screen());
        // A CREATE_GAME_ROOM notification whose body is a room id makes the client join that room,
        // with leave -1 as in the first join.
        Gate.instance.sendNotification((uint)MVC.Layer.Notications.HallNotication.CREATE_GAME_ROOM, 44);

        Assert.Equal("JoinRoomRequest room=44 leave=-1", Sent());
    }

    [Fact]
    public void ServerNotices()
    {
        Hall();

        Server("{\"command\":15,\"displayType\":1,\"content\":\"A thắng lớn\",\"times\":2}");
        Server("{\"command\":15,\"displayType\":2,\"content\":\"Bảo trì\"}");
        // The type-3 notice's content is itself a JSON string, escaped twice here. It carries ch
        // as the SHA-256 of its tn value.
        string ch = Utility.Convert.SHA256("push42");
        Server("{\"command\":15,\"displayType\":3,\"content\":\"{\\\"ch\\\":\\\"" + ch + "\\\",\\\"tn\\\":\\\"push42\\\",\\\"wb\\\":{\\\"label\\\":\\\"Quà\\\",\\\"url\\\":\\\"http://q.vn\\\"}}\"}");
        Engine.Wait(0.1f);

        // Type 1 runs in the scrolling bar and type 2 opens as a message. Type 3 stores tn and the
        // wb url and shows objEF.
        Assert.Contains("RunningMessageView/background/txtRunning: \"A thắng lớn\"", Player.Screen());
        Assert.Contains("\"Bảo trì\"", Player.Screen());
        Assert.Equal("push42", GameManager.Instance.lstEF);
        Assert.Equal("http://q.vn", GameManager.Instance.btnWU);
        Assert.Contains("HallView/objEF: image objEF", Player.Screen());
    }

    [Fact]
    public void TheMiniGameListKeepsEachGameOnceAndIsAnnounced()
    {
        Hall();
        Listener shown = new Listener(ViewMediator.SHOW_MINIGAME);

        Server("{\"command\":18,\"rooms\":[{\"id\":20,\"gameId\":9,\"isMiniGame\":true}]}");
        Server("{\"command\":18,\"rooms\":[{\"id\":20,\"gameId\":9,\"isMiniGame\":true}]}");

        // The announcement arrives with a null body, which the "none" start value tells apart from
        // no announcement.
        Assert.Null(shown.body);
        // Sending the same list twice still leaves one mini game.
        Assert.Single(GameManager.Instance.lstMiniGame);
        Assert.Contains("HallView/objVongQuay", Player.Screen());
    }

    [Fact]
    public void MoneyFromTheServerShowsInTheHall()
    {
        Hall();
        Assert.Contains("HallView/txtMoney: \"125.000\"", Player.Screen());

        // Command 201 replaces the shown balance, with amounts grouped in threes by dots.
        Server("{\"command\":201,\"money\":777000,\"currency\":\"IP\"}");

        Assert.Contains("HallView/txtMoney: \"777.000\"", Player.Screen());
    }

    [Fact]
    public void BannersComeFromTheWebAndOpenTheirPage()
    {
        Hall();

        Assert.EndsWith("b1.png", GameObject.Find("HallView/banner/image").GetComponent<UnityEngine.UI.RawImage>().texture.name);
        Player.Click("HallView/banner");
        Assert.Equal("http://km.vn/1", Application.OpenedURLs.Last());
    }

    [Fact]
    public void TheHallRegistersThePushIdOfThePhone()
    {
        Play.Start();
        Play.LogIn("user1", "pass1", "{\"username\":\"user1\",\"accesstoken\":\"tok\"}");

        // Logging in posts the device's push id with the user's name and token. The devtoken and
        // reg_id values themselves are not checked.
        Assert.Contains(WebApiServer.TakeSent(), x => x.StartsWith("POST /push_registration_id username=user1&accesstoken=tok&devtoken=") && x.Contains("&reg_id="));
    }

    [Fact]
    public void LogoutAsksThenGoesBackToLogin()
    {
        Hall();

        Player.Click("HallView/btnLogout");
        Player.Click("UIManager/panelConfirm/btnConfirmOk");
        Engine.Wait(0.5f);

        Assert.Equal("LogoutRequest", Sent());
        Assert.Equal(ESceneName.Login, GameManager.CurrentScene);
        Assert.NotNull(GameObject.Find("LoginView"));
        // The mini-game launcher must not survive the return to Login.
        Assert.DoesNotContain("MiniGameView", Player.Screen());
    }

    [Fact]
    public void TheMenuOpensAWindowThatItsCloseButtonCloses()
    {
        Hall();

        Assert.Equal("ok", Player.Click("HallView/menu/btn_setting"));
        Assert.True(UIManager.Instance.isWindowOpen("ui_setting"));
        Assert.Equal("ok", Player.Click("UIManager/ui_setting/btnClose"));
        // The window is checked as closed only after a frame has run.
        Engine.Frame();
        Assert.False(UIManager.Instance.isWindowOpen("ui_setting"));
    }

    [Fact]
    public void ASeatsInviteAfterAQuickJoinListsThePlayersAndInvitesTheChosen()
    {
        // Drops the cached TLMN gameplay instance so this test starts with a fresh one.
        Play.Forget(typeof(GamePlayBase<GamePlayTLMNManager>));
        // Game 1's hall room becomes 500. Creating room 500 first lets the click on game 1 join
        // straight into a table.
        Hall(Games.Replace("\"id\":5,", "\"id\":500,"));
        GameServer.CreateRoom(500, "Room500", "1", true);
        Player.Click("HallView/gridGame/game_1");
        Engine.Wait(0.5f);
        Player.Click("GamePlayTLMNView/Seat2/btnInvite");
        Assert.Contains("{\"gameId\":1,\"command\":12,\"action\":0} room=500", Sent());
        // The server's user list arrives on the TLMN command. A user with a displayName is
        // labelled with it, so binh shows as "Bình".
        GameServer.Send("TLMN", "{\"command\":12,\"users\":[{\"userName\":\"an\"},{\"userName\":\"binh\",\"displayName\":\"Bình\"}]}");
        Engine.Wait(0.5f);

        Assert.Contains("UIManager/ui_invite/gridUser/binh/label: \"Bình\"", Player.Screen());
        Player.Toggle("UIManager/ui_invite/gridUser/binh", true);
        Player.Click("UIManager/ui_invite/btnInvite");

        // Only the toggled user is invited, with the table's room id, and then the window closes.
        Assert.Contains("{\"invitedUsers\":[\"binh\"],\"gameId\":1,\"roomId\":500,\"command\":13,\"action\":0} room=500", Sent());
        Assert.False(UIManager.Instance.isWindowOpen("ui_invite"));
    }
}
