/*
 * Plays the three card tables, Ba Cây (room 105), Phỏm (119) and Mậu Binh (116), through a
 * scripted game server. Each test logs in as bob, joins a room, pushes JSON commands as "GAME"
 * extension messages, advances the simulated clock and then reads the on-screen hierarchy.
 * Requests the client sends pile up in GameServer until TakeSent drains them. Enter drains them
 * once, so Sent returns only what a test caused since the last drain. Seat paths are relative to
 * bob, who sits at seat0 or at CurrentPlayerViewPhom. The Phỏm arrangement tests call PhomUtils
 * directly on card lists.
 */
using System.IO;
using Sfs2X;
using UnityEngine;
using WebApi;
using Xunit;

public class CardGamesTests
{
    /// <summary>
    /// A command-25 table with bob at slot 2 and ann as banker. The bettingValues become the
    /// slider's stops, so the bet labels read 1K and 10K, and a slider value of 3 picks 10000.
    /// </summary>
    const string BaCayTable = "{\"command\":25,\"currency\":\"IP\",\"gameType\":0,\"betting\":1000,\"bettingValues\":[1000,2000,5000,10000],\"players\":["
        + "{\"userName\":\"ann\",\"displayName\":\"Ann\",\"money\":50000,\"slotIndex\":0,\"isBanker\":true},"
        + "{\"userName\":\"bob\",\"displayName\":\"Bob\",\"money\":100000,\"slotIndex\":2},"
        + "{\"userName\":\"cid\",\"displayName\":\"Cid\",\"money\":30000,\"slotIndex\":5}]}";

    /// <summary>Boots, logs in as bob and joins the game server's table of that room (105 Ba Cây, 119 Phỏm, 116 Mậu Binh).</summary>
    static void Enter(int room)
    {
        Play.Start();
        Play.LogIn("bob", "123456", "{\"username\":\"bob\",\"display_name\":\"Bob\",\"money\":100000}");
        // Lets the login replies play out on the simulated clock before joining; the join then
        // gets a second to build the table view.
        Engine.Wait(1);
        GameServer.JoinRoom(room);
        Engine.Wait(1);
        // Drops the login and join traffic so that a test's first Sent() holds only its own
        // requests.
        GameServer.TakeSent();
    }

    static void Server(string json, float wait = 0.5f)
    {
        GameServer.Send("GAME", json);
        // The wait lets the view's handlers and short animations run; deals and finishes pass
        // longer waits.
        Engine.Wait(wait);
    }

    static string Text(string path)
    {
        return Player.Find(path).GetComponent<UnityEngine.UI.Text>().text;
    }

    static bool Shown(string path)
    {
        GameObject go = Player.Find(path);
        // activeInHierarchy is false when any parent is inactive, so a hidden seat also hides its
        // children. A missing object counts as not shown.
        return go != null && go.activeInHierarchy;
    }

    static string Sent()
    {
        // Each call drains the queue, so two calls never return the same request.
        return string.Join("\n", GameServer.TakeSent());
    }

    [Fact]
    public void BaCayTableUpdateSeatsYouFirstThenOthersBySlotAndSetsTheBetSlider()
    {
        Enter(105);
        Server(BaCayTable);

        // Bob (slot 2) takes seat0 and the others follow by slot. Cid at slot 5 lands three seats
        // along in seat3, and Dan at slot 3 in the next test lands in seat1. The banker Ann at
        // slot 0 is seat7.
        Assert.Equal("Bob", Text("seat0/btnInfo/txtName"));
        Assert.Equal("Ann", Text("seat7/btnInfo/txtName"));
        Assert.Equal("Cid", Text("seat3/btnInfo/txtName"));
        Assert.True(Shown("seat7/master"));
        Assert.Equal("1K", Text("lblMinBet"));
        Assert.Equal("10K", Text("lblMaxBet"));
        Assert.Equal("105", Text("lblRoomID"));
        Assert.Equal(1000, GameManager.Instance.betRoom);
    }

    [Fact]
    public void BaCaySeatsFillAndClearAndARobbedBankLocksYourSlider()
    {
        Enter(105);
        Server(BaCayTable);
        // Command 22 seats dan, 23 removes cid, and action 5 of command 20 names bob. After all
        // three, bob wears the banker crown and can no longer move the bet slider.
        Server("{\"command\":22,\"player\":{\"userName\":\"dan\",\"displayName\":\"Dan\",\"money\":20000,\"slotIndex\":3}}");
        Server("{\"command\":23,\"player\":{\"userName\":\"cid\"}}");
        Server("{\"command\":20,\"action\":5,\"userName\":\"bob\"}");

        Assert.Equal("Dan", Text("seat1/btnInfo/txtName"));
        Assert.False(Shown("seat3/btnInfo"));
        Assert.DoesNotContain("\"Cid\"", Player.Screen());
        Assert.True(Shown("seat0/master"));
        Assert.False(Player.Find("sldBetting").GetComponent<UnityEngine.UI.Slider>().interactable);
    }

    [Fact]
    public void BaCayBetPhaseShowsItsMessageForTheServersMillisecondsAndBetsAloneAfterEightSeconds()
    {
        Enter(105);
        Server(BaCayTable);
        // time is in milliseconds, so 3000 keeps the bet message up for 3 s. With no bet placed,
        // the client sends the table's 1000 stake on its own once 8 s have passed.
        Server("{\"command\":20,\"action\":4,\"time\":3000,\"gameState\":1,\"userName\":\"ann\"}");

        Assert.Equal("Đặt cược!", Text("msgMessage"));
        Assert.True(Shown("btnDatCuoc"));
        Engine.Wait(3);
        Assert.False(Shown("msgMessage"));
        Engine.Wait(5);
        Assert.Contains("ExtensionRequest BaCay {\"money\":1000,\"bettingType\":0,\"command\":20,\"action\":1}", Sent());
    }

