using System.IO;
using System.Linq;
using System.Reflection;
using Sfs2X;
using UnityEngine;
using UnityEngine.UI;
using WebApi;
using Xunit;

// Xóc Đĩa, Bầu Cua, Roulette (one manager, three views) and Nuôi Gà, from the start: log in, the server seats
// you at a table of the group, then its commands.
public class BettingTests
{
    /// <summary>
    /// View-root prefixes for the paths given to Player.Find, Click and Text; which one applies
    /// follows from the group passed to Enter.
    /// </summary>
    const string XD = "GamePlayXocDiaView/", BC = "GamePlayBauCuaView/", RL = "GamePlayRouletteView/", NG = "GamePlayNuoiGaView/";

    /// <summary>Boots, logs in as "an" (50.000), is put at table 5 of the group; forgets what was sent so far.</summary>
    static void Enter(string group)
    {
        // a fresh program: the tables' managers are static and outlive a test
        Play.Forget(typeof(GamePlayBase<GamePlayXocDiaManager>), typeof(GamePlayBase<GamePlayNuoiGaManager>));
        // Starts only after the managers' statics are forgotten, so the new program builds its
        // tables anew instead of finding the previous test's.
        Play.Start();
        // Registered before login and seating, so the fund is ready when the Nuôi Gà table asks
        // for it on entry; the IP and XU figures reappear as 1.500.000 and 70.000.
        WebApiServer.Answer("chicken_fund", "{\"status\":1,\"data\":{\"IP\":1500000,\"XU\":70000}}");
        // Logs in with a 50,000 balance, which the tables show in dotted form as 50.000.
        Play.LogIn("an", "123456", "{\"username\":\"an\",\"displayName\":\"An\",\"balance\":50000,\"accesstoken\":\"t\"}");
        // Seats at table 5 of the group; the room-name checks read this 5 back.
        Boot.Run("room 5 " + group);
        // One engine second lets the seating settle before the log is drained.
        Engine.Wait(1);
        // Drains the login and join traffic, so a test's later Sent holds only requests its own
        // steps caused.
        Sent();
    }

    static void Server(string json)
    {
        // Hands the JSON to the program as a server GAME message.
        Boot.Run("server GAME " + json);
        // One frame is advanced so the UI changes from the message are visible to the very next
        // assertion.
        Engine.Frame();
    }

    static string Sent()
    {
        // Returns the requests logged since the last call and clears them, which is why some steps
        // call it only to discard.
        return Boot.Run("sent");
    }

    /// <summary>Chips 1K/5K/10K/50K, the six Xóc Đĩa ratios, betting open.</summary>
    static void Open()
    {
        // Chip values in ascending order label chip1 to chip4, so chip3 reads 10K and chip1 starts
        // selected.
        Server("{\"command\":41,\"chipValues\":[1000,5000,10000,50000],\"currency\":\"XU\"}");
        // Ratios per pot id: slot2 shows pot 2's 12 as 1:12, and Roulette's pot 3 gives the ratio
        // label 2.
        Server("{\"command\":42,\"pots\":[{\"id\":0,\"ratio\":1},{\"id\":1,\"ratio\":1},{\"id\":2,\"ratio\":12},{\"id\":3,\"ratio\":2},{\"id\":4,\"ratio\":3},{\"id\":5,\"ratio\":3}]}");
        // A second player already at seat index 1 with 80,000; the finish's -10,000 for them lands
        // on seat1.
        Server("{\"command\":51,\"player\":{\"userName\":\"binh\",\"displayName\":\"Bình\",\"money\":80000,\"slotIndex\":1}}");
        // Opens betting with 20,000 ms on the clock; the same message later resets the Roulette
        // bet total to 0.
        Server("{\"command\":43,\"gameState\":3,\"time\":20000}");
    }

    static string Text(string path)
    {
        // Reads the Text component of the object at a full scene path.
        return Player.Find(path).GetComponent<Text>().text;
    }

