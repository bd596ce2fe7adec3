/*
 * Drives the card-game table on screen. A mediator is registered in Awake, and incoming
 * server-driven calls (room update, phase start, dealing, results, players joining and leaving)
 * become changes to slots, buttons, the bet slider and card animations. Bets and draw requests go
 * back out through GamePlayBaCayManager. Player slots live in playerView and are found by username
 * only among slots whose info button is active, so AddSlot must show a slot before other calls can
 * reach it. The slider holds an index into lstBetting, so HandUpdateGame must fill that list
 * before the slider moves.
 */
using MVC.entrance.gate;
using MVC.interfaces;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GamePlayBaCayView : MonoBehaviour
{
    #region UI

    /// <summary>
    /// Seats indexed from zero. NanBai, LatBai, HaBai and the reveal buttons act only on element 0,
    /// and AddSlot maps a player's mSide to index mSide - 1.
    /// </summary>
    public PlayerViewBaCay[] playerView;
    public GameObject centerPort;
    public GameObject cardPrefab;
    public Button btnNanBai;
    public Button btnLatBai;
    public Button btnBocBai;
    public Button btnDatCuoc;
    public Image imgCountDown;
    GameObject ui_chat;
    public Text singleChat;
    public Button btnChat;

    /// <summary>
    /// Full length of the current countdown in seconds. It is the divisor for the ring's fill ratio
    /// in Update.
    /// </summary>
    float timeCountDown;
    /// <summary>
    /// Seconds left on the countdown. Update only ticks while this is above zero, so StopCountDown
    /// sets it to 0 to halt the ring.
    /// </summary>
    float currentCdTime;
    public Text lblBetroom, lblRoomID;
    public Slider sldBetting; //Thanh van tien dat cuoc
    public Text lblMinBet;
    public Text lblMaxBet;
    public Text lblBet;
    /// <summary>
    /// Copy of the server's allowed bet values in server order. The slider value is used as an
    /// index into this list.
    /// </summary>
    public List<long> lstBetting;
    /// <summary>
    /// Amount sent by DatCuoc and by DelayBetting's automatic send. It is reset to the first
    /// allowed value on each room update.
    /// </summary>
    long betting;
    public GameObject msgMessage;
    public CardTexture cardBoc;
    /// <summary>
    /// Only UpdateUserInfo calls whose currency equals this value change a seat's money text.
    /// HandUpdateGame replaces it with the room's currency.
    /// </summary>
    public string currency = "IP";

    #endregion UI

    #region Init

    private void Awake()
    {
        // Mediator registration happens here, before Start. Listeners are wired here too, so
        // buttons work from the first frame.
        Utility.ChangeFrontInObject(this.gameObject);
        Gate.instance.registerMediator(new GameplayBaCayMediator(this));
        btnNanBai.onClick.AddListener(() => NanBai());
        btnLatBai.onClick.AddListener(() => LatBai());
        btnBocBai.onClick.AddListener(() => BocBai());
        btnDatCuoc.onClick.AddListener(() => DatCuoc());
        // The bet button stays non-interactable until ShowBetting(true) runs in the betting phase.
        // UpdateMaster only makes it visible.
        btnDatCuoc.interactable = false;  //set mac dinh ko the dat cuoc
        sldBetting.onValueChanged.AddListener(OnValuchange); //ham on value change tu unity
        btnChat.onClick.AddListener(() => OnShowChat()); //Mo chat UI
        // Chat UI is built once here. OnShowChat depends on ui_chat being set.
        CreatChatUI();
        lblRoomID.text = GameManager.Instance.room.Id.ToString();
    }

    protected virtual void OnDestroy()
    {
        // Unsubscribes the handler that Start added. Without this, the dispatcher would keep
        // calling into a destroyed view.
        ManagerSingleton<EventDispatcher>.Instance.EventDialogConfirm -= OnDialogConfirm;
        Gate.instance.removeMediator(4);
        GamePlayBase<GamePlayBaCayManager>.Instance.ClearPlayersInGame();
    }

    void Start()
    {
        // Subscribed in Start and removed in OnDestroy, so Escape or quit dialogs confirmed before
        // Start runs are not handled here.
        ManagerSingleton<EventDispatcher>.Instance.EventDialogConfirm += OnDialogConfirm;
    }

    #endregion Init

    public void BocBai() //bốc cái FE send lên BE
    {
        // The button hides as soon as the request is sent, so the draw cannot be sent twice.
        // HandBocCai shows it again only for the local player.
        GamePlayBase<GamePlayBaCayManager>.Instance.SendBocCai();
        btnBocBai.gameObject.SetActive(false);
    }

    public void HandBocCai(string userName) // Handler bốc cái
    {
        PlayerViewBaCay playerView = FindPlayerView(userName);
        // Shows the draw button only when the named user sits in an active slot and is the
        // logged-in user.
        if (playerView != null && playerView.player != null && playerView.player.playerInfo.username == GameManager.Instance.userInfo.username)
        {
            btnBocBai.gameObject.SetActive(true);
        }
    }

    public IEnumerator ViewCardBocCai(byte cardId)
    {
        cardBoc.gameObject.SetActive(true);
        cardBoc.SetCard(cardId);
        yield return new WaitForSeconds(3);
        // Checked after the 3-second wait because the view can be destroyed during the coroutine.
        // Unity's null test is true for destroyed objects.
        if (cardBoc != null)
        {
            cardBoc.gameObject.SetActive(false);
        }
    }

    public void HandUpdateGame(UpdateGameModel model)  //Data đc trả về
    {
        lstBetting = new List<long>(model.bettingValues);  //để add list betting ra
        sldBetting.minValue = 0;
        // The slider runs over indices, not amounts. For example, bettingValues {100, 200, 500}
        // gives range 0..2, and OnValuchange turns index 1 into 200.
        sldBetting.maxValue = model.bettingValues.Length - 1;   //mảng model bắt đầu từ 0
        betting = model.bettingValues[0];

        lblMinBet.text = Utility.Convert.ChipToK(model.bettingValues[0].ToString()); //Text hiển thị số tiền đặt cuộc nhỏ nhất
        lblMaxBet.text = Utility.Convert.ChipToK(model.bettingValues[model.bettingValues.Length - 1].ToString());
        lblBetroom.text = Utility.Convert.Chip(GameManager.Instance.betRoom.ToString());
        lblBet.text = Utility.Convert.ChipToK(model.bettingValues[0].ToString()); //cập nhật lại bet, khi vào phòng là min
        // With gameType 1 the slider stays locked at its minimum, so the bet remains
        // bettingValues[0].
        if (model.gameType == 1) //kiểu 1 ăn hết thì k đc trượt thanh đặt cược
        {
            sldBetting.interactable = false;
        }
        currency = model.currency;
    }

    public void OnValuchange(float value)
    {
        //value là giá trị thanh trượt, betting bằng giá trị tương ứng với index của list khi thanh trượt
        betting = lstBetting[(int)value];
        lblBet.text = Utility.Convert.ChipToK(betting);
    }

    protected virtual void OnDialogConfirm(eDialogSureType type)
    {
        // Both the quit-room dialog and the Escape quit dialog end in the same QUIT_ROOM
        // notification.
        if (type == eDialogSureType.eQuitRoom)
        {
            Gate.instance.sendNotification((uint)GameplayBaCayNotification.QUIT_ROOM);
        }
        if (type == eDialogSureType.eQuit)
        {
            Gate.instance.sendNotification((uint)GameplayBaCayNotification.QUIT_ROOM);
        }
    }

    #region PlayerInformation

    public void StartCountDown(int cdTime, int remainTime = 0)
    {
        if (!imgCountDown.IsActive())
        {
            imgCountDown.gameObject.SetActive(true);
        }
        timeCountDown = cdTime;
        // remainTime 0 means a full countdown. For example, cdTime 10 with remainTime 4 starts the
        // ring at 4 seconds and 0.4 fill.
        currentCdTime = remainTime == 0 ? timeCountDown : remainTime;
    }

    public void StopCountDown()
    {
        imgCountDown.gameObject.SetActive(false);
        currentCdTime = 0;
    }

    public void UpdateUserInfo(string str, string str2, string currency)
    {
        // The first argument is the username and the second is the money value. Updates in another
        // currency are ignored.
        if (this.currency.Equals(currency))
        {
            PlayerViewBaCay view = FindPlayerView(str);
            if (view != null)
            {
                view.txtMoney.text = Utility.Convert.ChipToK(str2);
            }
        }
    }

    public void AddSlot(IPlayer player)
    {
        if (player != null)
        {
            // Seat sides are 1-based: mSide 1 fills playerView[0]. Storing the BaCay slot in a
            // PlayerViewTLMN variable compiles, so PlayerViewBaCay converts to that type.
            PlayerViewTLMN viewTLMN = playerView[(int)player.mSide - 1];
            viewTLMN.btnInfo.gameObject.SetActive(true);
            if (viewTLMN.btnInvite != null)
            {
                viewTLMN.btnInvite.gameObject.SetActive(false);
            }
            viewTLMN.SetData(player);
            // Master markers are only refreshed when the arriving player is the master. A
            // non-master join leaves them as they are.
            if (player.isMaster)
            {
                UpdateMaster(player);
            }
            lblBetroom.text = Utility.Convert.Chip(GameManager.Instance.betRoom);

            Singleton<AudioManager>.Instance.PlaySound(AudioManager.SoundEfectCard.PLAYER_JOIN_ROOM); //play sound
        }
    }

    public void UpdateMaster(IPlayer player)
    {
        if (player != null)
        {
            foreach (PlayerViewBaCay playerViewBaCay in this.playerView)
            {
                // Only seated slots are touched. Empty slots keep whatever master marker they
                // already had.
                if (playerViewBaCay.btnInfo.isActiveAndEnabled)
                {
                    if (playerViewBaCay.player != null && playerViewBaCay.player.playerInfo.username == player.playerInfo.username)
                    {
                        playerViewBaCay.master.SetActive(true);
                    }
                    else
                    {
                        playerViewBaCay.master.SetActive(false);
                    }
                }
            }

            // The local master cannot choose a stake, so the slider is pinned to the first value
            // and locked. Anyone else gets the slider and a visible bet button.
            if (player.playerInfo.username == GameManager.Instance.userInfo.username) //nếu là user, bắt ăn tiền từ user nên set slot ăn tiền về min
            {
                sldBetting.value = sldBetting.minValue;
                sldBetting.interactable = false;
            }
            else
            {
                sldBetting.interactable = true;  //thằng k ăn tiền thì đc quyền kéo
                btnDatCuoc.gameObject.SetActive(true);           // hiển thị nut đặt cược
            }
        }
    }

    public void HandBanker(string userName)
    {
        // Same marker update as UpdateMaster, but keyed by username. When another user becomes
        // banker, the local slider is not unlocked.
        PlayerViewBaCay playerView = FindPlayerView(userName);
        if (playerView != null)
        {
            foreach (PlayerViewBaCay otherPlayer in this.playerView)
            {
                if (otherPlayer.btnInfo.isActiveAndEnabled)
                {
                    if (otherPlayer.player != null && otherPlayer.player.playerInfo.username == playerView.player.playerInfo.username)
                    {
                        otherPlayer.master.SetActive(true);
                    }
                    else
                    {
                        otherPlayer.master.SetActive(false);
                    }
                }
            }

            if (userName == GameManager.Instance.userInfo.username) //đồng bộ chính xác khi thay đổi bàn
            {
                sldBetting.value = sldBetting.minValue;
                sldBetting.interactable = false;
            }
        }
    }

    private void Update()
    {
        // Posted on every frame regardless of game state.
        Gate.instance.sendNotification((uint)GamePlayNotification.REQUEST_ADD_COMMAND_TO_QUEUE);
        if (currentCdTime > 0)      //đếm ngược thời gian
        {
            currentCdTime -= Time.deltaTime;
            // Fill goes from 1 toward 0. For example, 10 total seconds with 2.5 left gives 0.25,
            // and the label shows 2.
            float fillAmount = currentCdTime / timeCountDown;

            imgCountDown.GetComponentInChildren<Text>().text = ((int)currentCdTime).ToString();
            imgCountDown.fillAmount = fillAmount;
            // The last frame can push the remaining time below zero. StopCountDown resets it to 0
            // and hides the ring.
            if (currentCdTime <= 0)
            {
                StopCountDown();
            }
        }

        // Escape only opens a confirmation. Leaving happens in OnDialogConfirm after the user
        // accepts.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            UIManager.Instance.ShowConfirm(eDialogSureType.eQuit, "Bạn thoát phòng khi đang chơi sẽ bị xử thua.\nBạn có chắc chắn muốn thoát");
        }
    }

    public void HandChangeTypeGame(byte type)  // Thoát nhà cái chuyển kiểu chơi
    {
        // Only type 1 is handled. The stake falls back to lstBetting[0], betting is disabled, and
        // master markers on active slots are hidden.
        if (type == 1)
        {
            UIManager.Instance.ShowMessage("Nhà cái thoát ra bàn bị chuyển sang kiểu chơi nhất ăn tất");
            sldBetting.value = sldBetting.minValue;        //tự trả về slide chọn tiền min
            ShowBetting(false);                             //ko cho chọn tiền
            lblBet.text = lstBetting[0].ToString();         // text tiền đặt cược = min
            foreach (PlayerViewBaCay child in playerView)   //Tắt cái mũ quý tộc game cũ ( kiểu chơi chắn)
            {
                if (child.gameObject.activeInHierarchy)
                {
                    child.master.gameObject.SetActive(false);
                }
            }
        }
    }

    public void RemoveSlot(IPlayer player)
    {
        if (player != null)
        {
            for (int i = 0; i < playerView.Length; i++)
            {
                // Matches by username among active slots. It clears that seat's card objects, win
                // display, master marker and bet chip, then shows the invite button in place of
                // the info button.
                if (playerView[i].btnInfo.isActiveAndEnabled && playerView[i].player != null && playerView[i].player.playerInfo.username == player.playerInfo.username)
                {
                    foreach (ICard card in playerView[i].player.playerCards)
                    {
                        Destroy(card.gameObj);
                    }
                    PlayerViewBaCay viewTLMN = playerView[i];
                    viewTLMN.DissibleWin();
                    viewTLMN.master.SetActive(false);
                    viewTLMN.btnInfo.gameObject.SetActive(false);
                    viewTLMN.btnInvite.gameObject.SetActive(true);
                    viewTLMN.tiencuoc.SetActive(false);
                }
            }

            // Plays whenever a non-null player is passed, even if no slot matched.
            Singleton<AudioManager>.Instance.PlaySound(AudioManager.SoundEfectCard.PLAYER_LEAVE_ROOM);// play sound
        }
    }

    public void ShowStartTime(long time, byte gamestate, string userName)
    {
        switch (gamestate)
        {
            // State 1 is betting. The time arrives in milliseconds. For example, 15500 gives a
            // 15-second ring (TotalSeconds is truncated by the cast) and a 15-second message
            // (integer division).
            case 1:
                StartCountDown((int)TimeSpan.FromMilliseconds(time).TotalSeconds);
                StartCoroutine(ShowMsg(time / 1000, "Đặt cược!"));

                PlayerViewBaCay playerView = FindPlayerView(GameManager.Instance.userInfo.username);
                // Betting opens only when the local player is seated and has no master marker.
                // DelayBetting then auto-sends after 8 seconds if the player has not bet.
                if (playerView != null && playerView.player != null && !playerView.master.activeSelf) // Kích hoạt panel đặt cược
                {
                    ShowBetting(true);
                    StartCoroutine(DelayBetting());
                }

                Singleton<AudioManager>.Instance.PlaySound(AudioManager.SoundEfectCard.TURN_START);
                break;

            // State 2 is the draw. The bet controls close, and the draw button appears only if
            // userName is the local player.
            case 2:
                StartCountDown((int)TimeSpan.FromMilliseconds(time).TotalSeconds);
                StartCoroutine(ShowMsg(time / 1000, "Bốc cái!"));       //Hiển thị text cho người chơi biết trạng thái game, dựa theo state trả về từ BE
                HandBocCai(userName);           //hiển thị nút bốc cái hàm này đủ điều kiện mới được xài
                ShowBetting(false);
                break;

            // States 4 and 5 only restart the ring. Any other state value does nothing.
            case 4:
            case 5:
                StartCountDown((int)TimeSpan.FromMilliseconds(time).TotalSeconds);
                break;
        }
    }

    private void ShowBetting(bool isBool)
    {
        sldBetting.interactable = isBool;
        btnDatCuoc.interactable = isBool;
        btnDatCuoc.gameObject.SetActive(isBool);
    }

    public void DatCuoc()
    {
        // Disabling first makes DelayBetting's interactable check fail, so one bet cannot be sent
        // twice.
        ShowBetting(false);     // không hiện slide thanh trượt nữa trong lúc single cuoc
        GamePlayBase<GamePlayBaCayManager>.Instance.SendBetting(GameManager.Instance.bettingtype, betting);
    }

    public void ShowPlayerBetting(string username, long bet)
    {
        foreach (PlayerViewBaCay playerView in this.playerView)
        {
            // Stops at the first matching seat. A username that is not seated shows nothing.
            if (playerView.btnInfo.isActiveAndEnabled && playerView.player != null && playerView.player.playerInfo.username.Equals(username))
            {
                playerView.tiencuoc.SetActive(true);
                playerView.txtTienCuoc.text = Utility.Convert.ChipToK(bet);
                break;
            }
        }
    }

    public IEnumerator DelayBetting()
    {
        yield return new WaitForSeconds(8);
        // Still interactable means the player never pressed the bet button. The current slider
        // amount is sent for them, and the controls close.
        if (btnDatCuoc.IsInteractable())
        {
            GamePlayBase<GamePlayBaCayManager>.Instance.SendBetting(GameManager.Instance.bettingtype, betting);
            ShowBetting(false);
        }
    }

    /// <summary>
    /// The delay is in seconds. ShowStartTime passes the phase time divided by 1000.
    /// </summary>
    public IEnumerator ShowMsg(float delay, string msg)
    {
        msgMessage.gameObject.SetActive(true);
        msgMessage.GetComponentInChildren<Text>().text = msg;
        yield return new WaitForSeconds(delay);
        msgMessage.gameObject.SetActive(false);
    }

    #endregion PlayerInformation

    #region Game

    public IEnumerator DrawCard()  // chia bài cho mỗi người chơi
    {
        // Old card objects of seated players are destroyed first. The same playerCards lists are
        // instanced again below, so they must already hold the new hand. The score panel and win
        // display are only hidden for seats whose list has cards.
        foreach (PlayerViewBaCay player in GetPlayerActive())
        {
            if (player.player != null)
            {
                player.player.inTurn = false;
                foreach (ICard card in player.player.playerCards)
                {
                    player.txtScore.transform.parent.gameObject.SetActive(false);
                    player.DissibleWin();
                    if (card.gameObj != null)
                    {
                        card.gameObj.SetActive(false);
                        Destroy(card.gameObj);
                    }
                }
            }
        }

        // One-second pause before the new cards appear.
        yield return new WaitForSeconds(1);

        msgMessage.gameObject.SetActive(false);
        if (btnBocBai.gameObject.activeSelf)
        {
            btnBocBai.gameObject.SetActive(false);
        }

        for (int i = 0; i < playerView.Length; i++)
        {
            if (playerView[i].btnInfo.gameObject.activeInHierarchy && playerView[i].player != null)
            {
                for (int j = 0; j < playerView[i].player.playerCards.Count; j++)
                {
                    // Each card spawns at the table centre at half scale, turned 180° around Y.
                    playerView[i].player.playerCards[j].OnInstanceCard(cardPrefab, playerView[i].transform,
                        centerPort.transform.position,
                        new Vector3(0.5f, 0.5f, 0.5f),
                        Quaternion.Euler(0, 180, 0));
                    playerView[i].player.playerCards[j].gameObj.GetComponent<CardTexture>().DisibleClickCard = false;
                    // Cards fly to the seat's port over one second, each 0.1 s after the one
                    // before it. The last argument and SetSiblingIndex(j) keep draw order in the
                    // hierarchy.
                    playerView[i].player.playerCards[j].OnMoveCard(playerView[i].transform,
                        playerView[i].portCard.transform.position,
                        1,
                        .1f * j,
                        j);
                    playerView[i].player.playerCards[j].gameObj.transform.SetSiblingIndex(j);
                    if (!playerView[i].player.playerInfo.username.Equals(GameManager.Instance.userInfo.username))
                    {
                        // Only the local player's cards stay large. Other seats get cards at 0.3
                        // scale.
                        playerView[i].player.playerCards[j].gameObj.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
                    }
                }
            }
        }

        Singleton<AudioManager>.Instance.PlaySound(AudioManager.SoundEfectCard.BAI_CHIA);//play sound

        // The reveal buttons are shown by scaling to 1 after a 1-second delay, not by activation.
        // HideButton scales them back to 0, and HaBai reads that scale.
        if (playerView[0].btnInfo.gameObject.activeInHierarchy)
        {
            iTween.ScaleTo(btnLatBai.gameObject, iTween.Hash("scale", new Vector3(1, 1, 1), "time", 0, "delay", 1f));
            iTween.ScaleTo(btnNanBai.gameObject, iTween.Hash("scale", new Vector3(1, 1, 1), "time", 0, "delay", 1f));
        }
    }

    public void NanBai()
    {
        if (playerView[0].player != null)
        {
            for (int i = 0; i < playerView[0].player.playerCards.Count; i++)
            {
                // Every card first jumps to the first down slot, then moves out to its own slot.
                playerView[0].player.playerCards[i].gameObj.transform.position = playerView[0].down_cards[0].transform.position;
                // Each card takes two seconds, with delay i * 2, so cards open one after another
                // at 0, 2 and 4 seconds for a three-card hand.
                playerView[0].player.playerCards[i].OnMoveCard(playerView[0].transform,
                    playerView[0].down_cards[i].transform.position,
                    2,
                    i * 2,
                    playerView[0].player.playerCards[i].cardId);
                playerView[0].player.playerCards[i].RotateCard(
                    playerView[0].down_cards[i].transform.position,
                    2,
                    i * 2,
                    playerView[0].player.playerCards[i].cardId);
            }
            playerView[0].ShowScore(5, playerView[0].player.point);
            HideButton();
        }
    }

    public void LatBai()
    {
        if (playerView[0].player != null)
        {
            for (int i = 0; i < playerView[0].player.playerCards.Count; i++)
            {
                // Cards beyond the number of down_cards slots are left where they are.
                if (i < playerView[0].down_cards.Length)
                {
                    // Same path as NanBai, but with zero duration and zero delay, so all cards
                    // open at once.
                    playerView[0].player.playerCards[i].gameObj.transform.position = this.playerView[0].down_cards[0].transform.position;
                    playerView[0].player.playerCards[i].OnMoveCard(playerView[0].transform,
                        playerView[0].down_cards[i].transform.position,
                        0,
                        0,
                        playerView[0].player.playerCards[i].cardId);
                    playerView[0].player.playerCards[i].RotateCard(
                        playerView[0].down_cards[i].transform.position,
                        0,
                        0,
                        playerView[0].player.playerCards[i].cardId);
                }
            }
            playerView[0].ShowScore(0, playerView[0].player.point);
            HideButton();
        }
    }

    public void HaBai()
    {
        // A scale of 1 on the reveal button means the cards were just dealt and are not yet
        // revealed. In that case the shrink waits 2 seconds; otherwise it is immediate.
        if (btnLatBai.gameObject.transform.localScale.x == 1)
        {
            iTween.ScaleTo(playerView[0].transform.FindChild("Card").gameObject, iTween.Hash("scale", new Vector3(0.8f, 0.8f, 0.8f), "time", 0, "delay", 2));
        }
        else
        {
            iTween.ScaleTo(playerView[0].transform.FindChild("Card").gameObject, iTween.Hash("scale", new Vector3(0.8f, 0.8f, 0.8f), "time", 0));
        }
    }

    public void RestartGame()
    {
        HideButton();
        // Same cleanup as DrawCard. It also empties each seat's card list and hides its bet chip,
        // ready for the next deal.
        foreach (PlayerViewBaCay player in GetPlayerActive())
        {
            if (player.player != null)
            {
                player.player.inTurn = false;
                foreach (ICard card in player.player.playerCards)
                {
                    player.txtScore.transform.parent.gameObject.SetActive(false);
                    player.DissibleWin();
                    if (card.gameObj != null)
                    {
                        card.gameObj.SetActive(false);
                        Destroy(card.gameObj);
                    }
                }
                player.player.playerCards.Clear();
                player.tiencuoc.SetActive(false);       //tắt tiền đặt cuộc sang ván mới
            }
        }
    }

    List<PlayerViewBaCay> GetPlayerActive()
    {
        List<PlayerViewBaCay> res = new List<PlayerViewBaCay>();
        for (int i = 0; i < playerView.Length; i++)
        {
            // A slot counts as seated when its info button's object is active in the hierarchy. A
            // player reference alone is not enough.
            if (playerView[i].btnInfo.gameObject.activeInHierarchy)
            {
                res.Add(playerView[i]);
            }
        }
        return res;
    }

    public void HandFinishView(FinishGamePlayBaCayModel model)
    {
        // Each result is matched to a seat by username. Result entries with no seated match are
        // skipped.
        foreach (PlayerHandBaCayModel result in model.players)
        {
            PlayerViewBaCay child = FindPlayerView(result.userName);
            // Any exception while showing one player's result is discarded, and the loop moves on
            // to the next result.
            try
            {
                if (child != null)
                {
                    child.ShowCard(0);
                    if (child.player != null)
                    {
                        for (int i = 0; i < child.player.playerCards.Count; i++)
                        {
                            // Each card turns to the face given by the result's hand bytes at the
                            // same index, over two seconds with no delay.
                            child.player.playerCards[i].RotateCard(child.down_cards[i].transform.position, 2, 0, result.hand.Bytes[i]);
                        }
                    }
                    child.ShowScore(1, result.point);
                    // moneyExchange is narrowed to int before display.
                    child.ShowWin((int)result.moneyExchange);
                }
            }
            catch (System.Exception)
            {
            }
        }
    }

    PlayerViewBaCay FindPlayerView(string username)
    {
        for (int i = 0; i < playerView.Length; i++)
        {
            // Returns the first active slot whose player has this username, or null. Slots that
            // are hidden but still hold a player are skipped.
            if (playerView[i].btnInfo.gameObject.activeInHierarchy &&
                playerView[i].player != null &&
                playerView[i].player.playerInfo.username == username)
            {
                return playerView[i];
            }
        }
        return null;
    }

    private void HideButton()
    {
        // Zero time makes both reveal buttons vanish instantly.
        iTween.ScaleTo(btnLatBai.gameObject, iTween.Hash("scale", new Vector3(0, 0, 0), "time", 0));
        iTween.ScaleTo(btnNanBai.gameObject, iTween.Hash("scale", new Vector3(0, 0, 0), "time", 0));
    }

    #endregion Game

    #region Chat
    private void CreatChatUI()
    {
        //khoi tạo ui_chat tu resouces
        GameObject ui_chatPrefab = Resources.Load("UI/Chat/ui_chat") as GameObject;
        // The chat object gets the single-chat text and the same playerView array this view uses,
        // so it can reach the seats.
        ui_chat = Instantiate(ui_chatPrefab);
        ui_chat.GetComponent<ChatView>().txtSingleChat = singleChat;
        ui_chat.GetComponent<ChatView>().player_views = playerView;
        OnShowChat();
    }

    public void OnShowChat()
    {
        // Only activates the chat. Nothing in this view hides it again.
        ui_chat.SetActive(true);
    }
    #endregion Chat
}