    [Fact]
    public void BaCayBetAtTheSlidersMaximumIsSentAndShownOnYourSeat()
    {
        Enter(105);
        Server(BaCayTable);
        Server("{\"command\":20,\"action\":4,\"time\":10000,\"gameState\":1,\"userName\":\"ann\"}");
        // Typing 3 moves the slider to the fourth stop of 1000, 2000, 5000, 10000, so lblBet reads
        // 10K and the click sends money 10000.
        Player.Type("sldBetting", "3");
        Assert.Equal("10K", Text("lblBet"));
        Player.Click("btnDatCuoc");
        // The server's echo, not the click, puts the stake on bob's seat.
        Server("{\"command\":20,\"action\":1,\"userName\":\"bob\",\"money\":10000}");

        Assert.Contains("{\"money\":10000,\"bettingType\":0,\"command\":20,\"action\":1}", Sent());
        Assert.Equal("10K", Text("seat0/tiencuoc/txtTienCuoc"));
    }

    [Fact]
    public void BaCayDrawForTheBankShowsTheDrawnCardForThreeSeconds()
    {
        Enter(105);
        Server(BaCayTable);
        Server("{\"command\":20,\"action\":4,\"time\":5000,\"gameState\":2,\"userName\":\"bob\"}");
        Assert.Equal("Bốc cái!", Text("msgMessage"));
        Player.Click("btnBocBai");
        Assert.Contains("ExtensionRequest BaCay {\"command\":20,\"action\":2}", Sent());
        // The drawn card's sprite is shown on cardBoc and hidden again after 3 s.
        Server("{\"command\":20,\"action\":2,\"cardId\":7}");

        Assert.Equal("card 7 4♥", Player.Find("cardBoc").GetComponent<UnityEngine.UI.Image>().sprite.name);
        Engine.Wait(3);
        Assert.False(Shown("cardBoc"));
    }

    [Fact]
    public void BaCayDealGivesThreeCardsToEachHandAndRevealShowsYourScore()
    {
        Enter(105);
        Server(BaCayTable);
        // The 2 s wait covers the deal. Bob's cards come in hand, and the other seats get as many
        // cards as their handSize.
        Server("{\"command\":20,\"action\":3,\"hand\":[0,17,42],\"point\":7,\"players\":[{\"userName\":\"bob\",\"handSize\":3},{\"userName\":\"ann\",\"handSize\":3}]}", 2);

        Assert.Equal(3, Player.Find("seat0").GetComponentsInChildren<CardTexture>().Length);
        Assert.Equal(3, Player.Find("seat7").GetComponentsInChildren<CardTexture>().Length);
        // Revealing shows the server's point value and keeps the hand in the order sent, so the
        // second card is 17.
        Player.Click("btnLatBai");
        Assert.Equal("7 Điểm", Text("seat0/score/txtScore"));
        Assert.Equal(17, Player.Find("seat0").GetComponentsInChildren<CardTexture>()[1].cardValue);
    }

    [Fact]
    public void BaCayFinishShowsScoresMoneyAndTheResultWindowThenClearsTheTable()
    {
        Enter(105);
        Server(BaCayTable);
        Server("{\"command\":20,\"action\":3,\"hand\":[0,17,42],\"point\":7,\"players\":[{\"userName\":\"bob\",\"handSize\":3},{\"userName\":\"ann\",\"handSize\":3}]}", 2);
        // The finish shows each player's point and adds moneyExchange to the seat as +9000. It
        // fills one result row per player in list order, writing money with dot separators.
        Server("{\"command\":26,\"players\":[{\"userName\":\"bob\",\"moneyExchange\":9000,\"point\":7,\"hand\":[0,17,42]},{\"userName\":\"ann\",\"moneyExchange\":-10000,\"point\":3,\"hand\":[1,2,3]}]}", 3);

        Assert.Equal("3 Điểm", Text("seat7/score/txtScore"));
        Assert.Contains("+9000", Text("seat0/txtAddMoney"));
        Assert.True(Shown("seat0/eff_win"));
        string screen = Player.Screen();
        Assert.Contains("RowItemBaCay(Clone)/txtWin: \"Thắng\"", screen);
        // [2] names the second row of that name, which holds ann, the second summary entry.
        Assert.Contains("RowItemBaCay(Clone)[2]/txtMoney: \"-10.000\"", screen);
        // Seven more seconds let the result run out, and the table is cleared of cards.
        Engine.Wait(7);
        Assert.Empty(Player.Find("seat0").GetComponentsInChildren<CardTexture>());
    }

    [Fact]
    public void BaCayChangeToWinnerTakesAllWarnsAndHidesTheCrowns()
    {
        Enter(105);
        Server(BaCayTable);
        // Action 6 with gameType 1 switches to winner-takes-all. A notice appears, the banker's
        // crown hides and the bet label shows the plain 1000 instead of 1K.
        Server("{\"command\":20,\"action\":6,\"gameType\":1}");

        Assert.Contains("Nhà cái thoát ra bàn bị chuyển sang kiểu chơi nhất ăn tất", Player.Screen());
        Assert.False(Shown("seat7/master"));
        Assert.Equal("1000", Text("lblBet"));
    }