    /// <summary>
    /// Shared finish: pots 1 and 4 win, the logged-in player gains 5,000 and the seat-1 player
    /// loses 10,000; its time of 10 matches the ten seconds ReBet waits.
    /// </summary>
    const string Finish = "{\"command\":49,\"dices\":[0,1,1,1],\"potWin\":[1,4],\"time\":10,\"players\":[{\"userName\":\"an\",\"moneyExchange\":5000},{\"userName\":\"binh\",\"moneyExchange\":-10000}],\"banker\":{\"userName\":\"cai\",\"moneyExchange\":5000}}";

    // ---- Xóc Đĩa, Bầu Cua, Roulette ----

    [Fact]
    public void JoinShowsTheRoomAndMyMoneyAndOpensTheChat()
    {
        // Group 2 seats at a Xóc Đĩa table, so the XD view is on screen.
        Enter("2");
        string screen = Player.Screen();
        Assert.Contains(XD + "txtRoomName: \"Phòng 5\"", screen);
        // Own money uses dotted thousands, unlike the compact K form of chips and slots.
        Assert.Contains(XD + "txtMoney: \"50.000\"", screen);
        Assert.NotNull(GameObject.Find("ui_chat(Clone)"));
    }

    [Fact]
    public void ChipValuesLabelTheChipsTheFirstIsChosenAndAClickChoosesAnother()
    {
        Enter("2");
        Open();
        Assert.Equal("10K", Text(XD + "txtChip3"));
        Assert.True(Player.Find(XD + "chip1/objSelected").activeSelf);
        // Clicking another chip moves the selection marker, so only the new chip stays selected.
        Player.Click(XD + "chip4");
        Assert.True(Player.Find(XD + "chip4/objSelected").activeSelf);
        Assert.False(Player.Find(XD + "chip1/objSelected").activeSelf);
        // With chip4 chosen, a click on slot2 sends its 50,000 on pot 2 as command 20, action 1.
        Player.Click(XD + "slot2");
        Assert.Contains("\"money\":50000,\"pot\":2,\"command\":20,\"action\":1", Sent());
    }

    [Fact]
    public void RouletteBetSendsTheRequestAndTheServersBetsFillTheSlotAndTheBetLabels()
    {
        Enter("4");
        Open();
        Player.Click(RL + "chip3");
        Player.Click(RL + "slot3");
        // Roulette requests go out as an ExtensionRequest named Roulette for room 5 and carry the
        // user name.
        Assert.Contains("ExtensionRequest Roulette {\"userName\":\"an\",\"money\":10000,\"pot\":3,\"command\":20,\"action\":1} room=5", Sent());
        // The server's confirmations fill the slot, not the click: 10,000 mine plus 6,000 from the
        // other player make txtTotal 16K, while txtCurrent shows only my 10K.
        Server("{\"command\":44,\"userName\":\"an\",\"money\":10000,\"pot\":3}");
        Server("{\"command\":44,\"userName\":\"binh\",\"money\":6000,\"pot\":3}");
        Assert.Equal("16K", Text(RL + "slot3/txtTotal"));
        Assert.Equal("10K", Text(RL + "slot3/txtCurrent"));
        // The ratio label 2 is pot 3's ratio from Open; the total and pot labels describe only my
        // own bets.
        Assert.Equal("2", Text(RL + "lblTyle"));
        Assert.Equal("10K", Text(RL + "lblTongDat"));
        Assert.Equal("Cửa 3", Text(RL + "lblCuaDat"));
        // Counts the chip objects placed under the slot for both bets together.
        Assert.Equal(3, Player.Find(RL + "slot3").transform.Cast<Transform>().Count(c => c.GetComponent<ChipInfor>() != null));
        // A new betting round resets my running total to 0.
        Server("{\"command\":43,\"gameState\":3,\"time\":20000}");
        Assert.Equal("0", Text(RL + "lblTongDat"));
    }

