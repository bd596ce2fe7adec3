/*
 * Plays each mini game through its floating launcher against the scripted realtime server and web
 * API, and checks the requests sent and the values drawn on screen. LogInToTheHall logs in as "an"
 * and feeds the mini-game list. Launch opens the launcher panel and taps a game. Server sends one
 * command's JSON and waits. Sent drains the realtime requests followed by the web requests; tests
 * read it between steps, so each assert sees only the requests since the last drain.
 */
using System;
using System.IO;
using System.Linq;
using Sfs2X;
using UnityEngine;
using WebApi;
using Xunit;

public class MiniGamesTests
{
    /// <summary>
    /// Four games, shown in order as game1 to game4: Tài Xỉu (gameId 7), Mini Poker (8), Vòng Quay
    /// (9) and Xổ Số (11). The launcher draws each icon from IconGame/&lt;gameId&gt;.
    /// </summary>
    const string MiniGames = "{\"command\":18,\"rooms\":[{\"id\":1,\"name\":\"Tài Xỉu\",\"gameId\":7,\"isDaemonRoom\":true,\"logo\":\"\",\"webview_url\":\"\"},"
        + "{\"id\":2,\"name\":\"Mini Poker\",\"gameId\":8,\"logo\":\"\",\"webview_url\":\"\"},{\"id\":3,\"name\":\"Vòng Quay\",\"gameId\":9,\"logo\":\"\",\"webview_url\":\"\"},"
        + "{\"id\":4,\"name\":\"Xổ Số\",\"gameId\":11,\"logo\":\"\",\"webview_url\":\"\"}]}";
    /// <summary>
    /// Pot 0 holds 30000 IP, which the Tài Xỉu window shows as txtMoneyTai "30.000". The launcher's
    /// countdown reads "00:39" from this sync after Server's 0.1 s wait.
    /// </summary>
    const string TaiXiuSync = "{\"command\":25,\"potsList\":{\"IP\":[{\"pot\":0,\"size\":3,\"money\":30000,\"currency\":\"IP\"}]},\"bettingValues\":{\"IP\":[1000,5000],\"XU\":[100,500]},\"time\":40000,\"gameState\":2,\"idleTime\":5}";
    /// <summary>
    /// Award descriptions are redrawn with dotted thousands, so id 3's "50000 IP" appears in slot
    /// o3 as "50.000 IP".
    /// </summary>
    const string Awards = "{\"command\":25,\"betting\":5000,\"awards\":[{\"id\":1,\"description\":\"10000 IP\",\"image\":\"\"},{\"id\":3,\"description\":\"50000 IP\",\"image\":\"\"}]}";
    /// <summary>
    /// Type lo shows as "LÔ (Đặt 1 ăn 80)", built from its name and ratio. Type xien2 has
    /// quantity_number 2, so it takes two numbers, posted as "27,81".
    /// </summary>
    const string XoSoTypes = "{\"status\":1,\"data\":{\"rest_bet_time\":3600,\"types\":[{\"id\":\"lo\",\"name\":\"Lô\",\"quantity_number\":1,\"ratio\":80,\"number_of_digit\":2},"
        + "{\"id\":\"xien2\",\"name\":\"Xiên 2\",\"quantity_number\":2,\"ratio\":15,\"number_of_digit\":2}]}}";

    /// <summary>Boots, logs in as "an" (50.000 IP, 7.000 XU) and gets the hall's mini-game list.</summary>
    static void LogInToTheHall()
    {
        Play.Start();
        Play.LogIn("an", "123456", "{\"username\":\"an\",\"accesstoken\":\"tok\",\"balance\":50000,\"currencies\":{\"IP\":{\"balance\":50000},\"XU\":{\"balance\":7000}}}");
        // The list arrives on the Hall command.
        Server("Hall", MiniGames);
        GameServer.TakeSent();
        WebApiServer.TakeSent();
    }

    /// <summary>The server's command, then a few frames (a window it opens gets its Start).</summary>
    static void Server(string cmd, string json)
    {
        GameServer.Send(cmd, json);
        Engine.Wait(0.1f);
    }