    [Fact]
    public void BaCayWarningInviteAndMoneyNotificationReachTheTable()
    {
        Enter(105);
        Server(BaCayTable);
        Server("{\"command\":24,\"content\":\"Sắp hết giờ\"}");
        Assert.Contains("Sắp hết giờ", Player.Screen());
        // An empty users list still opens the invite panel.
        Server("{\"command\":12,\"users\":[]}");
        Assert.True(Shown("UIManager/ui_invite"));
        // Command 201 updates one field of one player; 70000 shows abbreviated as 70K on ann's
        // seat.
        Server("{\"command\":201,\"userName\":\"ann\",\"value\":70000,\"field\":\"money\",\"currency\":\"IP\"}");
        Assert.Equal("70K", Text("seat7/btnInfo/txtMoney"));
    }

    [Fact]
    public void BaCayKickOfYouAndEscapeConfirmLeaveTheRoom()
    {
        Enter(105);
        Server(BaCayTable);
        // A kick naming bob makes the client leave the room by itself. The second half enters
        // again to leave by Escape and the confirm dialog.
        Server("{\"command\":14,\"msg\":\"Bạn bị mời ra\",\"userName\":\"bob\"}", 1);
        Assert.Contains("LeaveRoomRequest", Sent());
        Assert.Null(GameObject.Find("GamePlayBaCayView"));

        Enter(105);
        Server(BaCayTable);
        Engine.PressKey(KeyCode.Escape);
        // The key press is handled on the next frame, which opens the confirm panel that the click
        // answers.
        Engine.Frame();
        Player.Click("UIManager/panelConfirm/btnConfirmOk");
        Engine.Wait(1);
        Assert.Contains("LeaveRoomRequest", Sent());
    }

    /// <summary>
    /// Phỏm sends its table under data and allData and uses slot and isMaster. With bob at slot 2
    /// of four, the expected seats fit (slot − 2 + 4) mod 4: ann (0) is seat2, dan (1) seat3 and
    /// cid (3) seat1.
    /// </summary>
    const string PhomTable = "{\"command\":25,\"data\":{\"currency\":\"IP\",\"betting\":2000,\"acceptUTron\":false},\"allData\":{\"gameState\":0,\"players\":["
        + "{\"userName\":\"ann\",\"displayName\":\"Ann\",\"money\":50000,\"slot\":0,\"isMaster\":true},{\"userName\":\"bob\",\"displayName\":\"Bob\",\"money\":100000,\"slot\":2},"
        + "{\"userName\":\"cid\",\"displayName\":\"Cid\",\"money\":30000,\"slot\":3},{\"userName\":\"dan\",\"displayName\":\"Dan\",\"money\":40000,\"slot\":1}]}}";
    /// <summary>
    /// Only bob's entry carries card ids; the others give counts, ann ten against the others' nine.
    /// The stock later reads 15, which is 52 less the 37 cards dealt here.
    /// </summary>
    const string PhomDeal = "{\"command\":28,\"allData\":{\"players\":[{\"userName\":\"bob\",\"cards\":[35,24,0,17,42,4,18,8,19]},{\"userName\":\"ann\",\"handSize\":10},{\"userName\":\"cid\",\"handSize\":9},{\"userName\":\"dan\",\"handSize\":9}]}}";

    /// <summary>A turn of the Phỏm table: whose, what they do, your state in it, cid's discards.</summary>
    static string PhomTurn(string user, int action, int yourState, string yourTurn = "{}", string cidTrash = "")
    {
        // Builds a command-20 action-8 turn. data.action is what the named player may do now: in
        // these tests 1 draws, 3 discards, 4 shows melds and 5 sends a card. inTurnState and
        // inTurnData carry bob's own options, and cid's trash holds the discard bob may take.
        return "{\"command\":20,\"action\":8,\"data\":{\"action\":" + action + ",\"userName\":\"" + user + "\",\"time\":20000},\"allData\":{\"gameState\":3,\"nNocCards\":15,\"players\":["
            + "{\"userName\":\"bob\",\"state\":2,\"handSize\":9,\"inTurnState\":" + yourState + ",\"inTurnData\":" + yourTurn + "},"
            + "{\"userName\":\"ann\",\"state\":1,\"handSize\":10},{\"userName\":\"cid\",\"state\":1,\"handSize\":9,\"trash\":[" + cidTrash + "]},{\"userName\":\"dan\",\"state\":1,\"handSize\":9}]}}";
    }

    static void EnterPhomAndDeal()
    {
        Enter(119);
        Server(PhomTable);
        // Six seconds let the deal lay every card before the tests read hands.
        Server(PhomDeal, 6);
    }