    [Fact]
    public void CancelMyBetsAsksPerSlotAndTheAnswerTakesOnlyMyChipsBack()
    {
        Enter("2");
        Open();
        // My 5,000 and another player's 1,000 share pot 0.
        Server("{\"command\":44,\"userName\":\"an\",\"money\":5000,\"pot\":0}");
        Server("{\"command\":44,\"userName\":\"binh\",\"money\":1000,\"pot\":0}");
        Player.Click(XD + "btnCancelBet");
        // Cancelling asks per slot with only the pot id and action 2.
        Assert.Contains("{\"pot\":0,\"command\":20,\"action\":2}", Sent());
        // The confirmation for me removes only my 5,000: 6K − 5K leaves 1K in total and 0 current.
        Server("{\"command\":45,\"userName\":\"an\",\"pot\":0}");
        Assert.Equal("1K", Text(XD + "slot0/txtTotal"));
        Assert.Equal("0", Text(XD + "slot0/txtCurrent"));
    }

    [Fact]
    public void ReBetRepeatsLastRoundsBetsAndDoubleBetAddsWhatIsOnEachSlot()
    {
        Enter("2");
        Open();
        // Last round's bet, 6,000 on pot 3, is what ReBet will repeat.
        Server("{\"command\":44,\"userName\":\"an\",\"money\":6000,\"pot\":3}");
        Server(Finish);
        // Ten seconds covers the finish's time of 10, so the next round can take bets.
        Engine.Wait(10);
        Sent();
        // ReBet resends 6,000 on pot 3.
        Player.Click(XD + "btnReBet");
        Assert.Contains("{\"userName\":\"an\",\"money\":6000,\"pot\":3,\"command\":20,\"action\":1}", Sent());
        // After the server confirms it, DoubleBet adds what is on the slot, another 6,000.
        Server("{\"command\":44,\"userName\":\"an\",\"money\":6000,\"pot\":3}");
        Player.Click(XD + "btnDoubleBet");
        Assert.Contains("{\"userName\":\"an\",\"money\":6000,\"pot\":3,\"command\":20,\"action\":1}", Sent());
    }

    [Fact]
    public void TheBankerCancelsAPotAndEveryBetOnItGoesBackWithAWarning()
    {
        Enter("2");
        Open();
        // Command 51 with isBanker makes the logged-in player the banker.
        Server("{\"command\":51,\"player\":{\"userName\":\"an\",\"displayName\":\"An\",\"money\":50000,\"isBanker\":true}}");
        Server("{\"command\":50,\"player\":{\"userName\":\"chi\",\"displayName\":\"Chi\",\"money\":30000}}");
        Server("{\"command\":44,\"userName\":\"binh\",\"money\":5000,\"pot\":1}");
        Server("{\"command\":44,\"userName\":\"chi\",\"money\":1000,\"pot\":1}");
        // The pot is cancelled under gameState 4 rather than the betting state 3 that Open left.
        Server("{\"command\":43,\"gameState\":4,\"time\":5000}");
        // Cancelling a whole pot sends action 4 with only the pot id.
        Player.Click(XD + "slot1/btnCancelPot");
        Assert.Contains("{\"pot\":1,\"command\":20,\"action\":4}", Sent());
        // The answer clears both players' bets, 5,000 and 1,000, leaving slot1 at 0 and showing
        // the banker's warning.
        Server("{\"command\":46,\"userName\":\"an\",\"pot\":1}");
        Assert.Equal("0", Text(XD + "slot1/txtTotal"));
        Assert.Contains("\"Nhà cái hủy cửa lẻ !\"", Player.Screen());
    }

    [Fact]
    public void RoundStatesShowTheirTextsCountdownAndButtons()
    {
        Enter("2");
        Open();
        // One second into the 20,000 ms round, the timer reads 18 and the betting text and ReBet
        // button show.
        Engine.Wait(1);
        Assert.Equal("Hãy chọn cửa để đặt", Text(XD + "objGameState/Text"));
        Assert.Equal("18", Text(XD + "timer/Text"));
        Assert.True(Player.Find(XD + "btnReBet").activeSelf);
        // gameState 5 swaps the text and hides both ReBet and the timer.
        Server("{\"command\":43,\"gameState\":5,\"time\":0}");
        Assert.Equal("Nhà cái ngừng nhận cửa!", Text(XD + "objGameState/Text"));
        Assert.False(Player.Find(XD + "btnReBet").activeSelf);
        Assert.False(Player.Find(XD + "timer").activeSelf);
    }