    /// <summary>A tap on the floating launcher, then on a game of its panel.</summary>
    static void Launch(string item)
    {
        Assert.Equal("ok", Player.Click("MiniGameView"));
        Engine.Wait(1);
        Assert.Equal("ok", Player.Click(item));
    }

    static string Sent()
    {
        return string.Join("\n", GameServer.TakeSent().Concat(WebApiServer.TakeSent()));
    }

    [Fact]
    public void TheLauncherShowsTheOpenGamesWithTheWheelsBadgeAndTheTaiXiuCountdown()
    {
        LogInToTheHall();
        Assert.Equal("ok", Player.Click("MiniGameView"));
        Server("TaiXiu", TaiXiuSync);

        string screen = Player.Screen();
        Assert.Contains("BtnChonGame/gobjBangChonGame/game1/image: image IconGame/7", screen);
        Assert.Contains("BtnChonGame/gobjBangChonGame/game4/image: image IconGame/11", screen);
        // Only the wheel (game3) carries the imgFree badge.
        Assert.Contains("BtnChonGame/gobjBangChonGame/game3/imgFree/txtFree", screen);
        Assert.DoesNotContain("game2/imgFree", screen);
        Assert.Contains("BtnChonGame/MiniGameView/imgTime/txtTime: \"00:39\"", screen);
    }

    [Fact]
    public void TaiXiuOpensBetsOnTaiWithTheChosenChipsShowsTheResultAndPingsWhileOpen()
    {
        LogInToTheHall();
        Launch("game1");
        // Opening Tài Xỉu asks the extension for its state with command 10 and gameId 7.
        Assert.Contains("ExtensionRequest pluginRequest {\"command\":10,\"gameId\":7}", Sent());
        Server("TaiXiu", TaiXiuSync);
        Assert.Contains("ui_MiniGame_TaiXiu/txtMoneyTai: \"30.000\"", Player.Screen());

        Player.Click("btnInputTai");
        // Two taps on chip3 add up to a stake of 10000 on pot 0, the Tai side opened by
        // btnInputTai.
        Player.Click("chip3(Clone)");
        Player.Click("chip3(Clone)");
        Player.Click("btnYes");
        Assert.Contains("ExtensionRequest TaiXiu {\"money\":10000,\"pot\":0,\"currency\":\"IP\",\"command\":20,\"action\":1}", Sent());
        Server("TaiXiu", "{\"command\":20,\"action\":1,\"userName\":\"an\",\"pot\":0,\"money\":10000,\"currency\":\"IP\"}");
        // potWin [0] makes Tai the winner. The result grid gets a tai image, and the exchange of
        // 9800 shows as "+9.800 IP".
        Server("TaiXiu", "{\"command\":30,\"potWin\":[0],\"player\":{\"IP\":{\"userName\":\"an\",\"moneyExchange\":9800}}}");
        string screen = Player.Screen();
        Assert.Contains("txtMyMoneyTai: \"10.000\"", screen);
        Assert.Contains("txtMoneyExchange: \"+9.800 IP\"", screen);
        Assert.Contains("gridResult/imgResultTai(Clone): image tai", screen);

        Launch("game1");
        Engine.Wait(30);
        // With the window open again, 30 seconds produce exactly two ping requests (command 20,
        // action 10).
        Assert.Equal(2, Sent().Split('\n').Count(l => l == "ExtensionRequest TaiXiu {\"command\":20,\"action\":10}"));
    }