    static byte[] Hand(string seat)
    {
        // Reads a seat's hand in display order from the card textures under its portCard.
        return System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Select(Player.Find(seat + "/portCard").GetComponentsInChildren<CardPhomTexture>(), c => c.cardValue));
    }

    [Fact]
    public void PhomTableStateSeatsYouFirstWithRoomBetAndRule()
    {
        Enter(119);
        Server(PhomTable);

        // With acceptUTron false the rule reads Ù Thường, and the 2000 bet is shown with a dot
        // separator.
        Assert.Equal("Bob", Text("CurrentPlayerViewPhom/txtName"));
        Assert.Equal("Ann", Text("seat2/txtName"));
        Assert.Equal("Dan", Text("seat3/txtName"));
        Assert.True(Shown("seat2/master"));
        Assert.Equal("Phòng: 119", Text("lbIDRoom"));
        Assert.Equal("Mức cược: 2.000", Text("lbBetRoom"));
        Assert.Equal("Luật: Ù Thường", Text("lbRule"));
    }

    [Fact]
    public void PhomSeatsFillAndEmptyAndTheMasterMovesUntilYouAreAlone()
    {
        Enter(119);
        Server(PhomTable);
        // Command 29 makes bob master. Leaving seats then hide, and eve at cid's old slot 3 takes
        // the same seat1.
        Server("{\"command\":29,\"player\":{\"userName\":\"bob\"}}");
        Assert.True(Shown("CurrentPlayerViewPhom/master"));
        Server("{\"command\":23,\"player\":{\"userName\":\"cid\"}}");
        Assert.False(Shown("seat1/btnInfo"));
        Server("{\"command\":22,\"player\":{\"userName\":\"eve\",\"displayName\":\"Eve\",\"money\":1000,\"slot\":3}}");
        Assert.Equal("Eve", Text("seat1/txtName"));

        Server("{\"command\":23,\"player\":{\"userName\":\"eve\"}}");
        Server("{\"command\":23,\"player\":{\"userName\":\"ann\"}}");
        Server("{\"command\":23,\"player\":{\"userName\":\"dan\"}}");
        // Once everyone but bob has gone, the start title asks for new players.
        Assert.Equal(" Xin hãy đợi người chơi mới vào chiến nào. ", Text("lbTitleStart"));
    }

    [Fact]
    public void PhomServerMessageShowsTheErrorAndGivesTheDiscardBack()
    {
        EnterPhomAndDeal();
        Server(PhomTurn("bob", 3, 1));
        Player.Click("CurrentPlayerViewPhom/portCard/CardPhom[7]");
        // Discarding hides the button until the server answers. A command-24 error then shows its
        // text and brings the button back, so another card can be chosen.
        Player.Click("btnDanhBai");
        Assert.False(Shown("btnDanhBai"));
        Server("{\"command\":24,\"content\":\"Không được đánh lá này\"}");

        Assert.Equal("Không được đánh lá này", Text("CurrentPlayerViewPhom/lbEffectError"));
        Assert.True(Shown("btnDanhBai"));
    }

    [Fact]
    public void PhomStartCountdownShowsItsTextAndTheDealersStartButtonSendsTheStart()
    {
        Enter(119);
        Server(PhomTable);
        // dealer names the player who may start early. The countdown text shows, and bob's click
        // answers ok and sends command 33.
        Server("{\"command\":27,\"time\":10000,\"dealer\":\"bob\"}");

        Assert.Equal("Ván bài sẽ tự động bắt đầu sau :", Text("lbTitleStart"));
        Assert.Equal("ok", Player.Click("btnStart"));
        Assert.Matches("ExtensionRequest Phom .*\"command\":33", Sent());
    }

    [Fact]
    public void PhomDealGivesEveryHandItsCardsEvenPastAShorterHandAndArrangesYours()
    {
        EnterPhomAndDeal();

        // Ann's ten cards all reach seat2 even though the hands before it hold nine. Bob's nine
        // come back arranged with both melds first.
        Assert.Equal(10, Hand("seat2").Length);
        Assert.Equal(9, Hand("seat1").Length);
        Assert.Equal("15", Text("lbNumSlotCard"));
        Assert.Equal(new byte[] { 17, 18, 19, 0, 4, 8, 24, 35, 42 }, Hand("CurrentPlayerViewPhom"));
    }

    [Fact]
    public void PhomArrangementPutsMeldsFirstSequencesOrSetsFirstAsAsked()
    {
        // The same nine cards as bob's dealt hand, in a scrambled order.
        System.Collections.Generic.List<ICard> cards = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Select(new byte[] { 42, 19, 4, 35, 17, 0, 18, 8, 24 }, id =>
        {
            PhomCard c = new PhomCard();
            c.InitCard(id, ESide.Side_0);
            return (ICard)c;
        }));
        int type;

        // With the last flag false, the 17-18-19 meld comes before 0-4-8 and the three loose cards
        // follow in ascending id. type reports 2, the number of melds in the result.
        PhomUtils.ArrangeCardsOptimize(ref cards, out type, false, false);
        Assert.Equal(2, type);
        Assert.Equal(new byte[] { 17, 18, 19, 0, 4, 8, 24, 35, 42 }, System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Select(cards, c => c.cardId)));
        // Passing true as the last flag puts 0-4-8 before 17-18-19 and leaves the loose cards as
        // they were.
        PhomUtils.ArrangeCardsOptimize(ref cards, out type, false, true);
        Assert.Equal(new byte[] { 0, 4, 8, 17, 18, 19, 24, 35, 42 }, System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Select(cards, c => c.cardId)));
    }

    [Fact]
    public void PhomArrangementGivesASharedCardToTheChoiceThatMeldsMoreCards()
    {
        // 5♠ 6♠ 7♠ 7♣ 7♦: the 7♠ either ends the sequence (leaving two 7s) or joins the set (leaving 5♠ 6♠); A♥ 2♥ 3♥ is a sequence too
        System.Collections.Generic.List<ICard> cards = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Select(new byte[] { 8, 12, 16, 17, 18, 19, 47, 51, 3 }, id =>
        {
            PhomCard c = new PhomCard();
            c.InitCard(id, ESide.Side_0);
            return (ICard)c;
        }));
        int type;

        // The expected order is three melds, 8-12-16, 47-51-3 and 17-18-19, with nothing loose,
        // and type is 3. So the shared card goes where all nine cards end up in melds.
        PhomUtils.ArrangeCardsOptimize(ref cards, out type, true, true);

        Assert.Equal(3, type);
        Assert.Equal(new byte[] { 8, 12, 16, 47, 51, 3, 17, 18, 19 }, System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Select(cards, c => c.cardId)));
    }

    [Fact]
    public void PhomDiscardNeedsASelectedCardThenSendsItAndTheReplyLaysItOnYourRow()
    {
        EnterPhomAndDeal();
        Server(PhomTurn("bob", 3, 1));
        Assert.Equal("ĐANG ĐÁNH", Text("CurrentPlayerViewPhom/lbState"));

        // With no card selected the click only shows an error and sends nothing.
        Player.Click("btnDanhBai");
        Assert.Equal("Bạn cần chọn lá bài để đánh !!!", Text("CurrentPlayerViewPhom/lbEffectError"));
        Assert.DoesNotContain("ExtensionRequest", Sent());
        // [7] picks the seventh card of the arranged hand 17, 18, 19, 0, 4, 8, 24, 35, 42. That
        // card is 24, the one the request carries.
        Player.Click("CurrentPlayerViewPhom/portCard/CardPhom[7]");
        Player.Click("btnDanhBai");
        Assert.Contains("ExtensionRequest Phom {\"card\":24,\"command\":20,\"action\":3}", Sent());
        // The reply moves 24 to bob's discard row and leaves eight cards in hand.
        Server("{\"command\":20,\"action\":3,\"data\":{\"userName\":\"bob\",\"card\":24},\"allData\":{\"players\":[]}}");

        Assert.Equal(24, Player.Find("CurrentPlayerViewPhom/portDanh").GetComponentInChildren<CardPhomTexture>().cardValue);
        Assert.Equal(8, Hand("CurrentPlayerViewPhom").Length);
    }

    [Fact]
    public void PhomDrawSendsThePickAndTheReplyAddsYourCardFromTheStock()
    {
        EnterPhomAndDeal();
        Server(PhomTurn("bob", 1, 0));
        Assert.Equal("ĐANG BỐC", Text("CurrentPlayerViewPhom/lbState"));

        Player.Click("btnBocBai");
        Assert.Contains("ExtensionRequest Phom {\"command\":20,\"action\":1}", Sent());
        // The drawn card 47 joins the hand, and the stock drops from 15 to 14.
        Server("{\"command\":20,\"action\":1,\"data\":{\"userName\":\"bob\",\"card\":47},\"allData\":{\"players\":[]}}", 1);

        Assert.Contains((byte)47, Hand("CurrentPlayerViewPhom"));
        Assert.Equal("14", Text("lbNumSlotCard"));
    }

    [Fact]
    public void PhomTakeSendsTheTakeAndTheReplyMovesCidsDiscardIntoYourHand()
    {
        EnterPhomAndDeal();
        // canTake offers cid's discard 25. The reply names cid as source and bob as target, which
        // moves the card into bob's hand.
        Server(PhomTurn("bob", 1, 0, "{\"canTake\":true,\"card\":25}", "25"));
        Player.Click("btnAnBai");
        Assert.Contains("ExtensionRequest Phom {\"command\":20,\"action\":2}", Sent());
        Server("{\"command\":20,\"action\":2,\"data\":{\"targetPlayer\":\"bob\",\"sourcePlayer\":\"cid\",\"card\":25,\"money\":2000,\"isTaiLuot\":false},\"allData\":{\"players\":[]}}", 1);

        Assert.Contains((byte)25, Hand("CurrentPlayerViewPhom"));
    }

    [Fact]
    public void PhomShowOffOfTwoMeldsSendsTheirCardsAndTheReplyLaysBothRows()
    {
        EnterPhomAndDeal();
        Server(PhomTurn("bob", 4, 2, "{\"phomList\":[[0,4,8],[17,18,19]]}"));
        Player.Click("btnHaBai");
        string sent = Sent();
        // The request lists the meld cards in hand order, 17, 18, 19 before 0, 4, 8, not in
        // phomList order. The reply puts six cards on portShow and leaves three in hand.
        Assert.Contains("ExtensionRequest Phom {\"cards\":[17,18,19,0,4,8],\"command\":20,\"action\":4}", sent);
        Server("{\"command\":20,\"action\":4,\"data\":{\"userName\":\"bob\",\"phomList\":[[0,4,8],[17,18,19]]},\"allData\":{\"players\":[]}}", 1);

        Assert.Equal(6, Player.Find("CurrentPlayerViewPhom/portShow").GetComponentsInChildren<CardPhomTexture>().Length);
        Assert.Equal(3, Hand("CurrentPlayerViewPhom").Length);
    }

    [Fact]
    public void PhomSendingACardThatFitsTwoMeldsSendsOneRequest()
    {
        EnterPhomAndDeal();
        Server(PhomTurn("bob", 5, 3));
        GamePlayPhomView view = Object.FindObjectOfType<GamePlayPhomView>();
        // modelSent is set directly so that card 24 has two possible targets, ann's meld and cid's
        // meld.
        view.modelSent = new[]
        {
            new PlayerPhomModel { userName = "ann", card = 24, cards = new Sfs2X.Util.ByteArray(new byte[] { 20, 24, 28 }) },
            new PlayerPhomModel { userName = "cid", card = 24, cards = new Sfs2X.Util.ByteArray(new byte[] { 24, 25, 26 }) }
        };

        view.OnRequestSentCard(24);
        Engine.Frame();

        // Even with two targets, one call sends exactly one action-5 request.
        Assert.Single(GameServer.TakeSent(), x => x.Contains("\"action\":5"));
    }

    [Fact]
    public void PhomACardThatFitsTwoPlayersMeldsGetsASendButtonOnEachAndOneSendsThatMeld()
    {
        EnterPhomAndDeal();
        // Ann and cid first lay one meld each; ann's shows under seat2 and cid's under seat1.
        Server("{\"command\":20,\"action\":4,\"data\":{\"userName\":\"ann\",\"phomList\":[[25,26,27]]},\"allData\":{\"players\":[]}}", 1);
        Server("{\"command\":20,\"action\":4,\"data\":{\"userName\":\"cid\",\"phomList\":[[28,32,36]]},\"allData\":{\"players\":[]}}", 1);
        Server(PhomTurn("bob", 5, 3, "{\"sendablePhomList\":[{\"userName\":\"ann\",\"card\":24,\"cards\":[25,26,27]},{\"userName\":\"cid\",\"card\":24,\"cards\":[28,32,36]}]}"));
        // Each sendable meld gets a button named by its first card's id under that seat's
        // portShow. Clicking ann's 25 sends card 24 with ann's meld cards.
        Assert.True(Shown("seat1/portShow/28"));
        Player.Click("seat2/portShow/25");
        Assert.Contains("ExtensionRequest Phom {\"card\":24,\"cards\":[25,26,27],\"command\":20,\"action\":5}", Sent());
    }

    static string PhomFinish(string uType, string actions, int bobRank, int annRank)
    {
        // Builds the command-30 finish: ranks in allData, plus data.result with the action list
        // and a summary whose hands are laid on each seat. uType names the Ù and is empty when
        // nobody won that way.
        return "{\"command\":30,\"allData\":{\"gameState\":4,\"time\":6000,\"players\":[{\"userName\":\"bob\",\"state\":1,\"rank\":" + bobRank + "},{\"userName\":\"ann\",\"state\":1,\"rank\":" + annRank + "},"
            + "{\"userName\":\"cid\",\"state\":1,\"rank\":2},{\"userName\":\"dan\",\"state\":1,\"rank\":3}]},\"data\":{\"time\":6000,\"uType\":\"" + uType + "\",\"result\":{\"actions\":[" + actions + "],\"summary\":["
            + "{\"userName\":\"ann\",\"rank\":" + annRank + ",\"point\":12,\"moneyExchange\":6000,\"hand\":[1,2]},{\"userName\":\"cid\",\"rank\":2,\"point\":20,\"moneyExchange\":-1000,\"hand\":[5,6]},"
            + "{\"userName\":\"dan\",\"rank\":3,\"point\":30,\"moneyExchange\":-2000,\"hand\":[9,10]},{\"userName\":\"bob\",\"rank\":" + bobRank + ",\"point\":40,\"moneyExchange\":-3000,\"hand\":[24,35,42]}]}}}";
    }

    [Fact]
    public void PhomFinishWithYouMomShowsRanksTheResultListAndTheNextRoundGoesOn()
    {
        EnterPhomAndDeal();
        // Bob ranks 4 with no uType, which shows MÓM, and his loss of 3000 shows as " - 3000".
        // Ann's summary hand 1, 2 is laid on seat2.
        Server(PhomFinish("", "{\"action\":1,\"sourcePlayer\":\"ann\"},{\"action\":5,\"sourcePlayer\":\"bob\",\"targetPlayer\":\"ann\",\"moneyExchange\":3000}", 4, 1), 1);

        Assert.Equal(" MÓM ", Text("CurrentPlayerViewPhom/lbRankBig"));
        Assert.Equal(" - 3000", Text("CurrentPlayerViewPhom/lbMoney"));
        Assert.Equal(new byte[] { 1, 2 }, Hand("seat2"));
        // Three seconds later the result list appears in rank order, first row Nhất and fourth
        // Bét, with ann's point 12. Six more seconds on, a new player can sit down.
        Engine.Wait(3);
        string screen = Player.Screen();
        Assert.Contains("ItemResultPhom(Clone)/lbRatting: \" Nhất \"", screen);
        Assert.Contains("ItemResultPhom(Clone)[4]/lbRatting: \" Bét \"", screen);
        Assert.Contains("ItemResultPhom(Clone)/lbDetails: \" Điểm: 12\"", screen);
        Assert.Contains("Ván mới sẽ được bắt đầu trong giây lát.", screen);
        Engine.Wait(6);
        Server("{\"command\":22,\"player\":{\"userName\":\"eve\",\"displayName\":\"Eve\",\"money\":1000,\"slot\":1}}");
        Assert.Contains("\"Eve\"", Player.Screen());
    }

    [Fact]
    public void PhomFinishWithYourUShowsUAndTheLoserWhoPaysForAll()
    {
        EnterPhomAndDeal();
        // Bob ranks 1 with uType Ù TRÒN. The action naming cid as source and bob as target for
        // 9000 marks cid's seat1 with ĐỀN Ù, and the final wait lets the finish run out.
        Server(PhomFinish("Ù TRÒN", "{\"action\":7,\"sourcePlayer\":\"cid\",\"targetPlayer\":\"bob\",\"moneyExchange\":9000},{\"action\":6,\"sourcePlayer\":\"ann\"}", 1, 4), 1);

        Assert.Equal("Ù TRÒN", Text("CurrentPlayerViewPhom/lbRankBig"));
        Assert.Contains("ĐỀN Ù", Text("seat1/lbHang"));
        Engine.Wait(9);
    }

    [Fact]
    public void PhomMoneyNotificationAndEscapeConfirmLeaveTheRoom()
    {
        Enter(119);
        Server(PhomTable);
        Server("{\"command\":201,\"userName\":\"ann\",\"value\":70000,\"field\":\"money\",\"currency\":\"IP\"}");
        // Phỏm seats sit under PhomCanvas; 70000 reads 70K.
        Assert.Equal("70K", Text("PhomCanvas/seat2/txtMoney"));

        Engine.PressKey(KeyCode.Escape);
        Engine.Frame();
        Player.Click("UIManager/panelConfirm/btnConfirmOk");
        Engine.Wait(1);
        Assert.Contains("LeaveRoomRequest", Sent());
        Assert.Null(GameObject.Find("PhomCanvas"));
    }

    /// <summary>
    /// Mậu Binh uses slot as Phỏm does: bob at slot 2 sees cid (3) at seat1 and ann (0) at seat2.
    /// </summary>
    const string MauBinhTable = "{\"command\":25,\"currency\":\"IP\",\"betting\":1000,\"players\":[{\"userName\":\"ann\",\"displayName\":\"Ann\",\"money\":50000,\"slot\":0,\"isMaster\":true},"
        + "{\"userName\":\"bob\",\"displayName\":\"Bob\",\"money\":100000,\"slot\":2},{\"userName\":\"cid\",\"displayName\":\"Cid\",\"money\":30000,\"slot\":3}]}";
    /// <summary>
    /// Bob's thirteen cards come in hand; the others give handSize 13.
    /// </summary>
    const string MauBinhDeal = "{\"command\":28,\"hand\":[0,4,8,12,16,20,21,22,23,40,41,44,48],\"players\":[{\"userName\":\"bob\",\"handSize\":13},{\"userName\":\"ann\",\"handSize\":13},{\"userName\":\"cid\",\"handSize\":13}]}";

    static void EnterMauBinhAndDeal()
    {
        Enter(116);
        Server(MauBinhTable);
        Server(MauBinhDeal, 3);
        // Command 35 action 1 opens the arranging phase with a 61000 ms clock, which these tests
        // run inside.
        Server("{\"command\":35,\"action\":1,\"time\":61000}");
    }

    static string Chi(int i)
    {
        // A chi's hand name is read from the sprite name of its image.
        return Player.Find("imgChi" + i).GetComponent<UnityEngine.UI.Image>().sprite.name;
    }

    [Fact]
    public void MauBinhTableSeatsPlayersBySlotAroundYou()
    {
        Enter(116);
        Server(MauBinhTable);

        Assert.Equal("Bob", Text("seat0/txtName"));
        Assert.Equal("Cid", Text("seat1/txtName"));
        Assert.Equal("Ann", Text("seat2/txtName"));
        Assert.True(Shown("seat2/master"));
        Assert.Equal("Mức cược 1.000", Text("lblBetRoom"));
    }

    [Fact]
    public void MauBinhDealLaysThirteenCardsNamesEachChiAndOffersDone()
    {
        Enter(116);
        Server(MauBinhTable);
        Server(MauBinhDeal, 3);

        Assert.Equal(13, Player.Find("seat0/portCard").GetComponentsInChildren<CardMauBinhTexture>().Length);
        Assert.Equal(13, Player.Find("seat2/portCard").GetComponentsInChildren<CardMauBinhTexture>().Length);
        Assert.Equal(new[] { "Thùng phá sảnh", "Tứ quý", "Mậu thầu" }, new[] { Chi(0), Chi(1), Chi(2) });
        Assert.True(Shown("btnXepXong"));
    }

    [Fact]
    public void MauBinhTappingTwoCardsSwapsThemAndSendsTheNewOrder()
    {
        EnterMauBinhAndDeal();
        Player.Click("seat0/portCard/CardMauBinh(Clone)");
        // The second path is the thirteenth card of that name. Tapping it after the first card
        // swaps the two, so 16 and 41 trade places in the sent order.
        Player.Click("seat0/portCard/CardMauBinh(Clone)[13]");
        Engine.Wait(1);

        // Each swap sends the whole order with isFinish false; afterwards the first chi reads Mậu
        // thầu and imgBinhLung shows.
        Assert.Contains("ExtensionRequest MauBinh {\"cards\":[0,4,8,12,41,20,21,22,23,40,16,44,48],\"isFinish\":false,\"command\":20,\"action\":4}", Sent());
        Assert.Equal("Mậu thầu", Chi(0));
        Assert.True(Shown("imgBinhLung"));
    }

    [Fact]
    public void MauBinhDoneSendsTheFinalOrderAndTheServersAnswerLocksYourHand()
    {
        EnterMauBinhAndDeal();
        // Done sends isFinish true. The server's action 7 naming bob then marks his seat done and
        // hides the button.
        Player.Click("btnXepXong");
        Assert.Contains("\"isFinish\":true,\"command\":20,\"action\":4}", Sent());
        Server("{\"command\":35,\"action\":7,\"userName\":\"bob\"}", 1);

        Assert.True(Shown("seat0/objXepXong"));
        Assert.False(Shown("btnXepXong"));
    }

    [Fact]
    public void MauBinhResumeWithoutYourHandRedealsAnOpponentsChangedCountAndRestartsYourClock()
    {
        Enter(116);
        Server(MauBinhTable);
        Server(MauBinhDeal, 3);
        // Command 40 resumes at gameState 5 without bob's cards. Ann's count went from 13 to 12,
        // so her seat is redealt with 12, and bob's countdown restarts with the 30000 ms time.
        Server("{\"command\":40,\"gameState\":\"5\",\"time\":30000,\"players\":[{\"userName\":\"ann\",\"handSize\":12},{\"userName\":\"bob\",\"handSize\":13},{\"userName\":\"cid\",\"handSize\":13}]}", 2);

        Assert.Equal(12, Player.Find("seat2/portCard").GetComponentsInChildren<CardMauBinhTexture>().Length);
        Assert.True(Shown("seat0/imgCountDown"));
    }

    [Fact]
    public void MauBinhAfterYouLeaveYourSeatATableUpdateAndAChiShowdownStillReachTheOthers()
    {
        EnterMauBinhAndDeal();
        // After bob leaves his seat, a table update without him is handled; Engine.Exceptions
        // collects errors raised in handlers.
        Server("{\"command\":23,\"player\":{\"userName\":\"bob\"}}");
        Server("{\"command\":25,\"gameState\":\"5\",\"players\":[{\"userName\":\"ann\",\"money\":50000,\"slot\":0,\"handSize\":13},{\"userName\":\"cid\",\"money\":30000,\"slot\":3,\"handSize\":13}]}");
        Assert.Empty(Engine.Exceptions);

        // Point 2 at the 1000 bet makes 2000. Ann's seat shows −2.000 and cid's seat reads Sám chi
        // 3.
        Server("{\"command\":35,\"action\":4,\"time\":3000,\"actions\":[{\"sourcePlayer\":\"ann\",\"targetPlayer\":\"cid\",\"point\":2}],"
            + "\"players\":[{\"userName\":\"ann\",\"type\":\"Mậu thầu\",\"hand\":[1,5,13]},{\"userName\":\"cid\",\"type\":\"Sám\",\"hand\":[24,25,26]}]}", 2);
        Assert.Equal("-2.000", Text("seat2/objSubMoney/money"));
        Assert.Equal("Sám chi 3", Text("seat1/lblResult"));
    }

    [Fact]
    public void MauBinhFinishShowsEachSeatsWinLossOrDrawForTheRoundsTime()
    {
        EnterMauBinhAndDeal();
        // The sign of each moneyExchange picks the seat's panel: positive shows win, negative
        // shows lose, and zero shows the draw image.
        Server("{\"command\":30,\"time\":5000,\"result\":{\"summary\":[{\"userName\":\"bob\",\"moneyExchange\":2000},{\"userName\":\"ann\",\"moneyExchange\":-2000},{\"userName\":\"cid\",\"moneyExchange\":0}]}}");

        Assert.Equal("+2.000", Text("seat0/win/money"));
        Assert.Equal("-2.000", Text("seat2/lose/money"));
        Assert.True(Shown("seat1/imgHoa"));
        Assert.False(Shown("seat0/lose"));
        // The six-second wait outlasts the 5000 ms finish time.
        Engine.Wait(6);
    }

    [Fact]
    public void MauBinhAFinishAfterAnIdleTableAsksForNoRefresh()
    {
        EnterMauBinhAndDeal();
        Sent();
        // Half a minute idle by the wall clock that the command timeout reads (the simulated clock does not move it).
        typeof(GamePlayBase<GamePlayMauBinhManager>).GetField("currentCommandTime", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
            .SetValue(GamePlayMauBinhManager.Instance, System.DateTime.Now.AddSeconds(-30));
        // With the last command thirty seconds old, the finish must not make the client send
        // command 40.
        Server("{\"command\":30,\"time\":5000,\"result\":{\"summary\":[{\"userName\":\"bob\",\"moneyExchange\":2000}]}}", 1);

        Assert.DoesNotContain("\"command\":40", Sent());
        Engine.Wait(5);
    }

    [Fact]
    public void MauBinhASpecialHandShowsItsNameOnTheSeat()
    {
        EnterMauBinhAndDeal();
        // Action 6 shows cid's special hand name as the image on his seat.
        Server("{\"command\":35,\"action\":6,\"userName\":\"cid\",\"hand\":[0,5,10,15,16,21,26,31,32,37,42,47,48],\"type\":\"Sảnh rồng\",\"moneyExchange\":6000}", 2);
        Assert.Contains("seat1/objMauThau/Image: image Sảnh rồng", Player.Screen());
    }

    [Fact]
    public void MauBinhStartButtonSendsTheStartAndEscapeConfirmLeavesTheRoom()
    {
        Enter(116);
        // Marking bob master too gives him the start button, and command 27 starts the countdown
        // before the click.
        Server(MauBinhTable.Replace("\"slot\":2}", "\"slot\":2,\"isMaster\":true}"));
        Server("{\"command\":27,\"time\":10000}");
        Player.Click("btnStart");
        Assert.Matches("ExtensionRequest MauBinh \\{\"command\":33", Sent());

        Engine.PressKey(KeyCode.Escape);
        Engine.Frame();
        Player.Click("UIManager/panelConfirm/btnConfirmOk");
        Engine.Wait(1);
        Assert.Contains("LeaveRoomRequest", Sent());
        Assert.Null(GameObject.Find("GamePlayMauBinhView"));
    }

    [Fact]
    public void MauBinhShowdownOfTheLastChiGivesEachSeatBetTimesPointsAndShowsTheOpponentsChi()
    {
        EnterMauBinhAndDeal();
        // Ann wins point 2 from bob, so bob gets +2.000 and ann −2.000, the 1000 bet times 2.
        // Ann's shown hand includes 13, and cid's seat names his chi.
        Server("{\"command\":35,\"action\":4,\"time\":3000,\"actions\":[{\"sourcePlayer\":\"ann\",\"targetPlayer\":\"bob\",\"point\":2}],"
            + "\"players\":[{\"userName\":\"ann\",\"type\":\"Mậu thầu\",\"hand\":[1,5,13]},{\"userName\":\"cid\",\"type\":\"Sám\",\"hand\":[24,25,26]}]}", 2);

        Assert.Equal("+2.000", Text("seat0/objAddMoney/money"));
        Assert.Equal("-2.000", Text("seat2/objSubMoney/money"));
        Assert.Equal("Sám chi 3", Text("seat1/lblResult"));
        Assert.Contains((byte)13, System.Linq.Enumerable.Select(Player.Find("seat2/portCard").GetComponentsInChildren<CardMauBinhTexture>(), c => c.cardValue));
    }
}