    [Fact]
    public void RouletteCountsDownMoreThanAMinuteAndSpinsItsWheelToTheResult()
    {
        Enter("4");
        // With 65,000 ms, the timer shows whole seconds past 60 (63 after one second) rather than
        // minutes.
        Server("{\"command\":43,\"gameState\":3,\"time\":65000}");
        Engine.Wait(1);
        Assert.Equal("63", Text(RL + "timer/Text"));
        // gameState 2 carries result 7 with a 15,000 ms animation; 25 seconds lets the wheel stop
        // and the result label show 7.
        Server("{\"command\":43,\"gameState\":2,\"time\":0,\"timeForAnimation\":15000,\"result\":7}");
        Engine.Wait(25);
        Assert.Equal("7", Text(RL + "banquay/txt_kq"));
    }

    [Fact]
    public void RatiosShowOnTheirSlots()
    {
        Enter("2");
        Open();
        Assert.Equal("1:12", Text(XD + "slot2/txtRatio"));
    }

    [Fact]
    public void AFinishShowsTheDicePaysTheWinningSlotsAndAddsTheHistoryDot()
    {
        Enter("2");
        Open();
        // My 5,000 on pot 4, whose ratio is 3, and the other player's 10,000 on pot 0; potWin
        // lists 1 and 4.
        Server("{\"command\":44,\"userName\":\"an\",\"money\":5000,\"pot\":4}");
        Server("{\"command\":44,\"userName\":\"binh\",\"money\":10000,\"pot\":0}");
        Server(Finish);
        // 2.5 seconds lets the dice reveal and the payout run.
        Engine.Wait(2.5f);
        string screen = Player.Screen();
        Assert.Contains(XD + "dice1: image mat1", screen);
        // Pot 4 pays the 5,000 stake plus 3 × 5,000 = 20K; pot 0 lost, so its 10K goes to 0.
        Assert.Equal("20K", Text(XD + "slot4/txtTotal"));
        Assert.Equal("0", Text(XD + "slot0/txtTotal"));
        // The seat-1 player's moneyExchange of -10,000 shows compact on their seat.
        Assert.Contains(XD + "seat1/txtBonusMoney: \"-10K\"", screen);
        // Five more seconds pass before the round's dot appears in the history grid.
        Engine.Wait(5);
        Assert.Contains(XD + "gridResult/itemResult(Clone): image mat1", Player.Screen());
    }

    [Fact]
    public void BauCuaPaysOncePerMatchingDieAndCountsTheDice()
    {
        Enter("3");
        Open();
        Server("{\"command\":44,\"userName\":\"an\",\"money\":1000,\"pot\":3}");
        // potWin lists pot 3 twice; the 3K below is the 1,000 stake plus 1,000 for each of the two
        // matching 3s.
        Server("{\"command\":49,\"dices\":[3,3,1],\"potWin\":[3,3,1],\"time\":10,\"players\":[],\"banker\":{\"userName\":\"cai\",\"moneyExchange\":0}}");
        Engine.Wait(2.5f);
        Assert.Equal("3K", Text(BC + "slot3/txtTotal"));
        Engine.Wait(5);
        // History counts per face: 3 rolled twice and 1 once.
        Assert.Equal("2", Text(BC + "historyDice3/Text"));
        Assert.Equal("1", Text(BC + "historyDice1/Text"));
        Assert.Contains("UIManager/ui_result_baucua/result0: image con3", Player.Screen());
        // My 1,000 on pot 3 shows in the result window's item3 in dotted form.
        Assert.Equal("1.000", Text("UIManager/ui_result_baucua/item3/lblValue"));
    }

