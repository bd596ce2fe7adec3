/*
 * Drives the card-table scenes end to end: each test boots the program through the Play helpers,
 * logs in as alice, has the fake game server create and join room 500 in one game group, and then
 * pushes JSON messages as that server. The screen is checked through scene paths rooted at the
 * view name that Enter returns, and the messages the client sends back are read from GameServer's
 * queue. Server, Sent, Shown and Text are the shared steps: push and wait, drain the sent lines,
 * and read visibility or label text. Every test must call Enter first, because it resets the table
 * managers' static singletons and the Play helpers set up the web answers that login needs.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using Sfs2X;
using UnityEngine;
using WebApi;
using Xunit;

/// <summary>
/// Groups "1", "13", "18", "21" and "23" select the scenes checked here, and each test starts its
/// own boot through Enter.
/// </summary>
public class TLMNTests
{
    /// <summary>
    /// Two-player seating used by the TLMN and Sâm tests: alice in slot 0 with isMaster, and bob in
    /// slot 1 with 30000 IP, at a 1000 bet. The later assertions expect alice's seat to be Seat0
    /// and bob's to be Seat1.
    /// </summary>
    const string Seats = "{\"command\":25,\"currency\":\"IP\",\"betting\":1000,\"gameState\":\"2\",\"time\":10000,\"players\":[{\"userName\":\"bob\",\"money\":30000,\"slot\":1},{\"userName\":\"alice\",\"money\":50000,\"slot\":0,\"isMaster\":true}]}";
    /// <summary>
    /// Both players are dealt 13 cards, and alice's own hand is listed. Its second value, 5, is the
    /// card the tests find at Card(Clone)[2] and that the discard test sends.
    /// </summary>
    const string Deal = "{\"command\":28,\"players\":[{\"userName\":\"alice\",\"handSize\":13},{\"userName\":\"bob\",\"handSize\":13}],\"hand\":[0,5,9,13,17,21,25,29,33,37,41,45,51]}";

    /// <summary>Boots, logs in as alice and is joined by the server into a game room of that group (its scene loads).</summary>
    static string Enter(string group)
    {
        // A fresh process: the table's manager is a static singleton that an earlier test may have left mid-command.
        Play.Forget(typeof(GamePlayBase<GamePlayTLMNManager>), typeof(GamePlayBase<GamePlayLiengManager>), typeof(GamePlayBase<GamePlayXitoManager>));
        // Start must come before LogIn because it points the splash at the local web server and
        // answers the splash's other calls.
        Play.Start();
        // The last argument becomes the data of the web login answer, so alice starts with acc_id
        // 7 and 50000 money.
        Play.LogIn("alice", "secret", "{\"acc_id\":7,\"username\":\"alice\",\"accesstoken\":\"tok\",\"money\":50000}");
        // Room 500 is the room id that the leave, chat and kick assertions later expect in the
        // client's requests.
        GameServer.CreateRoom(500, "Room500", group, true);
        GameServer.JoinRoom(500);
        // The half second lets the room's scene load before anything is pushed to it.
        Engine.Wait(0.5f);
        // Drains what the client sent while logging in and joining, so each test's later Sent or
        // TakeSent sees only the requests its own clicks caused.
        GameServer.TakeSent();
        // Maps the group to the root object of its scene, with a trailing slash for path building.
        // For example, "13" gives "GamePlaySamView/", "18" gives the poker view, and "1" or any
        // other value falls through to "GamePlayTLMNView/".
        return (group == "13" ? "GamePlaySamView" : group == "18" ? "GamePlayPokerView" : group == "21" ? "GamePlayLiengView" : group == "23" ? "GamePlayXitoView" : "GamePlayTLMNView") + "/";
    }

    /// <summary>
    /// The default wait of 0.3 seconds gives the client frames to handle the message. Tests pass
    /// longer waits where dealing or result animations must finish before they assert.
    /// </summary>
    static void Server(string json, float wait = 0.3f)
    {
        // The message is sent as the game that GameManager currently has selected, so it reaches
        // the table whose room was joined.
        GameServer.Send(GameManager.Instance.GAME.ToString(), json);
        Engine.Wait(wait);
    }

    static string Sent()
    {
        // Joins every queued sent line with newlines, so Assert.Contains can match a fragment
        // anywhere in the batch. Taking the lines also empties the queue for the next check.
        return string.Join("\n", GameServer.TakeSent());
    }

    static bool Shown(string path)
    {
        // A missing object counts as not shown rather than failing, so tests can assert that
        // optional buttons are absent.
        GameObject go = Player.Find(path);
        // activeInHierarchy is false when any parent is inactive, so a button under a hidden panel
        // also counts as not shown.
        return go != null && go.activeInHierarchy;
    }

    static string Text(string path)
    {
        // Reads the UnityEngine.UI.Text on the object at the path, so the path must name the label
        // itself and not its parent.
        return Player.Find(path).GetComponent<UnityEngine.UI.Text>().text;
    }

    [Fact]
    public void AResumeSeatsYouFirstShowsTheTrashAndTheTurnAndALaterOneRemovesThoseGone()
    {
        string v = Enter("1");
        // Alice is listed second with slot 0, yet the test expects her at Seat0 and carol at Seat2
        // showing her handSize 9. The bet of 5000 is shown with a dot as the thousands separator.
        Server("{\"command\":40,\"gameState\":\"5\",\"betting\":5000,\"time\":15000,\"players\":[{\"userName\":\"bob\",\"money\":30000,\"slot\":1,\"handSize\":7},{\"userName\":\"alice\",\"money\":50000,\"slot\":0},{\"userName\":\"carol\",\"money\":20000,\"slot\":2,\"handSize\":9}],\"hand\":[1,2,3],\"trash\":[40,41],\"toPlayer\":{\"userName\":\"alice\"}}", 2);
        Assert.Equal("alice", Text(v + "Seat0/txtName"));
        Assert.Equal("9", Text(v + "Seat2/txtNumberCard"));
        Assert.Equal("Mức cược 5.000", Text(v + "lblBetRoom"));
        // The two trash values, 40 and 41, are expected as two children under centerPort.
        Assert.Equal(2, Player.Find(v + "centerPort").transform.childCount);
        Assert.True(Shown(v + "btnSkip"));

        // A second message of the same kind lists only alice and bob, so carol's seat 2 must fall
        // back to its invite button.
        Server("{\"command\":40,\"gameState\":\"2\",\"time\":8000,\"players\":[{\"userName\":\"alice\",\"slot\":0},{\"userName\":\"bob\",\"slot\":1}]}", 1);
        Assert.True(Shown(v + "Seat2/btnInvite"));
    }

    [Fact]
    public void AResumeWithAnEmptyTrashLeavesThePlayedCardsWhereTheyLie()
    {
        string v = Enter("1");
        Server(Seats);
        Server(Deal, 2);
        Server("{\"command\":20,\"lastPlayer\":{\"userName\":\"bob\",\"handSize\":12},\"cards\":[48],\"toPlayer\":{\"userName\":\"alice\"},\"newTurn\":false,\"time\":20000}", 2);
        // Records where the card bob played lies, so its position can be compared after the resume
        // call.
        Vector3 played = Player.Find(v + "centerPort/Card(Clone)").transform.localPosition;

        // Calls the view method directly with an empty array. The card's position must stay the
        // same afterwards, so an empty trash moves nothing.
        Object.FindObjectOfType<GamePlayTLMNView>().ShowDiscardWhenResume(new byte[0]);
        Assert.Equal(played, Player.Find(v + "centerPort/Card(Clone)").transform.localPosition);
    }

    [Fact]
    public void AddedPlayersTakeASeatLeavingFreesItAndTheNewMasterGetsTheIcon()
    {
        string v = Enter("1");
        Server(Seats);
        // carol's slot 2 puts her at Seat2, and the next message for her alone frees that seat
        // again.
        Server("{\"command\":22,\"player\":{\"userName\":\"carol\",\"money\":20000,\"slot\":2}}");
        Assert.Equal("carol", Text(v + "Seat2/txtName"));
        Server("{\"command\":23,\"player\":{\"userName\":\"carol\"}}");
        Assert.True(Shown(v + "Seat2/btnInvite"));
        Server("{\"command\":29,\"player\":{\"userName\":\"bob\"}}");
        // After the message naming bob, the screen dump is expected to list a master image under
        // Seat1.
        Assert.Contains(v + "Seat1/master: image master", Player.Screen());
    }

    [Fact]
    public void TheMastersStartAsksForANewGameAndADelayCountsDown()
    {
        string v = Enter("1");
        // Before any seating arrives, neither the start button nor the countdown may be visible.
        Assert.False(Shown(v + "btnStart") || Shown(v + "timeStart"));
        Server(Seats);
        Player.Click(v + "btnStart");
        Assert.Contains("{\"command\":33", Sent());
        Server("{\"command\":27,\"time\":5000}");
        // A 5000 ms delay reads "4 s" once the helper's 0.3 s wait has passed.
        Assert.Equal("4 s", Text(v + "timeStart/txtTimeStart"));
    }

    [Fact]
    public void ADealGivesYouYourCardsAndShowsTheOthersCounts()
    {
        string v = Enter("1");
        Server(Seats);
        Server(Deal, 2);
        // All 13 of alice's cards become CardTexture children of her own seat.
        Assert.Equal(13, Player.Find(v + "Seat0").GetComponentsInChildren<CardTexture>().Length);
        Assert.Contains(v + "Seat0/Card(Clone)[2]: button image card 5 4♣", Player.Screen());
        // bob's cards are expected to show only their backs, with his count of 13 in the label.
        Assert.Contains(v + "Seat1/Card(Clone): button image back", Player.Screen());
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
        // The discard button stays hidden until a card is picked, even on alice's turn.
        Assert.False(Shown(v + "btnDiscard"));
        // Card(Clone)[2] is the second dealt card, value 5, so the first expected send carries
        // [5]. Skip then sends an empty list with the same command and action.
        Player.Click(v + "Seat0/Card(Clone)[2]");
        Player.Click(v + "btnDiscard");
        Player.Click(v + "btnSkip");
        // Each sent line is split on spaces and its third field kept, which is the JSON payload.
        // This works only while the client writes that JSON with no spaces.
        Assert.Equal(new[] { "{\"cards\":[5],\"command\":20,\"action\":0}", "{\"cards\":[],\"command\":20,\"action\":0}" },
            GameServer.TakeSent().Select(line => line.Split(' ')[2]));
    }

    [Fact]
    public void PlaysGoToTheCentreTwoPilesAtMostAndANewRoundClearsThem()
    {
        string v = Enter("1");
        Server(Seats);
        Server(Deal, 2);
        // bob plays three times: one card, then two, then one, with handSize falling 12, 10, 9.
        Server("{\"command\":20,\"lastPlayer\":{\"userName\":\"bob\",\"handSize\":12},\"cards\":[48],\"userName\":\"bob\",\"toPlayer\":{\"userName\":\"alice\"},\"newTurn\":false,\"time\":20000}", 2);
        Server("{\"command\":20,\"lastPlayer\":{\"userName\":\"bob\",\"handSize\":10},\"cards\":[49,50],\"userName\":\"bob\",\"toPlayer\":{\"userName\":\"alice\"},\"newTurn\":false,\"time\":20000}", 2);
        Server("{\"command\":20,\"lastPlayer\":{\"userName\":\"bob\",\"handSize\":9},\"cards\":[2],\"userName\":\"bob\",\"toPlayer\":{\"userName\":\"alice\"},\"newTurn\":false,\"time\":20000}", 2);
        // After three plays the centre holds three children, and bob's count follows the last
        // handSize.
        Assert.Equal(3, Player.Find(v + "centerPort").transform.childCount);
        Assert.Equal("9", Text(v + "Seat1/txtNumberCard"));
        // Alice's countdown is shown because toPlayer names her.
        Assert.True(Shown(v + "Seat0/imgCountDown"));
        // newTurn true is expected to empty the centre completely.
        Server("{\"command\":20,\"toPlayer\":{\"userName\":\"bob\"},\"newTurn\":true,\"time\":20000}");
        Assert.Equal(0, Player.Find(v + "centerPort").transform.childCount);
    }

    [Fact]
    public void SamsCallTimeShowsTheButtonWhichCallsAndMarksCallersAndOneCardLeft()
    {
        string v = Enter("13");
        Server(Seats);
        // In the Sâm room, this message opens the countdown under the call-time title. Clicking
        // the call button sends command 20 with action 4.
        Server("{\"command\":35,\"action\":5,\"time\":10000}");
        Assert.Equal("Thời gian báo Sâm!", Text(v + "timeStart/lblTitle/Text"));
        Player.Click(v + "btnBaoSam");
        Assert.Contains("{\"command\":20,\"action\":4}", Sent());
        // Replies naming alice and bob mark alice's seat with the call icon and bob's seat with
        // the one-card icon.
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
        // bob's moneyExchange of -2000 shows as "-2.000", and his two remaining hand values become
        // two children of his PotFinish.
        Server("{\"command\":30,\"finishType\":\"Thắng\",\"winner\":\"alice\",\"result\":{\"summary\":[{\"userName\":\"alice\",\"moneyExchange\":2000},{\"userName\":\"bob\",\"moneyExchange\":-2000,\"hand\":[48,49]}]},\"cards\":[45],\"lastPlayer\":{\"userName\":\"alice\",\"handSize\":0},\"time\":6000}", 1);
        Assert.True(Shown(v + "Seat0/Win"));
        Assert.True(Shown(v + "Seat1/Lose"));
        Assert.Equal("-2.000", Text(v + "Seat1/resultFinish"));
        Assert.Equal(2, Player.Find(v + "Seat1/PotFinish").transform.childCount);
        // Five seconds later the table's countdown title has moved to the wait for the next game.
        // The result window's second row shows bob's -2.000.
        Engine.Wait(5);
        Assert.Equal("Đợi người chơi khác sẵn sàng :", Text(v + "timeStart/lblTitle/Text"));
        Assert.Equal("-2.000", Text("UIManager/ui_result_tlmn/grid/ResultItem(Clone)[2]/txtMoney"));
    }

    [Fact]
    public void AWhiteWinMarksTheWinnerAndEverySeatAfterItLost()
    {
        string v = Enter("1");
        Server(Seats);
        Server("{\"command\":22,\"player\":{\"userName\":\"carol\",\"money\":20000,\"slot\":2}}");
        // string.Replace changes every match of "}],", and Deal has exactly one, after bob's
        // entry, so carol is appended as a third 13-card player.
        Server(Deal.Replace("}],", "},{\"userName\":\"carol\",\"handSize\":13}],"), 2);
        Server("{\"command\":30,\"finishType\":\"Thắng trắng\",\"winner\":\"alice\",\"result\":{\"summary\":[]},\"time\":6000}", 1);
        // With an empty summary, the finish still marks alice's seat as a white win and carol's
        // Seat2 as lost.
        Assert.True(Shown(v + "Seat0/WhiteWin"));
        Assert.True(Shown(v + "Seat2/Lose"));
    }

    [Fact]
    public void RegisteringToLeaveLeavesTheRoomAfterTheFinish()
    {
        Enter("1");
        Server(Seats);
        // Ticking the register-to-leave box sends command 38 at once, but the leave request is
        // expected only after the finish.
        Player.Toggle("TopMenuGPView/cbRegisOut", true);
        Assert.Contains("{\"command\":38", Sent());
        // The 13-second wait lets the post-finish delay run out before the leave request for room
        // 500 is looked for.
        Server("{\"command\":30,\"finishType\":\"Thắng\",\"winner\":\"alice\",\"result\":{\"summary\":[]},\"time\":6000}", 13);
        Assert.Contains("LeaveRoomRequest room=500", Sent());
    }

    [Fact]
    public void MoneyInTheTablesCurrencyUpdatesTheSeat()
    {
        string v = Enter("1");
        Server(Seats);
        // The money change is in XU while the table plays in IP, so bob's seat keeps showing 30K.
        // The same change in IP shows 45K.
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
        // A warning text and an invite list arrive back to back. The warning is expected in the
        // screen dump, and dan is expected in the invite manager's list.
        Server("{\"command\":24,\"content\":\"Bàn sắp đóng\"}");
        Server("{\"command\":12,\"users\":[{\"userName\":\"dan\",\"money\":1000}]}");
        Assert.Contains("\"Bàn sắp đóng\"", Player.Screen());
        Assert.True(Shown("UIManager/ui_invite"));
        Assert.Equal("dan", ManagerSingleton<InviteManager>.Instance.users[0].userName);
        WebApiServer.Answer("get_list_banner", "{\"status\":1,\"data\":[]}");
        // A kick message naming alice herself makes the client send a leave request for room 500
        // and show the message text.
        Server("{\"command\":14,\"msg\":\"Bạn bị mời ra\",\"userName\":\"alice\"}");
        Assert.Contains("LeaveRoomRequest room=500", Sent());
        Assert.Contains("\"Bạn bị mời ra\"", Player.Screen());
    }

    [Fact]
    public void ASeatsInfoOpensThePlayersProfileWhoseKickAsksTheServer()
    {
        string v = Enter("1");
        Server(Seats);
        // Answered before the click so the profile window opened by the info button finds bob's
        // account. Its kick button then sends playerKicked bob with command 14.
        WebApiServer.Answer("get_account_info", "{\"status\":1,\"data\":{\"username\":\"bob\",\"balance\":30000}}");
        Player.Click(v + "Seat1/btnInfo");
        Engine.Wait(1);
        Assert.Equal("bob", Text("UIManager/ui_player_info/lblUserName"));
        Player.Click("UIManager/ui_player_info/bg_Profile/List_Bottom_Button/BtnKick");
        Assert.Contains("{\"playerKicked\":\"bob\",\"command\":14", Sent());
    }

    [Fact]
    public void AChatLineGoesToTheRoomAndComesBackOnTheTablesChatLine()
    {
        string v = Enter("1");
        Player.Type("ui_chat(Clone)/txtMessage", "Chào cả bàn");
        Player.Click("ui_chat(Clone)/btnSend");
        Engine.Wait(0.1f);
        // The chat line goes out as a public message to room 500 and is expected back on the
        // table's singleChat label, prefixed with the sender's name.
        Assert.Contains("PublicMessageRequest message=Chào cả bàn room=500", Sent());
        Assert.Equal("alice: Chào cả bàn", Text(v + "singleChat"));
    }

    [Fact]
    public void QuitAsksFirstThenLeavesTheRoomForTheHall()
    {
        Enter("1");
        Server(Seats);
        Player.Click("TopMenuGPView/btnQuit");
        // Quitting takes two clicks: the quit button, then the confirmation. After the
        // confirmation the client leaves room 500, the TLMN view is gone and the current scene is
        // the Hall.
        Player.Click("UIManager/panelConfirm/btnConfirmOk");
        Engine.Wait(0.5f);
        Assert.Contains("LeaveRoomRequest room=500", Sent());
        Assert.Null(GameObject.Find("GamePlayTLMNView"));
        Assert.Equal(ESceneName.Hall, GameManager.CurrentScene);
    }

    [Theory]
    [InlineData("1")]
    [InlineData("13")]
    public void QuitsConfirmationIsTheCardTablesOwn(string group)
    {
        // Clears the XocDia manager first, so the null check at the end proves that quitting at
        // the TLMN or Sâm table did not create that manager.
        Play.Forget(typeof(GamePlayBase<GamePlayXocDiaManager>));
        Enter(group);
        Server(Seats);
        Player.Click("TopMenuGPView/btnQuit");
        Assert.True(Shown("UIManager/panelConfirm"));
        Assert.Null(typeof(GamePlayBase<GamePlayXocDiaManager>).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null));
    }

    [Fact]
    public void OnlyFourConsecutivePairsPickedOutOfTurnOfferTheDiscard()
    {
        string v = Enter("1");
        Server(Seats);
        // A custom hand whose first eight values are 0, 1, 8, 9, 12, 13, 20 and 21. The next eight
        // are clicked in order.
        Server("{\"command\":28,\"players\":[{\"userName\":\"alice\",\"handSize\":13},{\"userName\":\"bob\",\"handSize\":13}],\"hand\":[0,1,8,9,12,13,20,21,4,5,38,42,46]}", 2);
        for (int i = 1; i <= 8; i++)
        {
            // Path indexing is one-based: the first card has no suffix and the i-th card is
            // "Card(Clone)[i]".
            Player.Click(v + "Seat0/Card(Clone)" + (i == 1 ? "" : "[" + i + "]"));
        }
        // That first pick of eight cards, made while it is not alice's turn, must not offer the
        // discard.
        Assert.False(Shown(v + "btnDiscard"));
        // Clicking the seventh and eighth cards again and adding the ninth and tenth changes the
        // pick to values 0, 1, 8, 9, 12, 13, 4 and 5. That pick makes the discard button appear.
        Player.Click(v + "Seat0/Card(Clone)[7]");
        Player.Click(v + "Seat0/Card(Clone)[8]");
        Player.Click(v + "Seat0/Card(Clone)[9]");
        Player.Click(v + "Seat0/Card(Clone)[10]");
        Assert.True(Shown(v + "btnDiscard"));
    }

    /// <summary>
    /// Poker seating with alice in server slot 3 and bob and carol in slots 5 and 4. Only alice
    /// carries allowedActions and a raise range of 1000 to 10000.
    /// </summary>
    const string PokerSeats = "{\"command\":25,\"data\":{\"currency\":\"IP\",\"time\":15000,\"betting\":1000,\"gameState\":2},\"alldata\":{\"players\":[{\"userName\":\"alice\",\"money\":50000,\"slot\":3,\"allowedActions\":[1,3,4,6],\"minBetting\":1000,\"maxBetting\":10000},{\"userName\":\"bob\",\"money\":30000,\"slot\":5},{\"userName\":\"carol\",\"money\":30000,\"slot\":4}]}}";

    [Fact]
    public void APokerSyncSeatsByServerSlotModNineAndGivesYouYourActions()
    {
        string v = Enter("18");
        Server(PokerSeats);
        // Expected seats match the server slot minus alice's slot, modulo nine. bob gives 5-3=2,
        // so Seat2, and carol gives 4-3=1, so Seat1.
        Assert.Equal("bob", Text(v + "Seat2/txtName"));
        Assert.Equal("carol", Text(v + "Seat1/txtName"));
        // alice's allowedActions list has no 5, and under it the check button stays hidden while
        // raise, all-in, call and fold show.
        Assert.True(Shown(v + "btnRaise") && Shown(v + "btnAllin") && Shown(v + "btnCall") && Shown(v + "btnFold"));
        Assert.False(Shown(v + "btnCheck"));
    }

    [Fact]
    public void APokerDealGivesTheHandsAndMarksTheDealer()
    {
        string v = Enter("18");
        Server(PokerSeats);
        // Only alice's entry has card values, and these become the values of her own seat. bob's
        // entry with type 1 is expected to carry the dealer image at Seat2.
        Server("{\"command\":28,\"allData\":{\"players\":[{\"userName\":\"alice\",\"cards\":[48,49],\"handSize\":2},{\"userName\":\"bob\",\"handSize\":2,\"type\":1}]}}", 2);
        Assert.Equal(new byte[] { 48, 49 }, Player.Find(v + "Seat0").GetComponentsInChildren<CardTexture>().Where(c => c.name == "Card(Clone)").Select(c => c.cardValue));
        Assert.Contains(v + "Seat2/imgDealer: image", Player.Screen());
        Assert.False(Shown(v + "Seat0/imgDealer"));
    }

    [Fact]
    public void ARaiseGoesFromOneBetUpToTheMaximumAndTheOtherBetsSendTheirAction()
    {
        string v = Enter("18");
        // The minimum raise becomes 3000 and the maximum stays 10000. The slider's maxValue of 10
        // matches the maximum in thousands.
        Server(PokerSeats.Replace("\"minBetting\":1000", "\"minBetting\":3000"));
        // The expected sends show that six raise clicks produce only three raises, with slider
        // positions 4 and 10 sending 4000 and 10000. Fold then sends money 0 with action 6.
        Player.Click(v + "btnRaise");
        Player.Click(v + "btnRaise");
        Player.Click(v + "btnRaise");
        Assert.Equal(10f, Player.Find(v + "txtSliderRaise/slider").GetComponent<UnityEngine.UI.Slider>().maxValue);
        Player.Type(v + "txtSliderRaise/slider", "4");
        Player.Click(v + "btnRaise");
        Player.Click(v + "btnRaise");
        Player.Type(v + "txtSliderRaise/slider", "10");
        Player.Click(v + "btnRaise");
        Player.Click(v + "btnFold");
        Assert.Equal(new[] { "{\"money\":3000,\"command\":20,\"action\":1}", "{\"money\":4000,\"command\":20,\"action\":1}", "{\"money\":10000,\"command\":20,\"action\":1}", "{\"money\":0,\"command\":20,\"action\":6}" },
            GameServer.TakeSent().Select(line => line.Split(' ')[2]));
    }

    [Fact]
    public void ARaiseSliderDraggedBackToItsLowestPositionSendsTheMinimumRaise()
    {
        string v = Enter("18");
        // The minimum becomes 2500. Dragging the slider to 4 and back to 1 must show and send
        // 2500, not 1000.
        Server(PokerSeats.Replace("\"minBetting\":1000", "\"minBetting\":2500"));
        Player.Click(v + "btnRaise");
        Player.Type(v + "txtSliderRaise/slider", "4");
        Player.Type(v + "txtSliderRaise/slider", "1");
        Assert.Equal("2.500", Text(v + "txtSliderRaise"));
        Player.Click(v + "btnRaise");
        Assert.Contains("{\"money\":2500,\"command\":20,\"action\":1}", Sent());
    }

    [Fact]
    public void PokerActionsFromTheServerLabelTheSeatsAndATurnShowsYourButtons()
    {
        string v = Enter("18");
        Server(PokerSeats);
        Player.Click(v + "btnFold");
        // bob's action 1 with currentBetting 3000 labels his Seat2 "TỐ" with a 3K bet. carol's
        // action 6 labels Seat1 "BỎ BÀI".
        Server("{\"command\":35,\"action\":1,\"data\":{\"userName\":\"bob\",\"currentBetting\":3000}}");
        Server("{\"command\":35,\"action\":6,\"data\":{\"userName\":\"carol\"}}");
        Assert.Equal("TỐ", Text(v + "Seat2/imgResult/txtStatePoker"));
        Assert.Equal("3K", Text(v + "Seat2/txtBet"));
        Assert.Equal("BỎ BÀI", Text(v + "Seat1/imgResult/txtStatePoker"));
        Assert.False(Shown(v + "btnCheck"));
        // A turn message for alice with allowedActions [5,6] shows check and hides raise,
        // reversing the buttons from the seating.
        Server("{\"command\":35,\"action\":8,\"data\":{\"userName\":\"alice\",\"time\":15000,\"allowedActions\":[5,6],\"minBetting\":1000,\"maxBetting\":10000}}");
        Assert.True(Shown(v + "btnCheck"));
        Assert.False(Shown(v + "btnRaise"));
    }

    [Fact]
    public void AShowdownSplitsThePotBetweenItsWinnersAndClearsTheTableLater()
    {
        string v = Enter("18");
        Server(PokerSeats);
        Server("{\"command\":28,\"allData\":{\"players\":[{\"userName\":\"alice\",\"cards\":[48,49],\"handSize\":2},{\"userName\":\"bob\",\"handSize\":2},{\"userName\":\"carol\",\"handSize\":2}]}}", 2);
        // The 6000 pot is split between alice and bob, each at +3000. Winners' results appear
        // under objFinish, while carol's -6.000 stays on her own seat.
        Server("{\"command\":30,\"data\":{\"players\":[{\"userName\":\"alice\",\"cards\":[48,49],\"bestCards\":[48,49,0,4,8],\"moneyExchange\":3000},{\"userName\":\"bob\",\"cards\":[50,51],\"bestCards\":[50,51,0,4,8],\"moneyExchange\":3000},{\"userName\":\"carol\",\"cards\":[1,2],\"moneyExchange\":-6000}],\"pots\":[{\"id\":0,\"money\":6000,\"winners\":[\"alice\",\"bob\"]}]}}", 5);
        Assert.Equal("+3.000", Text(v + "objFinish/Seat0/resultFinish"));
        Assert.Equal("Thắng", Text(v + "objFinish/Seat2/imgTextResult/txtTextResult"));
        Assert.Equal("-6.000", Text(v + "Seat1/resultFinish"));
        // After six more seconds the finish seat is hidden and no dealt card remains anywhere
        // under the view.
        Engine.Wait(6);
        Assert.False(Shown(v + "objFinish/Seat0"));
        Assert.Empty(Player.Find(v.TrimEnd('/')).GetComponentsInChildren<CardTexture>().Where(c => c.name == "Card(Clone)"));
    }

    [Fact]
    public void APokerCutMoneyNoticeShowsItsText()
    {
        Enter("18");
        Server(PokerSeats);
        Server("{\"command\":35,\"action\":12,\"data\":{\"userName\":\"bob\",\"msg\":\"bob bị trừ tiền\",\"money\":5000}}");
        // The notice text is expected with the money appended as " 5K".
        Assert.Contains("\"bob bị trừ tiền 5K\"", Player.Screen());
    }

    [Fact]
    public void ABuyInOpensTheWindowOverMinToMaxAndBuysTheChosenAmount()
    {
        string v = Enter("18");
        Server(PokerSeats);
        // With min 10000, max 110000 and a total of 200000, the window starts at the midpoint
        // 60.000 and shows the rest, 200000 - 60000 = 140.000 IP.
        Server("{\"command\":35,\"action\":10,\"data\":{\"userName\":\"alice\",\"minMoney\":10000,\"maxMoney\":110000,\"totalMoney\":200000}}");
        Assert.Equal("60.000", Text("UIManager/ui_BuyMoneyJoinTable/txtMoneyBuy"));
        Assert.Equal("140.000 IP", Text("UIManager/ui_BuyMoneyJoinTable/txtMoney"));
        // Slider position 10 is the top of the range, so the buy sends the maximum, 110000, with
        // action 9.
        Player.Type("UIManager/ui_BuyMoneyJoinTable/sliderBuyMoney", "10");
        Player.Click("UIManager/ui_BuyMoneyJoinTable/btnBuy");
        Assert.Contains("{\"money\":110000,\"command\":20,\"action\":9}", Sent());
        // The server's confirmation closes the window and sets alice's seat money to 110K.
        Server("{\"command\":35,\"action\":9,\"data\":{\"userName\":\"alice\",\"money\":110000}}");
        Assert.False(Shown("UIManager/ui_BuyMoneyJoinTable"));
        Assert.Equal("110K", Text(v + "Seat0/txtMoney"));
    }

    [Fact]
    public void AHandRankHelpButtonMarksItsNameAndShowsFiveSampleCards()
    {
        string v = Enter("18");
        // The help button needs no seating. It colours its own label yellow and fills the five
        // help_card objects with the expected sample values.
        Player.Click(v + "help3");
        Engine.Wait(0.1f);
        Assert.Equal(Color.yellow, Player.Find(v + "help3/lblResult").GetComponent<UnityEngine.UI.Text>().color);
        Assert.Equal(new byte[] { 36, 37, 38, 18, 19 }, Enumerable.Range(0, 5).Select(k => Player.Find(v + "help_card" + k).GetComponent<CardTexture>().cardValue));
    }

    [Fact]
    public void ALiengSyncSeatsByServerSlotModSevenWithTheBetAndThePot()
    {
        string v = Enter("21");
        // Liêng seats match the server slot minus alice's slot, modulo seven: bob gives 1-5=-4,
        // and -4+7=3, so Seat3. totalBetting 8000 shows as "8.000".
        Server("{\"command\":25,\"data\":{\"currency\":\"IP\",\"time\":15000,\"betting\":2000,\"gameState\":2},\"alldata\":{\"players\":[{\"userName\":\"alice\",\"money\":50000,\"slot\":5},{\"userName\":\"bob\",\"money\":30000,\"slot\":1}],\"totalBetting\":8000}}", 1);
        Assert.Equal("bob", Text(v + "Seat3/txtName"));
        Assert.Equal("Mức cược 2.000", Text(v + "lblBetRoom"));
        Assert.Equal("8.000", Text(v + "txtTotalMoney"));
        Assert.Equal("IP", Text(v + "iconChip/Text"));
    }

    [Fact]
    public void XiToSeatsModFiveShowsOthersHiddenAndOpenCardsAndTheirBets()
    {
        // In Xì Tố the seats sit under objLstPlayer, so that segment is added to the root path.
        string v = Enter("23") + "objLstPlayer/";
        // bob's slot 3 minus alice's slot 1 gives Seat2, matching modulo five.
        Server("{\"command\":25,\"data\":{\"currency\":\"IP\",\"time\":15000,\"betting\":2000,\"gameType\":0},\"alldata\":{\"players\":[{\"userName\":\"alice\",\"money\":50000,\"slot\":1},{\"userName\":\"bob\",\"money\":30000,\"slot\":3}]}}", 1);
        Assert.Equal("bob", Text(v + "Seat2/txtName"));
        Server("{\"command\":28,\"allData\":{\"players\":[{\"userName\":\"alice\",\"cards\":[10,20],\"handSize\":2},{\"userName\":\"bob\",\"handSize\":2,\"publicCards\":[]}]}}", 2);
        // bob's bet labels his seat "TỐ", and totalBetting 12000 is read from the view root
        // because Replace drops the objLstPlayer segment.
        Server("{\"command\":35,\"action\":14,\"data\":{\"userName\":\"bob\",\"money\":4000},\"allData\":{\"totalBetting\":12000,\"callBetting\":4000}}");
        // After bob's shown card of 40, his seat holds 40 and then a 0 for his hidden card. The
        // next message with publicCards [40,7] adds 7 after the 0.
        Server("{\"command\":35,\"action\":13,\"userName\":\"bob\",\"card\":40}");
        Assert.Equal("TỐ", Text(v + "Seat2/imgResult/txtStatePoker"));
        Assert.Equal("12.000", Text(v.Replace("objLstPlayer/", "") + "txtTotalBetting"));
        Assert.Equal(new byte[] { 40, 0 }, Player.Find(v + "Seat2").GetComponentsInChildren<CardTexture>().Where(c => c.name == "Card(Clone)").Select(c => c.cardValue));
        Server("{\"command\":35,\"action\":7,\"data\":{},\"allData\":{\"players\":[{\"userName\":\"alice\",\"cards\":[10,20,30],\"handSize\":3},{\"userName\":\"bob\",\"handSize\":3,\"publicCards\":[40,7]}]}}", 2);
        Assert.Equal(new byte[] { 40, 0, 7 }, Player.Find(v + "Seat2").GetComponentsInChildren<CardTexture>().Where(c => c.name == "Card(Clone)").Select(c => c.cardValue));
    }

    [Fact]
    public void AXiToTurnRaisesFromItsMinimumAndEachAllowedActionSendsIt()
    {
        string v = Enter("23");
        Server("{\"command\":25,\"data\":{\"currency\":\"IP\",\"time\":15000,\"betting\":2000,\"gameType\":0},\"alldata\":{\"players\":[{\"userName\":\"alice\",\"money\":50000,\"slot\":1},{\"userName\":\"bob\",\"money\":30000,\"slot\":3}]}}", 1);
        // minBetting 4000 with allowedActions [1,6,14] leaves btnBet1_4 hidden.
        Server("{\"command\":35,\"action\":8,\"data\":{\"userName\":\"alice\",\"time\":15000,\"allowedActions\":[1,6,14],\"minBetting\":4000,\"maxBetting\":20000},\"allData\":{\"totalBetting\":4000,\"callBetting\":0}}");
        Assert.False(Shown(v + "btnBet1_4"));
        // Two raise clicks give one raise of the 4000 minimum. btnBet1_2 sends action 14 with no
        // money, and skip sends an empty card list.
        Player.Click(v + "btnRaise");
        Player.Click(v + "btnRaise");
        Player.Click(v + "btnBet1_2");
        Player.Click(v + "btnSkip");
        Assert.Equal(new[] { "{\"money\":4000,\"command\":20,\"action\":1}", "{\"command\":20,\"action\":14}", "{\"cards\":[],\"command\":20,\"action\":0}" },
            GameServer.TakeSent().Select(line => line.Split(' ')[2]));
    }

    [Fact]
    public void ALiengHandTurnAndFinishNamePointsAndRevealThenTheTableRestarts()
    {
        string v = Enter("21");
        // bob's slot 4 minus alice's slot 2 puts him at Seat2, which the next assertions use.
        Server("{\"command\":25,\"data\":{\"currency\":\"IP\",\"time\":15000,\"betting\":2000,\"gameState\":2},\"alldata\":{\"players\":[{\"userName\":\"alice\",\"money\":50000,\"slot\":2},{\"userName\":\"bob\",\"money\":30000,\"slot\":4}]}}", 1);
        Server("{\"command\":28,\"allData\":{\"players\":[{\"userName\":\"alice\",\"cards\":[1,6,11],\"handSize\":3},{\"userName\":\"bob\",\"handSize\":3}]}}", 2);
        Assert.Equal(3, Player.Find(v + "Seat0").GetComponentsInChildren<CardTexture>().Count(c => c.name == "Card(Clone)"));
        Assert.Equal(3, Player.Find(v + "Seat2").GetComponentsInChildren<CardTexture>().Count(c => c.name == "Card(Clone)"));
        Server("{\"command\":35,\"action\":8,\"data\":{\"userName\":\"alice\",\"time\":15000,\"allowedActions\":[4,6],\"minBetting\":2000,\"maxBetting\":20000},\"allData\":{\"players\":[]}}");
        // allowedActions [4,6] show call but not all-in.
        Assert.True(Shown(v + "btnCall") && !Shown(v + "btnAllin"));
        // bob's typeCards "Điểm" with point 3 is expected as "3 Điểm". alice, the pot's winner,
        // shows "Thắng" under objFinish.
        Server("{\"command\":30,\"data\":{\"time\":6000,\"players\":[{\"userName\":\"alice\",\"cards\":[1,6,11],\"moneyExchange\":4000},{\"userName\":\"bob\",\"cards\":[20,30,40],\"typeCards\":\"Điểm\",\"point\":3,\"moneyExchange\":-4000}],\"pots\":[{\"id\":0,\"money\":8000,\"winners\":[\"alice\"]}]}}", 3);
        Assert.Equal("3 Điểm", Text(v + "Seat2/result/lblResult"));
        Assert.Equal("Thắng", Text(v + "objFinish/Seat0/imgTextResult/txtTextResult"));
        // Three seconds after the three-second wait of the finish, no dealt card is left under the
        // view, and bob's seat shows its info button again.
        Engine.Wait(3);
        Assert.Equal(0, Player.Find(v.TrimEnd('/')).GetComponentsInChildren<CardTexture>().Count(c => c.name == "Card(Clone)"));
        Assert.True(Shown(v + "objLstPlayer/Seat2/btnInfo"));
    }

    [Fact]
    public void AXiToDealGivesYouYourCardsAndTheFinishNamesHandsAndMoney()
    {
        string v = Enter("23") + "objLstPlayer/";
        Server("{\"command\":25,\"data\":{\"currency\":\"IP\",\"time\":15000,\"betting\":2000,\"gameType\":0},\"alldata\":{\"players\":[{\"userName\":\"alice\",\"money\":50000,\"slot\":1},{\"userName\":\"bob\",\"money\":30000,\"slot\":3}]}}", 1);
        // bob's publicCards [33] are dealt, while alice gets her own values 10 and 20 in her seat.
        Server("{\"command\":28,\"allData\":{\"players\":[{\"userName\":\"alice\",\"cards\":[10,20],\"handSize\":2},{\"userName\":\"bob\",\"handSize\":2,\"publicCards\":[33]}]}}", 2);
        Assert.Equal(new byte[] { 10, 20 }, Player.Find(v + "Seat0").GetComponentsInChildren<CardTexture>().Where(c => c.name == "Card(Clone)").Select(c => c.cardValue));
        // Only bob's entry has bestCards, and his seat is expected to name "Cù lũ" next to
        // "-4.000". alice's seat shows "Thắng".
        Server("{\"command\":30,\"data\":{\"time\":6000,\"players\":[{\"userName\":\"alice\",\"moneyExchange\":4000},{\"userName\":\"bob\",\"cards\":[33,34],\"bestCards\":[33,34,35,36,37],\"moneyExchange\":-4000}]}}", 1);
        Assert.Equal("Thắng", Text(v + "Seat0/imgTextResult/txtTextResult"));
        Assert.Equal("Cù lũ", Text(v + "Seat2/imgTextResult/txtTextResult"));
        Assert.Equal("-4.000", Text(v + "Seat2/resultFinish"));
    }

    [Fact]
    public void APokerStateChangeTurnsTheCommunityCardsAndAnEndOfTurnGathersThePots()
    {
        string v = Enter("18");
        Server(PokerSeats);
        Server("{\"command\":28,\"allData\":{\"players\":[{\"userName\":\"alice\",\"cards\":[48,49],\"handSize\":2},{\"userName\":\"bob\",\"handSize\":2},{\"userName\":\"carol\",\"handSize\":2}]}}", 2);
        // The community cards are expected in the order given, with the zeros included.
        Server("{\"command\":35,\"action\":7,\"data\":{\"communityCards\":[3,4,8,0,0],\"gameState\":9}}", 2);
        Assert.Equal(new byte[] { 3, 4, 8, 0, 0 }, Player.Find(v + "contentCardResult").GetComponentsInChildren<CardTexture>().Select(c => c.cardValue));
        // The finished pot's 6000 shows as "6K" on pot0. The unfinished pot's entry for carol
        // shows her 2000 as "2K" on her Seat1 bet.
        Server("{\"command\":35,\"action\":11,\"data\":{\"pots\":[{\"id\":0,\"money\":6000,\"isDone\":true,\"contributors\":[\"alice\",\"bob\"]},{\"id\":1,\"isDone\":false,\"info\":[{\"userName\":\"carol\",\"money\":2000}]}]}}", 2);
        Assert.Equal("6K", Text(v + "pot0/Text"));
        Assert.Equal("2K", Text(v + "Seat1/txtBet"));
    }
}