    [Fact]
    public void MiniPokerJoinsItsRoomSpinsTheChosenStakeAndShowsTheHand()
    {
        LogInToTheHall();
        // The jar answer gives 500000 for IP stake 1000 and 40000 for XU stake 100. The window
        // shows the jar for its current stake.
        WebApiServer.Answer("get_minipoker_jar", "{\"status\":1,\"data\":{\"IP\":{\"1000\":{\"balance\":500000}},\"XU\":{\"100\":{\"balance\":40000}}}}");
        Launch("game2");
        // Mini Poker first asks the extension for a room with command 21. Room 80 in group "8" is
        // then created and joined, and becomes the manager's room.
        Assert.Contains("ExtensionRequest pluginRequest {\"command\":21,\"name\":\"\",\"pass\":\"\",\"gameId\":8,\"gameConfigs\":{}}", Sent());
        GameServer.CreateRoom(80, "MiniPoker", "8", true);
        GameServer.JoinRoom(80);
        Server("MiniPoker", "{\"command\":25,\"bettingValues\":{\"IP\":[1000,5000],\"XU\":[100,500]}}");
        Engine.Wait(1);
        Assert.Equal("8", GamePlayBase<MiniPokerManager>.Instance.room.GroupId);
        Assert.Contains("ui_MiniGame_MiniPoker/txtQuy: \"500.000\"", Player.Screen());

        Player.Click("btnGatCan");
        Assert.Contains("ExtensionRequest MiniPoker {\"betting\":1000,\"currency\":\"IP\",\"command\":20,\"action\":1}", Sent());
        // The five card ids are drawn as card images in the columns and named "Thùng phá sảnh Át".
        // The later moneyExchange of 250000 shows as "+250.000IP".
        Server("MiniPoker", "{\"command\":20,\"action\":1,\"result\":[48,44,40,36,32],\"potWin\":9}");
        Server("MiniPoker", "{\"command\":30,\"player\":{\"moneyExchange\":250000}}");
        Engine.Wait(1);
        string screen = Player.Screen();
        Assert.Contains("objBanChoi/cot1/card(Clone): image card48", screen);
        Assert.Contains("txtKetQua: \"Thùng phá sảnh Át\"", screen);
        Assert.Contains("txtMoney: \"+250.000IP\"", screen);
    }

    [Fact]
    public void MiniPokerInXuOffersTheXuStakesAndJar()
    {
        LogInToTheHall();
        WebApiServer.Answer("get_minipoker_jar", "{\"status\":1,\"data\":{\"IP\":{\"1000\":{\"balance\":500000}},\"XU\":{\"100\":{\"balance\":40000}}}}");
        Launch("game2");
        Server("MiniPoker", "{\"command\":25,\"bettingValues\":{\"IP\":[1000,5000,10000],\"XU\":[100,500]}}");
        Engine.Wait(1);

        // The third stake is picked, then napTien switches to XU. The stake shown becomes 100 and
        // the jar 40.000, and the spin sends betting 100 in XU.
        Player.Click("objBtnTienCuoc(Clone)[3]");
        Player.Click("napTien");
        Engine.Frame();
        string screen = Player.Screen();
        Assert.Contains("objBtnTienCuoc(Clone)/txtBettingMoney: \"100\"", screen);
        Assert.Contains("txtQuy: \"40.000\"", screen);
        Player.Click("btnGatCan");
        Assert.Contains("ExtensionRequest MiniPoker {\"betting\":100,\"currency\":\"XU\",\"command\":20,\"action\":1}", Sent());
    }

    [Fact]
    public void XoSoAsksForTheNumbersThenBetsAndShowsTheNewBalance()
    {
        LogInToTheHall();
        WebApiServer.Answer("get_xoso_type", XoSoTypes);
        Launch("game4");
        Engine.Wait(1);
        Assert.Contains("ui_MiniGame_XoSo/txtType: \"LÔ (Đặt 1 ăn 80)\"", Player.Screen());

        // The second chip stakes 1000, but betting with no number typed is refused with a message.
        Player.Click("chip(Clone)[2]");
        Player.Click("btnCuoc");
        Assert.Contains("\"Bạn chưa nhập số phù hợp!\"", Player.Screen());
        Player.Click("btnMessageOk");
        Player.Type("so1", "27");
        // The balance comes back as the string "49000" and is shown as "49.000".
        WebApiServer.Answer("bet_xoso", "{\"status\":1,\"data\":{\"username\":\"an\",\"balance\":\"49000\",\"currency\":\"IP\"}}");
        Player.Click("btnCuoc");
        Engine.Wait(1);
        string screen = Player.Screen();
        Assert.Contains("\"Đặt cược thành công!\"", screen);
        Assert.Contains("ui_MiniGame_XoSo/txtmyMoney: \"49.000\"", screen);
        Assert.Contains("POST /bet_xoso username=an&accesstoken=tok&numbers=27&bet_type=lo&amount=1000&currency=IP", Sent());
    }