    [Fact]
    public void SeatsBankerAndMoneyFollowTheServer()
    {
        Enter("2");
        Open();
        // Command 50 adds the logged-in player to the waiting players, leaving a seat to sit in.
        Server("{\"command\":50,\"player\":{\"userName\":\"an\",\"displayName\":\"An\",\"money\":50000}}");
        // Sitting sends action 5 with no other fields.
        Player.Click(XD + "seat2/btnSit");
        Assert.Contains("{\"command\":20,\"action\":5}", Sent());
        // Command 53 names the new banker, whose name fills bankerView.
        Server("{\"command\":53,\"userName\":\"binh\"}");
        Assert.Equal("Bình", Text(XD + "bankerView/view/txtName"));
        // Command 201 updates a user's money: the banker's 90,000 shows compact as 90K, while my
        // own 70,000 fills txtMoney dotted.
        Server("{\"command\":201,\"userName\":\"binh\",\"value\":90000,\"field\":\"money\",\"currency\":\"XU\"}");
        Assert.Equal("90K", Text(XD + "bankerView/view/txtMoney"));
        Server("{\"command\":201,\"userName\":\"an\",\"value\":70000,\"field\":\"money\",\"currency\":\"XU\"}");
        Assert.Equal("70.000", Text(XD + "txtMoney"));
    }

    [Fact]
    public void TheWaitingListWindowListsAddsAndRemovesWaitingPlayers()
    {
        Enter("2");
        Open();
        Server("{\"command\":50,\"player\":{\"userName\":\"chi\",\"displayName\":\"Chi\",\"money\":30000}}");
        // Opens the waiting-list window, which lists players added by command 50.
        Player.Click(XD + "btnPlayerView");
        Assert.Contains("UIManager/ui_player_waitting_view/gridWaitting/waittingItem(Clone)/txtName: \"Chi\"", Player.Screen());
        Server("{\"command\":50,\"player\":{\"userName\":\"dung\",\"displayName\":\"Dũng\",\"money\":1000}}");
        // A second waiting player makes the title count (2) while the window is open.
        Assert.EndsWith("(2)", Text("UIManager/ui_player_waitting_view/txtTitle"));
        // Command 52 removes a waiting player by user name.
        Server("{\"command\":52,\"userName\":\"chi\"}");
        Assert.DoesNotContain("\"Chi\"", Player.Screen());
    }

    [Fact]
    public void TheResultWindowShowsMyLastRoundAndItsToggleStopsShowingIt()
    {
        Enter("2");
        Open();
        Server("{\"command\":44,\"userName\":\"an\",\"money\":5000,\"pot\":4}");
        Server(Finish);
        // Eight seconds let the result window open.
        Engine.Wait(8);
        // txtMoney shows the moneyExchange of 5,000 undotted, while item4 shows my pot-4 bet
        // dotted.
        Assert.Equal("5000", Text("UIManager/ui_result_xocdia/txtMoney"));
        Assert.Equal("5.000", Player.Find("UIManager/ui_result_xocdia/item4").GetComponentInChildren<Text>().text);
        Player.Toggle("UIManager/ui_result_xocdia/tgNotDisplay", true);
        Player.Toggle("UIManager/ui_result_xocdia/tgNotDisplay", false);
        Assert.False(Object.FindObjectOfType<GamePlayXocDiaView>().isDisplayFinish);
    }

    [Fact]
    public void RouletteResultWindowListsMyWinningAndLosingSlotsWithTheirMoney()
    {
        Enter("4");
        Open();
        Server("{\"command\":44,\"userName\":\"an\",\"money\":1000,\"pot\":4}");
        // 1,000 on winning pot 4 at ratio 3 gives +3000; 5,000 on pot 2, which does not win, gives
        // -5000.
        Server("{\"command\":44,\"userName\":\"an\",\"money\":5000,\"pot\":2}");
        Server(Finish);
        Engine.Wait(8);
        string screen = Player.Screen();
        Assert.Contains("pfItemResult(Clone)/lblSlost: \"Cửa 4\"", screen);
        Assert.Contains("lblMoneyResult: \"+3000\"", screen);
        Assert.Contains("lblMoneyResult: \"-5000\"", screen);
    }

