/*
 * Drives a Unity card-table screen for a three-card betting game, and also holds a separate hand
 * classifier. GamePlayLiengView registers a mediator in Awake and removes it in OnDestroy. Between
 * those calls, server models arrive through HandUpdateGame, ChangeTurn, HandChangeStatus,
 * HandEndTurn and ShowFinishPoker. The pot total lives in totalBetting and txtTotalMoney: it is
 * set from server totals, grows in slices as chip animations land, and goes back to zero after the
 * finish sequence. ChiMauBinh reads card IDs as rank id/4 and suit id%4, sorts a hand into a Chi
 * category with GetResult, and compares two hands with SoSanh2Chi.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using static Utility;
using System.Collections.Generic;


public class GamePlayLiengView : GamePlayPokerView
{
    /// <summary>
    /// Shows the current currency's sprite and name; HandUpdateGame sets both from the manager's
    /// currency.
    /// </summary>
    public Image iconChip;
    public Text txtTotalMoney;
    /// <summary>
    /// Running pot total. Server totals overwrite it, each landing chip adds a slice in
    /// showTotalBetting, and ClearAllWheneStartGame sets it back to zero.
    /// </summary>
    public long totalBetting;
    /// <summary>
    /// Sets how many chips one bet animation spawns, and is also the divisor for each chip's share.
    /// A bet of 1000 gives ten chips of 100 each. Integer division drops the remainder, so 1005
    /// also shows 1000 until EffectMoveChip writes the exact server total.
    /// </summary>
    private int countChip = 10;

    /// <summary>
    /// Registers the mediator under the GAME_PLAY key and subscribes to dialog confirms. OnDestroy
    /// undoes both, so the two methods must stay paired.
    /// </summary>
    protected override void Awake()
    {
        MVC.entrance.gate.Gate.instance.registerMediator(new GamePlayLiengMediator(this, (uint)eMediatorType.GAME_PLAY));
        ManagerSingleton<EventDispatcher>.Instance.EventDialogConfirm += OnDialogConfirm;
    }

    /// <summary>
    /// Deals face-down cards from centerPort to each seated player whose model holds exactly three
    /// cards. Seats that already show cards are skipped, so a repeated call (for example from
    /// HandUpdateGame) does not deal twice.
    /// </summary>
    public override void DrawCard()
    {
        centerPort.SetActive(true);
        isDelayStartGame = false;
        StopTimeStart();
        btnStart.gameObject.SetActive(false);
        AudioManager.Instance.PlaySound(AudioManager.SoundEfectCard.BAI_CHIA);
        for (int i = 0; i < playerView.Length; i++)
        {
            if (playerView[i].btnInfo.gameObject.activeInHierarchy && playerView[i].player.playerCards != null && playerView[i].player.playerCards.Count == 3)
            {
                // Seat 0 counts as dealt when its portCard has children; other seats count as
                // dealt when their first card object is active.
                if (i != 0)
                {
                    if (playerView[i].playerCard.Length > 0 && playerView[i].playerCard[0].gameObject.activeSelf)
                    {
                        continue;
                    }
                }
                else
                {
                    if (playerView[i].portCard.transform.childCount != 0)
                    {
                        continue;
                    }
                }
                for (int j = 0; j < playerView[i].player.playerCards.Count; j++)
                {
                    // Each card starts at the center at half scale, rotated 180 degrees about Y.
                    playerView[i].player.playerCards[j].OnInstanceCard(cardPrefab, playerView[i].portCard.transform, centerPort.transform.position, new Vector3(0.5f, 0.5f, 0.5f), Quaternion.Euler(0, 180, 0));
                    // The delay of 0.1 s per index staggers the deal: the third card (j = 2)
                    // starts 0.2 s after the first.
                    playerView[i].player.playerCards[j].OnMoveCard(playerView[i].portCard.transform, playerView[i].transform.position, 1, 0.1f * j, j);
                    playerView[i].EnablePlayerCard(true);
                }
            }
        }
    }

    /// <summary>
    /// Hides every action button, then shows only the ones whose codes are in arr. BET and RAISE
    /// share the raise button, and ALL_IN and the state codes show nothing.
    /// </summary>
    public override void CheckShowButton(byte[] arr)
    {
        DisableButton();
        foreach (byte i in arr)
        {
            switch ((ActionGamePoker)i)
            {
                case ActionGamePoker.BET:
                case ActionGamePoker.RAISE:
                    {
                        btnRaise.gameObject.SetActive(true);
                        break;
                    }
                case ActionGamePoker.ALL_IN:
                    break;
                case ActionGamePoker.CALL:
                    {
                        btnCall.gameObject.SetActive(true);
                        break;
                    }
                case ActionGamePoker.CHECK:
                    {
                        btnCheck.gameObject.SetActive(true);
                        break;
                    }
                case ActionGamePoker.FOLD:
                    {
                        btnFold.gameObject.SetActive(true);
                        break;
                    }
                case ActionGamePoker.CHANGE_STATE:
                    break;
                case ActionGamePoker.CHANGE_TURN:
                    break;
                case ActionGamePoker.BUY_PRIVATE_MONEY:
                    break;
                case ActionGamePoker.BUY_PRIVATE_MONEY_REQUIRED:
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// For finished pots, clears the bet display of each contributor who is still seated. For open
    /// pots, shows each player's money in that pot.
    /// </summary>
    public void HandEndTurn(ActionGamePokerModel model)
    {
        foreach (Pots pot in model.data.pots)
        {
            if (pot.isDone)
            {
                foreach (string username in pot.contributors)
                {
                    PlayerViewTLMN playerView = FindPlayerView(username);
                    if (playerView != null)
                    {
                        if (playerView.btnInfo.isActiveAndEnabled)
                        {
                            playerView.DisAbleBetPoker();
                            // The result image is hidden only for players not marked with
                            // isDisableAction.
                            if (!playerView.isDisableAction)
                            {
                                playerView.imgResult.gameObject.SetActive(false);
                            }
                        }
                    }
                }
            }
            else
            {
                foreach (InfoPoker info in pot.info)
                {
                    PlayerViewTLMN playerView = FindPlayerView(info.userName);
                    if (playerView != null)
                    {
                        playerView.ShowBetPoker(GamePlayBase<GamePlayTLMNManager>.Instance.currency, info.money);
                    }
                }
            }
        }
    }

    /// <summary>
    /// After the base handling, animates chips from the acting player's seat to the pot text, but
    /// only when that player put in money.
    /// </summary>
    public override void HandChangeStatus(ActionGamePokerModel model)
    {
        base.HandChangeStatus(model);
        PlayerViewTLMN playerView = FindPlayerView(model.data.userName);
        if (playerView != null && model.data.money > 0)
        {
            StartCoroutine(EffectMoveChip(model.allData.totalBetting, model.data.money, 0.1f, playerView.transform, txtTotalMoney.gameObject));
        }
    }

    /// <summary>
    /// Spawns countChip chips, 0.1 s apart in normal use. Each flies for 1 s and reports to
    /// showTotalBetting when it lands. With 10 chips the last spawns at 0.9 s and lands around 1.9
    /// s, and the final wait ends at 2.0 s. The exact server total then replaces the running sum
    /// built from truncated slices.
    /// </summary>
    public IEnumerator EffectMoveChip(long totalBetting, long betting, float _time, Transform _parent, GameObject _moveTo)
    {
        GameObject prefabs = iconXu;
        // The IP chip icon is used only when the currency is "IP"; any other value gets the xu
        // icon.
        if (GamePlayBase<GamePlayLiengManager>.Instance.currency.Equals("IP"))
        {
            prefabs = iconIP;
        }
        for (int i = 0; i < countChip; i++)
        {
            GameObject obj = Instantiate(prefabs);
            // The chip is parented to the target first, so the local position and local tween
            // coordinates are in the target's space.
            obj.transform.SetParent(_moveTo.transform);
            obj.transform.localScale = Vector3.one;
            obj.transform.localPosition = _parent.localPosition;
            // iTween finds the completion method by the string "showTotalBetting" on this
            // gameObject, so renaming that method breaks the callback. The parameters array
            // carries the chip to destroy and the full bet.
            iTween.MoveTo(obj, iTween.Hash(new object[] { "x", 0, "y", _moveTo.transform.localPosition.y, "islocal", true, "time", 1.0f, "oncomplete", "showTotalBetting", "oncompletetarget", gameObject, "oncompleteparams", new object[] { obj, betting } }));
            AudioManager.Instance.PlaySound(AudioManager.SoundEfectCard.CHIP_BAY);
            yield return new WaitForSeconds(_time);
        }
        yield return new WaitForSeconds(1f);
        this.totalBetting = totalBetting;
        txtTotalMoney.text = Convert.Chip(totalBetting);
    }

    /// <summary>
    /// Landing callback for one chip: it destroys the chip and adds one countChip-th of the bet to
    /// the displayed pot.
    /// </summary>
    public void showTotalBetting(object[] obj)
    {
        Destroy((GameObject)obj[0]);
        totalBetting += ((long)obj[1]) / countChip;
        txtTotalMoney.text = Convert.Chip(totalBetting);
    }

    /// <summary>
    /// Resyncs the whole table from a server snapshot: bet label, cards, currency icons and pot
    /// total. A gameState of 8 or more is handled by dealing cards.
    /// </summary>
    public void HandUpdateGame(UpdateDataModel model)
    {
        lblBetRoom.text = "Mức cược " + Convert.Chip(Singleton<GameManager>.Instance.betRoom);
        if (model.data.gameState >= 8)
        {
            DrawCard();
        }
        //Nếu currency là xu thì đổi sprite đồng xu vào
        if (GamePlayBase<GamePlayTLMNManager>.Instance.currency.Equals("XU"))
        {
            imgIconRaise.GetComponentInChildren<Image>().sprite = sprXu;
        }

        if (GamePlayBase<GamePlayLiengManager>.Instance.currency.Equals("XU"))
        {
            iconChip.sprite = sprXu;
            iconChip.GetComponentInChildren<Text>().text = Singleton<GameManager>.Instance.stt.currentNameXu;
        }
        else
        {
            iconChip.sprite = sprIp;
            iconChip.GetComponentInChildren<Text>().text = Singleton<GameManager>.Instance.stt.currentNameIP;
        }

        // The pot text and totalBetting are taken directly from the snapshot, with no animation.
        txtTotalMoney.text = Convert.Chip(model.alldata.totalBetting);
        totalBetting = model.alldata.totalBetting;
    }

    public override void RestartGame()
    {
    }

    /// <summary>
    /// Runs the end of the hand in three passes. First it reveals each player's result and cards,
    /// pausing 2 s after each best-hand effect. Then it applies money changes and moves winners
    /// under objFinish. Then it resets card tints to white. Finally it shows the backdrop and
    /// schedules the table clear for 5 s later.
    /// </summary>
    public override IEnumerator ShowFinishPoker(FinishPokerModel model)
    {
        foreach (PlayerWinPoker player in model.data.players)
        {
            if (player.userName != null)
            {
                // Other players are found by username, and their cards are set from the server
                // bytes and flipped. The local user is always seat 0, whose cards are not reset
                // from the server.
                if (!Singleton<GameManager>.Instance.userInfo.username.Equals(player.userName))
                {
                    PlayerViewTLMN playerView = FindPlayerView(player.userName);
                    if (playerView != null)
                    {
                        playerView.StopCountDown();
                        playerView.DisAbleBetPoker();
                        playerView.imgResult.gameObject.SetActive(false);
                        if (player.typeCards != null)
                        {
                            playerView.lblResult.transform.parent.gameObject.SetActive(true);
                            // The "Điểm" type puts the point value first; for example, point 7
                            // shows "7 Điểm".
                            if ("Điểm".Equals(player.typeCards))
                            {
                                playerView.lblResult.text = player.point + " " + player.typeCards;
                            }
                            else
                            {
                                playerView.lblResult.text = player.typeCards;
                            }
                        }
                        if (player.cards != null)
                        {
                            playerView.SetCardPoker(player.cards.Bytes);
                            StartCoroutine(ShowCardPoker(playerView.playerCard, 0f, player.cards.Bytes));
                        }
                        //hien thi card
                        if (player.bestCards != null && player.bestCards.Bytes.Length > 4)
                        {
                            StartCoroutine(ShowEfectCardFinish(playerView.playerCard, player.bestCards.Bytes, playerView, null));
                            yield return new WaitForSeconds(2f);
                        }
                    }
                }
                else
                {
                    this.playerView[0].StopCountDown();
                    this.playerView[0].DisAbleBetPoker();
                    this.playerView[0].imgResult.gameObject.SetActive(false);
                    if (player.typeCards != null)
                    {
                        this.playerView[0].lblResult.transform.parent.gameObject.SetActive(true);
                        if ("Điểm".Equals(player.typeCards))
                        {
                            this.playerView[0].lblResult.text = player.point + " " + player.typeCards;
                        }
                        else
                        {
                            this.playerView[0].lblResult.text = player.typeCards;
                        }
                    }
                    if (player.bestCards != null && player.bestCards.Bytes.Length > 4)
                    {
                        StartCoroutine(ShowEfectCardFinish(this.playerView[0].playerCard, player.bestCards.Bytes, this.playerView[0], this.playerView[0].player.playerCards));
                        yield return new WaitForSeconds(2f);
                    }
                }
            }

        }
        foreach (PlayerWinPoker player in model.data.players)
        {
            PlayerViewTLMN p = FindPlayerView(player.userName);
            if (p != null)
            {
                p.ShowMoneyExchange(player.moneyExchange);
                p.SetShowEfectFinish(player.moneyExchange);
                // Players with a positive moneyExchange are treated as winners and reparented
                // under objFinish at sibling index 1. The win sound plays only for the local user.
                if (player.moneyExchange > 0)
                {
                    p.ShowTextResultPoker(9);
                    p.transform.SetParent(objFinish.transform);
                    p.transform.SetSiblingIndex(1);
                    if (player.userName.Equals(Singleton<GameManager>.Instance.userInfo.username) && p.efectWin != null)
                    {
                        p.SetEfectFinishMy(true);
                        p.imgTextResult.gameObject.SetActive(false);
                        AudioManager.Instance.PlaySound(AudioManager.SoundEfectCard.WIN);
                    }
                }
                else if (player.userName.Equals(Singleton<GameManager>.Instance.userInfo.username))
                {
                    p.SetEfectFinishMy(false);
                    p.imgTextResult.gameObject.SetActive(false);
                }
            }
        }
        // The tint is parsed as white and applied to every shown card background.
        Color myColor = new Color();
        ColorUtility.TryParseHtmlString("#FFFFFF", out myColor);
        foreach (PlayerWinPoker player in model.data.players)
        {
            if (player.userName != null)
            {
                PlayerViewTLMN playerView = FindPlayerView(player.userName);
                if (playerView != null && playerView.playerCard != null)
                {
                    foreach (CardTexture card in playerView.playerCard)
                    {
                        card.backgroundCard.GetComponent<Image>().color = myColor;
                    }
                }
            }
        }
        
        // The clear runs 5 s later, through ClearAllWheneStartGame.
        objFinish.transform.FindChild("bg_transparent").gameObject.SetActive(true);
        StartCoroutine(ClearAllWheneStartGame(5));
    }

    /// <summary>
    /// Reverses Awake's registration and subscription, and also clears the manager's player list.
    /// </summary>
    public override void OnDestroy()
    {
        MVC.entrance.gate.Gate.instance.removeMediator((uint)eMediatorType.GAME_PLAY);
        GamePlayBase<GamePlayLiengManager>.Instance.ClearPlayersInGame();
        ManagerSingleton<EventDispatcher>.Instance.EventDialogConfirm -= OnDialogConfirm;
    }

    /// <summary>
    /// Finds the seated player with the same username and returns that seat to its empty state with
    /// the invite button. It hides every result, dealer and bet marker, and clears the card list.
    /// </summary>
    public override void RemoveSlot(IPlayer player)
    {
        for (int i = 0; i < playerView.Length; i++)
        {
            if (playerView[i].btnInfo.isActiveAndEnabled)
            {
                if (playerView[i].player.playerInfo.username == player.playerInfo.username)
                {
                    PlayerViewTLMN playerView2 = playerView[i];
                    playerView2.btnInfo.gameObject.SetActive(false);
                    playerView2.btnInvite.gameObject.SetActive(true);
                    playerView2.imgFinishMoney.gameObject.SetActive(false);
                    playerView2.EnablePlayerCard(false);
                    playerView2.player.playerCards.Clear();
                    playerView2.resultFinish.gameObject.SetActive(false);
                    playerView2.imgTextResult.gameObject.SetActive(false);
                    playerView2.lblResult.transform.parent.gameObject.SetActive(false);
                    playerView2.imgDealer.gameObject.SetActive(false);
                    playerView2.imgBorderWin.gameObject.SetActive(false);
                    playerView2.imgBet.gameObject.SetActive(false);
                    if (playerView2.imgMyFinish != null)
                    {
                        playerView2.imgMyFinish.gameObject.SetActive(false);
                    }
                    playerView2.PlayerUp();
                    AudioManager.Instance.PlaySound(AudioManager.SoundEfectCard.PLAYER_LEAVE_ROOM);
                }
            }
        }
    }
    /// <summary>
    /// Starts the countdown for the player whose turn it is and stops it for everyone else.
    /// Milliseconds become whole seconds, so 15500 ms gives 15. Only for the local user does it
    /// play the turn sound, show the allowed buttons and store the min and max bet.
    /// </summary>
    public override void ChangeTurn(ChangeTurnModel model)
    {
        foreach (PlayerViewTLMN player in playerView)
        {
            if (player.btnInfo.isActiveAndEnabled)
            {
                if (player.player.playerInfo.username.Equals(model.data.userName))
                {
                    player.player.inTurn = true;
                    player.StartCountDown((int)System.TimeSpan.FromMilliseconds(model.data.time).TotalSeconds, 0);
                    if (Singleton<GameManager>.Instance.userInfo.username.Equals(model.data.userName))
                    {
                        AudioManager.Instance.PlaySound(AudioManager.SoundEfectCard.TURN_START);
                        CheckShowButton(model.data.allowedActions.Bytes);
                        maxMoneyBet = model.data.maxBetting;
                        minMoneyBet = model.data.minBetting;
                    }
                }
                else
                {
                    player.StopCountDown();
                }
            }
        }
    }

    /// <summary>
    /// Starts the base clear as its own coroutine, then after the same delay resets the pot to zero
    /// and hides each active player's result label.
    /// </summary>
    public override IEnumerator ClearAllWheneStartGame(float _time)
    {
        StartCoroutine(base.ClearAllWheneStartGame(_time));
        yield return new WaitForSeconds(_time);
        txtTotalMoney.text = "0";
        totalBetting = 0;
        foreach (PlayerViewTLMN player in GetPlayerActive())
        {
            player.ShowWin(3);
            player.lblResult.transform.parent.gameObject.SetActive(false);
        }
    }
}

/// <summary>
/// Classifies a set of card IDs into a Chi category. It keeps in bobaiChi the cards that form that
/// category, and those cards break ties in SoSanh2Chi.
/// </summary>
public class ChiMauBinh
{
    /// <summary>
    /// Holds the caller's array, not a copy. GetResult sorts it in place and may add 52 to aces, so
    /// the caller sees those changes.
    /// </summary>
    public byte[] cardIDs;
    /// <summary>
    /// GetResult returns a category but does not store it here, so the caller must assign result on
    /// both hands before calling SoSanh2Chi.
    /// </summary>
    public Chi result;
    /// <summary>
    /// Set by XacDinhSanh before its length check, so a consecutive run shorter than 5 sets this
    /// flag while the method still returns false.
    /// </summary>
    public bool sanh;
    /// <summary>
    /// Set whenever every suit matches, even for fewer than 5 cards, although XacDinhCungChat then
    /// returns false.
    /// </summary>
    public bool cungChat;
    public List<byte> bobaiChi;
    /// <summary>
    /// bobaiChi starts as a separate list copied from the same numbers.
    /// </summary>
    public ChiMauBinh(byte[] numbers)
    {
        this.cardIDs = numbers;
        bobaiChi = new List<byte>(numbers);
    }
    /// <summary>
    /// Leaves cardIDs and bobaiChi null; both must be filled before GetResult.
    /// </summary>
    public ChiMauBinh()
    {
    }

    /// <summary>
    /// Checks for a flush first (card order does not matter), then sorts and checks for a straight.
    /// If there is no straight, it lifts aces to rank 13 and tries again, which catches A-K-Q-J-10.
    /// For example, IDs 0,36,40,44,48 have ranks 0,9,10,11,12 and fail; after lifting,
    /// 36,40,44,48,52 have ranks 9 to 13 and pass. Lifted aces stay lifted for the flush and pair
    /// checks, so aces count highest there.
    /// </summary>
    public Chi GetResult()
    {
        bool dkcc = XacDinhCungChat();

        System.Array.Sort(cardIDs);
        bool dksanh = XacDinhSanh();
        if (dksanh)
        {
            if (dkcc && cardIDs.Length == 5)
            {
                return Chi.ThungPhaSanh;
            }
            else
            {
                return Chi.Sanh;
            }
        }

        // A-2-3-4-5 (IDs 0,4,8,12,16, ranks 0 to 4) already passes on the first sort, so lifting
        // only matters for the high-ace straight.
        bool coAt = SetLaiGiaTriChoAt();
        if (coAt)
        {
            System.Array.Sort(cardIDs);
            dksanh = XacDinhSanh();
            if (dksanh)
            {
                if (dkcc)
                {
                    return Chi.ThungPhaSanh;
                }
                else
                {
                    return Chi.Sanh;
                }
            }
        }

        if (dkcc)
        {
            bobaiChi = new List<byte>(cardIDs);
            bobaiChi.Sort();
            return Chi.Thung;
        }

        // Emptied so that XacDinhSoLanBangNhau rebuilds it with only the matched cards.
        bobaiChi.Clear();
        return XacDinhLoaiKhac(0);
    }

    //Xác định các quân bài cùng chất
    public bool XacDinhCungChat()
    {
        // Compares each card's suit with the first card's suit. The flag is set for any length,
        // but true is returned only for 5 or more cards.
        int demchat = (int)(cardIDs[0]) % 4;
        for (int i = 1; i < cardIDs.Length; i++)
        {
            if (demchat != cardIDs[i] % 4)
            {
                return false;
            }
        }

        cungChat = true;
        if (cardIDs.Length < 5)
        {
            return false;
        }
        return true;
    }

    public bool XacDinhSanh()
    {
        // Needs cardIDs sorted. Each card's rank must be exactly its distance from the first card,
        // so ranks 3,4,5,6,7 give differences 1 to 4. Any pair repeats a difference and fails.
        int i = 0;
        bool dkSanh = true;
        for (int j = i + 1; j < cardIDs.Length; j++)
        {
            if (SoSanh(cardIDs[i], cardIDs[j]) != j - i)
            {
                dkSanh = false;
            }
        }
        sanh = dkSanh;
        if (cardIDs.Length < 5)
        {
            dkSanh = false;
        }
        if (dkSanh)
        {
            bobaiChi = new List<byte>(cardIDs);
            bobaiChi.Sort();
        }
        return dkSanh;
    }
    /// <summary>
    /// So sánh hai quân bài thông thường.
    /// </summary>
    public int SoSanh(byte num1, byte num2)
    {
        // Returns the rank gap from num1 to num2; for example, IDs 5 and 13 give 3 - 1 = 2.
        int rank2 = num2 / 4;
        int rank1 = num1 / 4;
        return rank2 - rank1;
    }

    /// <summary>
    /// Xem mảng đó có quân át hay chưa, nếu có thì chuyển thành đủ 14 điểm.
    /// </summary>
    public bool SetLaiGiaTriChoAt()
    {
        // IDs 0 to 3 are rank 0. Adding 52 moves them to 52 to 55, which is rank 13, and keeps the
        // suit because 52 % 4 is 0.
        bool coAt = false;
        for (int i = 0; i < cardIDs.Length; i++)
        {
            if (cardIDs[i] < 4)//Nếu có quân át
            {
                coAt = true;
                cardIDs[i] += 52;//Chuyển giá trị át về (A) = 14
            }
        }
        return coAt;
    }

    /// <summary>
    /// Walks the sorted cards from index. It counts equal ranks that follow and branches on that
    /// count: 0 moves on, 1 is a pair, 2 is three of a kind, 3 is four of a kind. For example,
    /// ranks 2,2,5,5,9 give 1 at index 0 and 1 at index 2, so the hand is Thu. Ranks 2,2,5,7,9 give
    /// 1, then 0, then 0, so the hand is Doi.
    /// </summary>
    public Chi XacDinhLoaiKhac(int index)
    {
        if (index >= cardIDs.Length)
        {
            return Chi.MauThau;
        }
        int lanlap1 = XacDinhSoLanBangNhau(index);
        switch (lanlap1)
        {
            case 0:
                {
                    return XacDinhLoaiKhac(index + 1);
                }
            case 1:
                {
                    // After a pair at index, index+2 is the next different rank. A second pair
                    // there makes Thu, and a triple there (2,2,5,5,5) makes CuLu.
                    int lanlap2 = XacDinhSoLanBangNhau(index + 2);
                    switch (lanlap2)
                    {
                        case 0:
                            {
                                // Ranks 2,2,5,8,8 skip the lone 5 and find the second pair at
                                // index+3.
                                int lanlap3 = XacDinhSoLanBangNhau(index + 3);
                                if (lanlap3 == 1)
                                {
                                    return Chi.Thu;
                                }
                                else
                                {
                                    return Chi.Doi;
                                }
                            }
                        case 1:
                            {
                                return Chi.Thu;
                            }
                        case 2:
                            {
                                return Chi.CuLu;
                            }
                        default:
                            {
                                return Chi.MauThau;
                            }
                    }
                }
            case 2:
                {
                    if (XacDinhSoLanBangNhau(index + 3) != 0)
                    {
                        // For ranks 2,2,2,5,5 bobaiChi holds the triple first, so it is reversed
                        // to put the triple at the end, where SoSanh2Chi starts comparing. The
                        // pair-then-triple path already adds the triple last.
                        bobaiChi.Reverse();
                        return Chi.CuLu;
                    }
                    else
                    {
                        return Chi.Sam;
                    }
                }
            case 3:
                {
                    return Chi.TuQuy;
                }
            default:
                {
                    return Chi.MauThau;
                }
        }
    }

    /// <summary>
    /// Counts the cards right after index with the same rank, stopping at the first different one,
    /// so the cards must be sorted. Matched cards are added to bobaiChi once each. An index at or
    /// past the last card returns 0.
    /// </summary>
    public int XacDinhSoLanBangNhau(int index)
    {
        int lanlap = 0;
        for (int i = index + 1; i < cardIDs.Length; i++)
        {
            if (SoSanh(cardIDs[index], cardIDs[i]) == 0)
            {
                lanlap++;
                if (!bobaiChi.Contains(cardIDs[index]))
                {
                    bobaiChi.Add(cardIDs[index]);
                }
                if (!bobaiChi.Contains(cardIDs[i]))
                {
                    bobaiChi.Add(cardIDs[i]);
                }
            }
            else
            {
                break;
            }
        }
        return lanlap;
    }


    /// <summary>
    /// Hàm so sánh 2 chi với nhau. Khác loại bài thì xét loại cao hơn.
    /// Cùng loại thì so sánh các quân bài của bộ bài chi từ cao xuống thấp,
    /// bằng nhau nữa thì so sánh từng quân bài tương ứng với nhau.
    /// </summary>
    public bool SoSanh2Chi(ChiMauBinh other)
    {
        // Different categories compare by Chi's declared order. The same category compares
        // bobaiChi ranks from the last entry down, using the same index in both lists, then
        // compares all cards from highest down. A full tie returns true, so this hand counts as
        // not losing.
        if (result == other.result)
        {
            for (int i = other.bobaiChi.Count - 1; i >= 0; i--)
            {
                if (bobaiChi[i] / 4 != other.bobaiChi[i] / 4)
                {
                    return bobaiChi[i] / 4 > other.bobaiChi[i] / 4;
                }
            }
            int number1 = cardIDs.Length;
            int number2 = other.cardIDs.Length;
            // Aligns the two arrays from their top ends, so a 3-card hand is compared with the top
            // three cards of a 5-card hand.
            int j = number1 - 1;
            for (int i = number2 - 1; i >= 0; i--)
            {
                if (cardIDs[j] / 4 != other.cardIDs[i] / 4)
                {
                    return cardIDs[j] / 4 > other.cardIDs[i] / 4;
                }
                j--;
            }
        }
        else
        {
            return result > other.result;
        }
        return true;
    }
}