    [Fact]
    public void AnotherXoSoTypeStartsTheStakeAfresh()
    {
        LogInToTheHall();
        WebApiServer.Answer("get_xoso_type", XoSoTypes);
        Launch("game4");
        Engine.Wait(1);
        Player.Click("chip(Clone)[3]");
        // Changing the type after chip [3] resets the stake, so the next single chip tap gives 100
        // rather than adding to the earlier stake.
        Player.Click("type(Clone)[2]");
        Player.Click("chip(Clone)");
        Player.Type("so1", "27");
        Player.Type("so2", "81");
        // Status 0 is a refused bet and shows the failure message.
        WebApiServer.Answer("bet_xoso", "{\"status\":0}");
        Player.Click("btnCuoc");
        Engine.Wait(1);

        Assert.Contains("\"Đặt cược thất bại!\"", Player.Screen());
        Assert.Contains("numbers=27,81&bet_type=xien2&amount=100&currency=IP", Sent());
    }

    [Fact]
    public void TheWheelShowsItsPrizesSpinsToTheWonSlotAndListsWinners()
    {
        LogInToTheHall();
        Launch("game3");
        Assert.Contains("\"gameId\":9", Sent());
        Server("Wheel", Awards);
        Assert.Contains("gobjBanQuay/o3/txtTenPT: \"50.000 IP\"", Player.Screen());

        Player.Click("btnQuay");
        Assert.Contains("ExtensionRequest Wheel {\"currency\":\"IP\",\"command\":20,\"action\":1}", Sent());
        // Result id 3 picks slot o3. Eight seconds let the spin reach it before the won prize and
        // the winner list are read.
        Server("Wheel", "{\"command\":20,\"result\":{\"id\":3,\"description\":\"50000 IP\"}}");
        Server("Wheel", "{\"command\":25,\"action\":10,\"winner\":\"binh\",\"description\":\"1000000 IP\"}");
        Engine.Wait(8);
        string screen = Player.Screen();
        Assert.Contains("gobjKetQua/txtNhanThuong: \"50.000 IP\"", screen);
        // Each winner line is "<name> trúng <prize>" ending in a newline, with the prize amount
        // dotted.
        Assert.Contains("txtListAwards: \"binh trúng 1.000.000 IP\\n\"", screen);
    }

    [Fact]
    public void TheMoneyNotificationUpdatesTheBalanceInEachOpenMiniGame()
    {
        LogInToTheHall();
        Launch("game1");
        Server("TaiXiu", TaiXiuSync);
        Launch("game3");
        Server("Wheel", Awards);

        // One command 201 on the Wheel channel updates both open windows and the stored money.
        Server("Wheel", "{\"command\":201,\"userName\":\"an\",\"value\":95000,\"field\":\"money\",\"currency\":\"IP\"}");
        string screen = Player.Screen();
        Assert.Contains("ui_MiniGame_TaiXiu/txtmyMoney: \"95.000\"", screen);
        Assert.Contains("ui_MiniGame_VongQuay/txtMyMoney: \"95.000\"", screen);
        Assert.Equal(95000, GameManager.Instance.userInfo.money);
    }

    [Fact]
    public void EachMiniGameShowsTheServersWarning()
    {
        LogInToTheHall();
        foreach (string cmd in new[] { "TaiXiu", "MiniPoker", "Wheel" })
        {
            // Command 7 on each game's own channel opens the shared message panel with its
            // content.
            Server(cmd, "{\"command\":7,\"content\":\"Cảnh báo " + cmd + "\"}");
            Assert.Contains("UIManager/panelMessage/txtMessage: \"Cảnh báo " + cmd + "\"", Player.Screen());
        }
    }
}