    [Fact]
    public void ABankerSellingAPotInBauCuaOpensTheBuyWindowAndABuyerTakesIt()
    {
        Enter("3");
        Open();
        // Command 47 offers pot 2 for 20,000 under offer id 1 and adds an item to the buy window.
        Server("{\"command\":47,\"id\":1,\"pot\":2,\"money\":20000}");
        Assert.Equal("20000", Text("UIManager/ui_by_port/parentContent/item(Clone)/moneyPort"));
        Player.Click("UIManager/ui_by_port/parentContent/item(Clone)/btnByPort");
        // Buying sends only the offer id with action 7.
        Assert.Contains("{\"id\":1,\"command\":20,\"action\":7}", Sent());
        Server("{\"command\":48,\"id\":1,\"userName\":\"binh\"}");
        // After command 48 names the buyer, an extra frame passes before the item's absence and
        // the announcement are checked.
        Engine.Frame();
        Assert.Null(Player.Find("UIManager/ui_by_port/parentContent/item(Clone)"));
        Assert.Contains("binh đã mua cửa", Player.Screen());
    }

    [Theory]
    [InlineData("2", "GamePlayXocDiaView")]
    [InlineData("6", "GamePlayNuoiGaView")]
    public void BackAsksToLeaveAndConfirmingLeavesTheRoomForTheHall(string group, string view)
    {
        Enter(group);
        Engine.PressKey(KeyCode.Escape);
        Engine.Frame();
        // Escape opened the confirm panel, and this is its confirm button.
        Assert.Equal("ok", Player.Click("UIManager/panelConfirm/btnConfirmOk"));
        // After a second the LeaveRoomRequest is sent, the view is gone and the scene is the hall.
        Engine.Wait(1);
        Assert.Contains("LeaveRoomRequest", Sent());
        Assert.Null(GameObject.Find(view));
        Assert.Equal(ESceneName.Hall, GameManager.CurrentScene);
    }

    // ---- Nuôi Gà ----

    static void Game(string currency = "IP")
    {
        // Game info gives the currency, chip values per currency and item 1's awards; the number 4
        // with ratio 10 becomes the label 4 x 10.
        Server("{\"command\":25,\"currency\":\"" + currency + "\",\"bettingValues\":{\"IP\":[100,500,1000],\"XU\":[10,50]},\"itemsInfo\":[{\"id\":1,\"awards\":[{\"number\":3,\"ratio\":5},{\"number\":4,\"ratio\":10}]}]}");
        Engine.Frame();
    }

    static void Spin(string finish)
    {
        Player.Click(NG + "btnQuay");
        // The server echoes a 100 bet on three pots, which gives the 300 total-bet label.
        Server("{\"command\":20,\"action\":0,\"betting\":100,\"pots\":[1,2,3]}");
        // gameState 1 carries the reels' result.
        Server("{\"command\":20,\"action\":5,\"gameState\":1,\"result\":[1,1,1,2,3,4,5,6,7,1,2,3,4,5,6]}");
        // The finish carries the test's awards and 500 won for the logged-in player.
        Server("{\"command\":26," + finish + ",\"player\":{\"userName\":\"an\",\"moneyExchange\":500}}");
    }

    [Fact]
    public void NuoiGaEntryAsksTheFundShowsItAndSelectsAllLines()
    {
        Enter("6");
        // The Nuôi Gà room name shows only the number.
        Assert.Equal("5", Text(NG + "txtRoomName"));
        // Fund in the default IP currency, from the answer Enter registered.
        Assert.Equal("1.500.000", Text(NG + "txtMoneyChicken"));
        Assert.Equal("50.000", Text(NG + "txtMyMoney"));
        // Twenty line slots start active, and five gem columns are built.
        Assert.Equal(20, Object.FindObjectsOfType<NuoiGaSlostInfor>().Count(x => x.isActive));
        Assert.Equal(5, Object.FindObjectsOfType<GemColumn>().Length);
    }

    [Fact]
    public void NuoiGaGameInfoMakesTheChipsAndWinLabelsAndActionSixTheJackpot()
    {
        Enter("6");
        Game();
        // Chips follow the IP list 100, 500, 1000, so the third, chip2, reads 1K.
        Assert.Equal("1K", Text(NG + "gridChip/chip2(Clone)/txtValue"));
        Assert.Equal("4 x 10", Text(NG + "win1/txt1"));
        // Action 6 of command 25 sets the fund to the new money.
        Server("{\"command\":25,\"action\":6,\"currency\":\"IP\",\"money\":1600000}");
        Assert.Equal("1.600.000", Text(NG + "txtMoneyChicken"));
    }

    [Fact]
    public void NuoiGaLineButtonsChooseTheLinesASpinSends()
    {
        Enter("6");
        Game();
        Player.Click(NG + "btnHuy");
        Player.Click(NG + "btnChonChan");
        Player.Click(NG + "3/btnSlost");
        Player.Click(NG + "4/btnSlost");
        Player.Click(NG + "btnQuay");
        Assert.Contains("\"pots\":[2,3,6,8,10,12,14,16,18,20]", Sent());
    }

    [Theory]
    [InlineData("btnChonChan", "[2,4,6,8,10,12,14,16,18,20]")]
    [InlineData("btnChonLe", "[1,3,5,7,9,11,13,15,17,19]")]
    public void NuoiGaEvenOrOddLinesReplaceTheDefaultAllLines(string button, string pots)
    {
        Enter("6");
        Game();
        // Either button replaces the default of all twenty lines.
        Player.Click(NG + button);
        Player.Click(NG + "btnQuay");
        Assert.Contains("\"pots\":" + pots, Sent());
    }

    [Fact]
    public void NuoiGaChipChoosesTheStakeButNotWhileFreeSpinsRemain()
    {
        Enter("6");
        Game();
        Player.Click(NG + "gridChip/chip2(Clone)");
        // awardType 2 with ratio 2 grants free spins.
        Spin("\"awards\":[{\"pot\":2,\"awardType\":2,\"ratio\":2}]");
        Assert.Contains("{\"betting\":1000,", Sent());
        // Once the spin and finish are over, free spins remain, so the chip change is refused with
        // a warning and the next spin still bets 1,000.
        Engine.Wait(16);
        Player.Click(NG + "gridChip/chip0(Clone)");
        Assert.Contains("\"Không thể thay đổi mức cược khi có lượt quay miên phí!\"", Player.Screen());
        Player.Click(NG + "btnQuay");
        Assert.Contains("{\"betting\":1000,", Sent());
    }

    [Fact]
    public void NuoiGaCurrencySwapsChipsAndMoneyButNotWhileSpinning()
    {
        Enter("6");
        Game();
        // Switching to XU swaps the chips to 10 and 50 and the fund to 70.000.
        Player.Click(NG + "btnChangeCurrency");
        Assert.Equal("50", Text(NG + "gridChip/chip1(Clone)/txtValue"));
        Assert.Equal("70.000", Text(NG + "txtMoneyChicken"));
        Spin("\"awards\":[]");
        // While spinning, the switch is refused.
        Player.Click(NG + "btnChangeCurrency");
        Assert.Contains("\"Không thể thay đổi khi đang quay!\"", Player.Screen());
    }

    [Fact]
    public void NuoiGaSpinStopsOnTheResultAndTheFinishPaysAndGivesFreeSpins()
    {
        Enter("6");
        Game();
        Spin("\"awards\":[{\"pot\":2,\"awardType\":1,\"ratio\":5},{\"pot\":3,\"awardType\":2,\"ratio\":2}]");
        // The spin sends all twenty lines at 100 in IP.
        Assert.Contains("{\"betting\":100,\"pots\":[1,2,3,4,5,6,7,8,9,10,11,12,13,14,15,16,17,18,19,20],\"currency\":\"IP\",\"command\":20,\"action\":0}", Sent());
        Assert.Equal("300", Text(NG + "txtTotalBet"));
        Assert.Equal("Đang quay...", Text(NG + "btnQuay/Text"));
        // 6.9 seconds in, the finish's 500 shows as bonus; 8 seconds later it is in txtMoneyWin,
        // and the button counts two free spins.
        Engine.Wait(6.9f);
        Assert.Equal("500", Text(NG + "txtBonusMoney"));
        Engine.Wait(8);
        Assert.Equal("500", Text(NG + "txtMoneyWin"));
        Assert.Equal("Quay Miễn phí (2)", Text(NG + "btnQuay/Text"));
    }

    [Fact]
    public void NuoiGaAutoSpinSpinsAgainAfterAFinish()
    {
        Enter("6");
        Game();
        // Auto spin sends a spin at once and relabels the button.
        Player.Click(NG + "btnTuQuay");
        Assert.Equal("Dừng tự quay", Text(NG + "btnTuQuay/Text"));
        Server("{\"command\":20,\"action\":5,\"gameState\":1,\"result\":[1,1,1,2,3,4,5,6,7,1,2,3,4,5,6]}");
        Server("{\"command\":26,\"awards\":[],\"player\":{\"userName\":\"an\",\"moneyExchange\":0}}");
        // The finish causes no immediate spin: the single action 0 line is the click's own.
        Assert.Single(Sent().Split('\n'), l => l.Contains("\"action\":0"));
        Engine.Wait(14);
        // After 14 seconds, exactly one more spin has gone out.
        Assert.Single(Sent().Split('\n'), l => l.Contains("\"action\":0"));
    }

    [Fact]
    public void NuoiGaGiftBoxesOpenOneByOneAndTheWindowClosesAtTheEnd()
    {
        Enter("6");
        Game();
        // gameState 4 with 30,000 ms comes before a spin whose awardType 3 opens a gift-box window
        // of 24 boxes.
        Server("{\"command\":20,\"action\":5,\"gameState\":4,\"time\":30000}");
        Spin("\"awards\":[{\"pot\":1,\"awardType\":3,\"ratio\":1}]");
        Engine.Wait(14);
        Assert.Equal(24, Player.Find("UIManager/ui_dap_hop").GetComponentsInChildren<HopQua>().Length);
        Sent();
        // Clicking the clone at index 3 sends id 2; the answer's ratio 3 shows on that box, and 4
        // seconds later the window is removed.
        Player.Click("UIManager/ui_dap_hop/hopqua(Clone)[3]");
        Assert.Contains("{\"id\":2,\"command\":20,\"action\":2}", Sent());
        Server("{\"command\":20,\"action\":2,\"results\":[{\"id\":2,\"awardType\":1,\"ratio\":3}],\"summary\":{\"moneyExchange\":300}}");
        Assert.Contains("X 3 ", Text("UIManager/ui_dap_hop/hopqua(Clone)[3]/txtQua"));
        Engine.Wait(4);
        Assert.Null(Player.Find("UIManager/ui_dap_hop"));
    }

    [Fact]
    public void NuoiGaLotteryCodesAskTheWebForTheLastSevenDays()
    {
        Enter("6");
        WebApiServer.Answer("chicken_code", "{\"status\":1,\"data\":{\"2026-01-01\":[\"AB12\"]}}");
        // Opening the codes popup requests chicken_code for the logged-in user.
        Player.Click(NG + "btnMaDuThuong");
        Engine.Wait(1);
        string sent = Sent();
        Assert.Contains("chicken_code", sent);
        Assert.Contains("username=an", sent);
        // The request's start day is six days back, so today and the six before make seven days.
        Assert.Contains(System.DateTime.Now.AddDays(-6).ToString("yyyy-MM-dd"), sent);
        Assert.NotNull(Player.Find("UIManager/ui_popup_maduthuong"));
    }

    [Fact]
    public void NuoiGaWarningAndTheTopBarsQuitLeavesTheRoom()
    {
        Enter("6");
        // Command 24 shows its content as a warning.
        Server("{\"command\":24,\"content\":\"Bảo trì\"}");
        Assert.Contains("\"Bảo trì\"", Player.Screen());
        // The top bar's quit goes through the same confirm panel.
        Player.Click("TopMenuGPView/btnQuit");
        Player.Click("UIManager/panelConfirm/btnConfirmOk");
        Engine.Wait(1);
        Assert.Contains("LeaveRoomRequest", Sent());
        Assert.Equal(ESceneName.Hall, GameManager.CurrentScene);
    }

    [Fact]
    public void NuoiGaKickOfMeLeavesTheRoom()
    {
        Enter("6");
        // Command 14 naming the logged-in player sends the leave request and removes the view
        // after a second.
        Server("{\"command\":14,\"msg\":\"Bạn bị mời ra\",\"userName\":\"an\"}");
        Engine.Wait(1);
        Assert.Contains("LeaveRoomRequest", Sent());
        Assert.Null(GameObject.Find("GamePlayNuoiGaView"));
    }
}
