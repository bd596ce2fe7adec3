/*
 * Drives the table screen of a card game: the pre-deal countdown, seat assignment, the dealing
 * animation, the per-turn action buttons, card moves between the hand, discard, taken and shown
 * piles, and the end-of-round results. Local button handlers check the player's state, hide the
 * action buttons, clear inTurn, record actionRequest and send a request through Gate. Public
 * response methods later animate the outcome, and OnSubmitFail reads actionRequest to bring the
 * right buttons back. playerViews[0] is read as the local seat, and fields such as cardDiscard,
 * numCardInStock, modelSent, canU and _canAnBai carry turn state between calls until OnClearState
 * resets them.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using Sfs2X.Util;
using MVC.entrance.gate;
using MVC.interfaces;


/// <summary>
/// A MonoBehaviour attached to the game canvas. Most methods dereference curPlayer and
/// curPlayerView without a null check, so they expect the first seat view to be a CurPlayerViewPhom
/// holding the local player. Seats are matched to players by comparing playerInfo.username, and
/// most lookups also skip views whose player is null or whose inGame flag is false.
/// </summary>
public class GamePlayPhomView : MonoBehaviour
{
    public Button btnStart;
    public Text txtTimeStart;
    public Text lbTitleStart;
    public GameObject timeStart;
    public GameObject centerPort;
    public GameObject cardPrefab;
    public GameObject slotCard;
    public GameObject arrowSlot;
    public GameObject testMode;
    public GameObject timerStart;
    /// <summary>
    /// Seat views. Index 0 is taken as the local player's seat, OnAddPlayer fills index mSide - 1,
    /// and GetNameBehind reads index 3 directly, so the array is expected to hold at least four
    /// views.
    /// </summary>
    public PlayerViewPhom[] playerViews;
    public Text lbIDRoom;
    public Text lbBetRoom;
    public Text lbTimeStart;
    public Text lbNumSlotCard;
    public Text lbChat;
    public Text lbRule;
    public Button btnXepLai;
    public Button btnBocBai;
    public Button btnDanhBai;
    public Button btnAnBai;
    public Button btnHaBai;
    public Button btnGuiBai;
    public Button btnU;
    public Button btnChat;
    public Button btnTestMode;
    /// <summary>
    /// Shown in place of the XepLai button while a hand card is selected; OnSwitchBtnXepLai keeps
    /// the two in opposite states.
    /// </summary>
    public GameObject clearCardClicked;
    public GameObject panelResult;
    private GameObject ui_chat;

    //Update States
    private float delayTimeStart = -1f;
    /// <summary>
    /// True while the start countdown is running. It decides whether OnUpdateMaster may show the
    /// start button and whether OnAddPlayer writes the waiting label on a newly seated player.
    /// </summary>
    private bool isDelayStartGame = false;
    /// <summary>
    /// Reset to 52 in Start, recomputed in OnDrawCard, copied from nNocCards on a restore or
    /// refresh, and decremented by one for each pick; SetTextSlotCard hides the stock once it
    /// reaches zero.
    /// </summary>
    private int numCardInStock = 52;                                        // Số quân bài còn trong nọc
    private float posYArrow;
    /// <summary>
    /// Cleared to PAT_None at the start of every OnTurn and in OnClearState. OnSubmitFail and
    /// OnSwitchBtnXepLai read it to decide which buttons to show again.
    /// </summary>
    private PhomActionType actionRequest = PhomActionType.PAT_None;        // Hành động người chơi request

    /// <summary>
    /// Entries the player may send to, copied from sendablePhomList in SetActiveGuiBai. Each entry
    /// pairs one of the local player's cards with a target userName and that target's cards;
    /// OnButtonGuiBai, OnRequestSentCard and SwitchCardSentCard search it, and OnClearState sets it
    /// back to null.
    /// </summary>
    public PlayerPhomModel[] modelSent;
    /// <summary>
    /// Flipped on every OnButtonXepLai call, so consecutive presses alternate the last argument
    /// given to ArrangeCardsOptimize.
    /// </summary>
    private bool _isSanhFirst = false;
    /// <summary>
    /// The most recent discarded card, from any seat. The take handlers move this same object into
    /// the taker's pile, and OnClearState drops it between rounds.
    /// </summary>
    private PhomCard cardDiscard = null;
    /// <summary>
    /// Set only by SetActiveAnBai and cleared at the start of each turn; OnSubmitFail and
    /// OnSwitchBtnXepLai use it to show the AnBai button again.
    /// </summary>
    private bool _canAnBai = false;
    /// <summary>
    /// Set by SetActiveU and cleared on each new turn, on every discard response and in
    /// OnClearState.
    /// </summary>
    private bool canU = false;

    //-----------------------------------------------------------------------------------------
    #region Init, Energy function

    private CurPlayerViewPhom curPlayerView
    {
        get
        {
            // The as cast yields null when the first seat view is not a CurPlayerViewPhom instead
            // of throwing.
            return playerViews[0] as CurPlayerViewPhom;
        }
    }

    private PlayerPhom curPlayer
    {
        get
        {
            // Returns null when there is no local seat view; curPlayer is also null when the
            // seated player is not a PlayerPhom.
            if (curPlayerView == null)
            {
                return null;
            }
            return curPlayerView.player as PlayerPhom;
        }
    }

    public bool canAnBai
    {
        get
        {
            return _canAnBai;
        }
    }

    /// <summary>
    /// Read-only view of the action the local player last requested, so outside code can see it
    /// without changing it.
    /// </summary>
    public PhomActionType ActionRequest
    {
        get
        {
            return actionRequest;
        }
    }

    void Awake()
    {
        // Renames the object to PhomUtils.NAME_PHOM_CANVAS; other code can then find the canvas by
        // that name.
        Utility.ChangeFrontInObject(this.gameObject);
        this.name = PhomUtils.NAME_PHOM_CANVAS;
        this.delayTimeStart = -1;
        // Registers a mediator built around this view under the PHOM command id; OnDestroy removes
        // it under the same id, so the two must keep matching.
        Gate.instance.registerMediator(new GamePlayPhomMediator(this, (uint)(CommandEnum.PHOM)));
        // Subscribes to dialog confirmations so the quit dialogs opened in Update can leave the
        // room; OnDestroy unsubscribes again so the dispatcher does not keep calling a destroyed
        // view.
        ManagerSingleton<EventDispatcher>.Instance.EventDialogConfirm += OnDialogConfirm;
    }

    // Use this for initialization
    void Start()
    {
        // Each button only forwards to its handler. The handlers do their own checks, such as the
        // inTurn guard, so a press at the wrong time is ignored or answered with an error message.
        btnStart.onClick.AddListener(() =>
        {
            this.OnButtonStart();
        });

        btnXepLai.onClick.AddListener(() =>
        {
            this.OnButtonXepLai();
        });

        btnDanhBai.onClick.AddListener(() =>
        {
            this.OnButtonDanhBai();
        });

        btnBocBai.onClick.AddListener(() =>
        {
            this.OnButtonBocBai();
        });

        btnAnBai.onClick.AddListener(() =>
        {
            this.OnButtonAnBai();
        });

        btnHaBai.onClick.AddListener(() =>
        {
            this.OnButtonHaBai();
        });

        btnGuiBai.onClick.AddListener(() =>
        {
            this.OnButtonGuiBai();
        });

        btnU.onClick.AddListener(() =>
        {
            this.OnButtonU();
        });

        btnTestMode.onClick.AddListener(() =>
        {
            this.OnTestMode();
        });

        btnChat.onClick.AddListener(() =>
        {
            this.OnShowChat();
        });

        // Builds the chat window before the buttons are hidden; CreatChatUI also opens it once
        // straight away.
        CreatChatUI();

        // The round starts with no action buttons, no selection button, and the draw stock and its
        // counter hidden until OnDrawCard or a restore shows them.
        DeactiveAllButtons();
        clearCardClicked.SetActive(false);
        lbNumSlotCard.gameObject.SetActive(false);
        slotCard.SetActive(false);
        // The stock itself also acts as a pick button. OnTurn removes all of its listeners and
        // SetActiveBocBai adds this handler back, so it only responds during the local player's
        // pick phase.
        slotCard.GetComponent<Button>().onClick.AddListener(() =>
        {
            this.OnButtonBocBai();
        });

        arrowSlot.SetActive(false);
        posYArrow = arrowSlot.transform.position.y;

        this.numCardInStock = 52;
        // Parks the arrow SPACE_Y_ARROW above the stock. The same position is set again in OnTurn,
        // OnClearState and at the start of every EffectBocBai cycle.
        arrowSlot.transform.position = new Vector3(slotCard.transform.position.x, slotCard.transform.position.y + PhomUtils.SPACE_Y_ARROW, 0);
    }

    // Update is called once per frame
    void Update()
    {
        // Sends the PHOM_COUNT_DOWN notification once per frame, whether or not a countdown is
        // running.
        Gate.instance.sendNotification((uint)(CommandEnum.PHOM_COUNT_DOWN));
        // Counts the start timer down by frame time. The label is truncated, so 4.98 s shows as "4
        // s"; when the value reaches zero or below, the countdown panel hides and isDelayStartGame
        // is cleared.
        if (delayTimeStart > 0)
        {
            delayTimeStart -= Time.deltaTime;
            txtTimeStart.gameObject.SetActive(true);
            txtTimeStart.text = ((int)delayTimeStart) + " s";
            if (delayTimeStart <= 0)
            {
                this.isDelayStartGame = false;
                timeStart.SetActive(false);
            }
        }
        // Escape opens the eQuit confirmation; when it is confirmed, OnDialogConfirm sends
        // ON_EXIT_ROOM.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            UIManager.Instance.ShowConfirm(eDialogSureType.eQuit, "Bạn thoát phòng khi đang chơi sẽ bị xử thua.\nBạn có chắc chắn muốn thoát");

        }
    }
    /// <summary>
    /// Cập nhật lại trạng thái của game (khi vào lại game)
    /// </summary>
    /// <param name="model"></param>
    public void OnUpdateGame(UpdateGamePhomModel model)
    {
        // Room id and bet come from the GameManager singleton, not from the model passed in.
        this.lbIDRoom.text = "Phòng: " + Singleton<GameManager>.Instance.room.Id.ToString();
        this.lbBetRoom.text = "Mức cược: " + Utility.Convert.Chip(Singleton<GameManager>.Instance.betRoom);

        // The default rule text is written first and then replaced when acceptUTron is set, so the
        // label never keeps the value from the previous room.
        lbRule.text = "Luật: Ù Thường";
        if (model.data.acceptUTron)
        {
            lbRule.text = "Luật: Ù Tròn";
        }

        // A room holding only one player shows the waiting message on top of whatever the
        // game-state branches below do.
        if (model.allData.players.Length == 1)
        {
            lbTitleStart.gameObject.SetActive(true);
            lbTitleStart.text = " Xin hãy đợi người chơi khác vào chiến nào. ";
        }
        // During play every seat is redrawn from the model first; players the model marks
        // SPP_Waiting are then shown as waiting, taken out of the round (inGame false) and have
        // inTurn cleared.
        if (model.data.GetGameState() == PhomGameState.PGS_PLAYING)
        {
            DrawGaming(model);
            foreach (PlayerPhomModel playerModel in model.allData.players)
            {
                for (int i = 0; i < this.playerViews.Length; i++)
                {
                    if (this.playerViews[i].player == null)
                        continue;

                    if (this.playerViews[i].player.playerInfo.username == playerModel.userName)
                    {
                        if (playerModel.GetState() == StatePlayerPhom.SPP_Waiting)
                        {
                            this.playerViews[i].SetTextState(" ĐANG ĐỢI", false);
                            this.playerViews[i].inGame = false;
                            this.playerViews[i].player.inTurn = false;

                        }
                    }
                }
            }
        }
        else if (model.data.GetGameState() == PhomGameState.PGS_WAIT_FOR_DEALING)
        {
            // The server time is in milliseconds and is cut to whole seconds, so 7800 ms starts a
            // 7 s countdown. The bet label is then rewritten with the raw betting value, without
            // the chip formatting used above.
            this.OnShowStartTime((int)TimeSpan.FromMilliseconds(model.data.time).TotalSeconds, model.data.dealer);
            this.lbBetRoom.text = "Mức cược " + model.data.betting;
        }
        else if (model.data.GetGameState() == PhomGameState.PGS_FINISH)
        {
            lbTitleStart.gameObject.SetActive(true);
            lbTitleStart.text = " Ván mới sẽ được bắt đầu trong giây lát. ";
        }
        else if (model.data.GetGameState() == PhomGameState.PGS_DEALING)
        {
            // While cards are being dealt every seat label is blanked.
            foreach (PlayerViewPhom view in playerViews)
            {
                view.SetTextState(" ", true);
            }
        }
    }

    public void StopTimeStart()
    {
        // Uses 0 rather than -1; both stop Update's countdown, since it only runs above zero.
        this.delayTimeStart = 0;
        this.timeStart.SetActive(false);
        this.isDelayStartGame = false;
    }
    #endregion

    //-----------------------------------------------------------------------------------------
    #region Listener
    /// <summary>
    /// Thêm player vào view theo vị trí
    /// </summary>
    /// <param name="player"></param>
    public void OnAddPlayer(IPlayer player)
    {
        Singleton<AudioManager>.Instance.PlaySound(AudioManager.SoundEfectCard.PLAYER_JOIN_ROOM);
        // Seats are numbered from 1 on the player, so mSide 1 maps to playerViews[0].
        PlayerViewPhom playerView = playerViews[((int)player.mSide) - 1];
        playerView.btnInfo.gameObject.SetActive(true);
        if (playerView.btnInvite != null)
        {
            playerView.btnInvite.gameObject.SetActive(false);
        }
        // The invite button is hidden only where a seat has one, since it is checked for null
        // first.
        playerView.SetData(player);
        if (player.isMaster)
        {
            this.OnUpdateMaster(player);
        }
        // A player in state 0 is labelled as waiting, except while the start countdown is running.
        if (player.playerState == 0 && (!this.isDelayStartGame))
        {
            playerView.SetTextState(" ĐANG ĐỢI", false);
        }
    }

    /// <summary>
    /// Cập nhật status của Master
    /// </summary>
    /// <param name="player"></param>
    public void OnUpdateMaster(IPlayer player)
    {
        // Only seats whose info button is active take part. The crown is shown on the seat whose
        // username matches, and the start button is offered only when the local player is master,
        // the countdown is running and the room has more than one player.
        foreach (PlayerViewPhom playerView in this.playerViews)
        {
            if (playerView.btnInfo.isActiveAndEnabled)
            {
                if (playerView.player == null)
                    continue;

                if (playerView.player.playerInfo.username == player.playerInfo.username)
                {
                    playerView.master.SetActive(true);
                    if (this.curPlayer.isMaster)
                    {
                        if (this.isDelayStartGame && GamePlayBase<GamePlayPhomManager>.Instance.playersInRoom.Count > 1)
                        {
                            btnStart.gameObject.SetActive(true);
                        }
                    }
                }
            }
        }
    }

    public void OnRemovePlayer(IPlayer player)
    {
        Singleton<AudioManager>.Instance.PlaySound(AudioManager.SoundEfectCard.PLAYER_LEAVE_ROOM);
        // The leaving player's seat is cleared through PlayerUp and then OnRemovePlayer.
        for (int i = 0; i < this.playerViews.Length; i++)
        {
            if (this.playerViews[i].player == null)
                continue;

            if (this.playerViews[i].btnInfo.isActiveAndEnabled && this.playerViews[i].player.playerInfo.username == player.playerInfo.username)
            {
                PlayerViewPhom playView = this.playerViews[i];
                playView.PlayerUp();
                playView.OnRemovePlayer();
            }
        }

        // Counts the seats that still hold a player. When exactly one is left, the countdown and
        // start button are cancelled and the local seat is labelled as waiting.
        int playerRemain = 0;
        foreach (PlayerViewPhom playerView in this.playerViews)
        {
            if (playerView.player == null)
                continue;

            playerRemain++;
        }

        if (playerRemain == 1)
        {
            this.delayTimeStart = 0;
            this.isDelayStartGame = false;
            this.btnStart.gameObject.SetActive(false);
            this.txtTimeStart.gameObject.SetActive(false);
            this.lbTitleStart.text = " Xin hãy đợi người chơi mới vào chiến nào. ";
            this.curPlayerView.SetTextState(" ĐANG ĐỢI", false);
        }
    }

    public void OnShowStartTime(int Time, string NameDealer)
    {
        // Clears the previous round's state first, so a restart never carries over old buttons,
        // piles or discard references.
        this.OnClearState();

        // Only the dealer is offered the start button; every other player just sees the countdown.
        if (this.curPlayer.playerInfo.username == NameDealer)
        {
            this.ShowMsgCenter(Time, "Ván bài sẽ tự động bắt đầu sau :", true);
        }
        else
        {
            this.ShowMsgCenter(Time, "Ván bài sẽ tự động bắt đầu sau :", false);
        }

        this.isDelayStartGame = true;
    }

    public void ShowMsgCenter(int time, string msg, bool showBtn)
    {
        // A time of zero or less changes nothing, including the title text. A positive time shows
        // the panel and sets delayTimeStart, which Update then counts down.
        if (time > 0)
        {
            this.timeStart.SetActive(true);
            this.lbTitleStart.gameObject.SetActive(true);
            this.txtTimeStart.gameObject.SetActive(true);
            this.lbTitleStart.text = msg;
            this.delayTimeStart = time;
            if (curPlayer != null && showBtn && this.btnStart != null)
            {
                this.btnStart.gameObject.SetActive(true);
            }
        }
    }

    public void OnDrawCard()
    {
        // With more than three seats, the side seats 1 and 3 lay cards out vertically and the
        // opposite seat 2 horizontally; AnBaiOpp passes this flag when it moves taken cards.
        if (playerViews.Length > 3)
        {
            this.playerViews[1].isVertical = true;
            this.playerViews[2].isVertical = false;
            this.playerViews[3].isVertical = true;
        }

        Singleton<AudioManager>.Instance.PlaySound(AudioManager.SoundEfectCard.BAI_CHIA);
        this.StopTimeStart();
        this.btnStart.gameObject.SetActive(false);
        List<PlayerViewPhom> listPlayerViewDraw = new List<PlayerViewPhom>();
        // Every seat holding a player joins the round and is added in seat order, so the local
        // player, at index 0, comes first in the list when seated.
        for (int i = 0; i < playerViews.Length; i++)
        {
            if (playerViews[i].player != null)
            {
                playerViews[i].inGame = true;
                listPlayerViewDraw.Add(playerViews[i]);
            }
        }

        // Worked numbers: with 4 players the stock starts at 51 - 36 = 15; with 2 players at 51 -
        // 18 = 33.
        numCardInStock = 51 - listPlayerViewDraw.Count * 9;    // Trừ đi số bài của các player trong phòng, 9 lá/người

        this.arrowSlot.SetActive(false);
        this.slotCard.SetActive(true);
        this.slotCard.transform.localScale = new Vector3(PhomUtils.SCALE_CUR_OPPOSITE, PhomUtils.SCALE_CUR_OPPOSITE, 0);
        this.lbNumSlotCard.gameObject.SetActive(true);
        SetTextSlotCard();

        this.OnDealCards(listPlayerViewDraw);
    }

    void OnDealCards(List<PlayerViewPhom> list)
    {
        // Deals in rounds: index is the card position from 0 to 9, and each round gives that card
        // to every seat in list order. A player holding exactly index cards is skipped, so a
        // player with 9 cards receives nothing in round 9 while one with 10 gets a tenth.
        int index = 0;
        while (index < 10)
        {
            for (int count = 0; count < list.Count; count++)
            {
                if (list[count].player.playerCards.Count == index)
                {
                    continue;
                }

                PlayerPhom player = list[count].player as PlayerPhom;
                GameObject PortCard = list[count].portCard;

                // Position 0 of the list is the first seated view, which is the local seat
                // whenever it is occupied; only that seat's cards are created face-down (rotated
                // 180 degrees) and later opened.
                if (count == 0)
                {
                    // Bài cá nhận
                    PhomCard card = player.playerCards[index] as PhomCard;
                    card.OnInstanceCard(this.cardPrefab, this.centerPort.transform, this.centerPort.transform.position, new Vector3(PhomUtils.SCALE_CUR_OPPOSITE, PhomUtils.SCALE_CUR_OPPOSITE, 0), Quaternion.Euler(0, 180, 0));
                    // Start delay is (index * 4 + count) * TIME_MOVE_CARD_DEAL, scaled by 0.8 for
                    // the local seat; for index 2 that is 6.4 units for the local card and 9 units
                    // for the seat at count 1. index is passed as an argument because a lambda
                    // reading it directly would see its final value of 10 once the coroutine
                    // fires.
                    StartCoroutine(DelayToHandle(((index * 4 + count) * PhomUtils.TIME_MOVE_CARD_DEAL) * 0.8f, index, (x) =>
                    {
                        card.MoveCurCardDeal(PortCard.transform, PortCard.transform.position, x, curPlayer.playerCards.Count);
                    }));

                    // After the local player's last card is scheduled, ShowCurCardPhom runs 0.2 s
                    // after that card's move starts.
                    if (index == player.playerCards.Count - 1)
                    {                       
                        StartCoroutine(DelayToHandle(0.2f + ((index * 4 + count) * PhomUtils.TIME_MOVE_CARD_DEAL) * 0.8f, () => { ShowCurCardPhom(); } ));
                    }
                }
                else
                {
                    // Bài người khác nhận
                    PhomCard card = player.playerCards[index] as PhomCard;
                    card.OnInstanceCard(this.cardPrefab, this.centerPort.transform, this.centerPort.transform.position, new Vector3(PhomUtils.SCALE_CUR_OPPOSITE, PhomUtils.SCALE_CUR_OPPOSITE, 0), Quaternion.Euler(0, 0, 0));
                    // Opponents' dealt cards are made non-interactive.
                    if (card.gameObj)
                    {
                        card.gameObj.GetComponent<CardPhomTexture>().inDeactive = true;
                    }
                    StartCoroutine(DelayToHandle(((index * 4 + count) * PhomUtils.TIME_MOVE_CARD_DEAL), index, (x) => {
                        card.MoveCardDeal(PortCard.transform, PortCard.transform.position, x);
                    }));
                }
            }
            index++;
        }
    }

    /// <summary>
    /// Coroutine helpers: each waits dt seconds and then invokes its callback. The overloads with
    /// an argument pass a value fixed when the coroutine is started, which keeps loop variables
    /// from changing under the callback.
    /// </summary>
    private IEnumerator DelayToHandle(float dt, System.Action onComplete)
    {
        yield return new WaitForSeconds(dt);
        onComplete.Invoke();
    }

    private IEnumerator DelayToHandle(float dt, int index, System.Action<int> onComplete)
    {
        yield return new WaitForSeconds(dt);
        onComplete.Invoke(index);
    }

    private IEnumerator DelayToHandle(float dt, ICard card, System.Action<ICard> onComplete)
    {
        yield return new WaitForSeconds(dt);
        onComplete.Invoke(card);
    }

    private IEnumerator DelayToHandleWithResult(float dt, ResultsPhomModel Data, System.Action<ResultsPhomModel> onComplete)
    {
        yield return new WaitForSeconds(dt);
        onComplete.Invoke(Data);
    }

    // Show lá bài của người chơi hiện tại
    void ShowCurCardPhom()
    {
        // Opens each hand card at its position. After the last one, the XepLai button is shown and
        // pressed automatically after 0.5 + 0.075 * count seconds; with 9 cards the last count is
        // 8, giving 1.1 s.
        for (int count = 0; count < curPlayer.playerCards.Count; count++)
        {
            PhomCard card = curPlayer.playerCards[count] as PhomCard;
            card.OpenCard(count);
            if (count == curPlayer.playerCards.Count - 1)
            {
                StartCoroutine(DelayToHandle(0.5f + 0.075f * count, () =>
                    {
                        btnXepLai.gameObject.SetActive(true);
                        this.OnButtonXepLai();
                    }));
            }
        }
        // For other seats still marked inGame but no longer holding a player, the hand port is cut
        // down to one card. Destroy is deferred to the end of the frame, so the loop keeps
        // iterating; from 9 children the first 8 are destroyed and the last one stays.
        foreach (PlayerViewPhom c in playerViews)
        {
            if (c.player == null && c.inGame)
            {
                if (c != curPlayerView)
                {
                    int portShow1 = c.portCard.transform.childCount;
                    foreach (Transform t in c.portCard.transform)
                    {
                        if (portShow1 > 1)
                        {
                            portShow1--;
                            Destroy(t.gameObject);
                        }
                    }
                }
            }
        }

    }

    private void OnButtonXepLai()
    {
        Singleton<AudioManager>.Instance.PlaySound(AudioManager.SoundEfectCard.BUTTON_CLICK);
        int type = 0;
        // Sorts a copy of the hand and assigns it back afterwards, so the hand list is replaced
        // rather than reordered in place.
        List<ICard> temp = new List<ICard>(curPlayer.playerCards);
        // Both branches pass the current flag to ArrangeCardsOptimize and then flip it, so each
        // press uses the other ordering from the press before.
        if (_isSanhFirst)
        {
            PhomUtils.ArrangeCardsOptimize(ref temp, out type, false, _isSanhFirst);
            _isSanhFirst = false;
        }
        else
        {
            PhomUtils.ArrangeCardsOptimize(ref temp, out type, false, _isSanhFirst);
            _isSanhFirst = true;
        }
        curPlayer.playerCards = temp;
        // The cards first move to their arranged positions; after TIME_MOVE_CARD + 0.1 s
        // RePostionCurCards snaps them to the final layout and clears clicks and drag flags.
        PhomUtils.ArrangePositionCards(curPlayer.playerCards, curPlayerView.portCard.transform.position);
        StartCoroutine(DelayToHandle(PhomUtils.TIME_MOVE_CARD + 0.1f, () => {
            RePostionCurCards();
        }));
    }

    public void DisplayMessageWarning(MessageInGameModel model)
    {
    }

    public void OnDialogConfirm(eDialogSureType type)
    {
        // Both quit dialog types lead to the same exit request.
        if (type == eDialogSureType.eQuitRoom)
        {
            Gate.instance.sendNotification((uint)(CommandEnum.ON_EXIT_ROOM));
        }
        if (type == eDialogSureType.eQuit)
        {
            Gate.instance.sendNotification((uint)(CommandEnum.ON_EXIT_ROOM));
        }
    }

    public void OnDestroy()
    {
        // Undoes the Awake registrations and clears the manager's in-game player list.
        Gate.instance.removeMediator((uint)(CommandEnum.PHOM));
        GamePlayBase<GamePlayPhomManager>.Instance.ClearPlayersInGame();
        ManagerSingleton<EventDispatcher>.Instance.EventDialogConfirm -= OnDialogConfirm;
    }

    #endregion

    //-----------------------------------------------------------------------------------------
    #region Button
    private void OnButtonStart()
    {
        // Asks for the game to start and then tears down the countdown UI at once, without waiting
        // for a reply.
        Singleton<AudioManager>.Instance.PlaySound(AudioManager.SoundEfectCard.BUTTON_CLICK);
        Gate.instance.sendNotification((uint)CommandEnum.START);
        this.btnStart.gameObject.SetActive(false);
        txtTimeStart.gameObject.SetActive(false);
        this.lbTitleStart.text = string.Empty;
        this.lbTitleStart.gameObject.SetActive(false);
        this.isDelayStartGame = false;
        this.delayTimeStart = 0;
    }

    private void DeactiveAllButtons()
    {
        // Hides the seven turn-action buttons; the start and chat buttons are left as they are.
        // Callers show whichever buttons the new state allows.
        btnXepLai.gameObject.SetActive(false);
        btnAnBai.gameObject.SetActive(false);
        btnBocBai.gameObject.SetActive(false);
        btnDanhBai.gameObject.SetActive(false);
        btnGuiBai.gameObject.SetActive(false);
        btnHaBai.gameObject.SetActive(false);
        btnU.gameObject.SetActive(false);
    }

    public void OnSwap2Card(byte idCardA, byte idCardB)
    {
        // All action buttons are hidden even when one of the ids is not found and the method
        // returns without swapping.
        this.DeactiveAllButtons();
        int indexA = -1;
        int indexB = -1;
        // Looks up both ids in one pass. When both ids are the same, the two indexes are equal and
        // the swap changes nothing. Only the list order changes; the card objects are moved when
        // RePostionCurCards next runs.
        for (int count = 0; count < curPlayer.playerCards.Count; count++)
        {
            if (curPlayer.playerCards[count].cardId == idCardA)
            {
                indexA = count;
            }
            if (curPlayer.playerCards[count].cardId == idCardB)
            {
                indexB = count;
            }
        }
        if (indexA == -1 || indexB == -1)
        {
            return;
        }

        ICard temp = curPlayer.playerCards[indexA];
        curPlayer.playerCards[indexA] = curPlayer.playerCards[indexB];
        curPlayer.playerCards[indexB] = temp;
    }

    public void OnSwitchBtnXepLai(bool x)
    {
        // Does nothing for a player who is not part of the round.
        if (!curPlayerView.inGame)
        {
            return;
        }
        // During the local turn, re-shows the button for the pending actionRequest, plus U and
        // AnBai when they were enabled for this turn.
        if (curPlayer.inTurn)
        {
            if (actionRequest == PhomActionType.PAT_Discard)
            {
                btnDanhBai.gameObject.SetActive(true);
            }
            else if (actionRequest == PhomActionType.PAT_Sent)
            {
                btnGuiBai.gameObject.SetActive(true);
            }
            else if (actionRequest == PhomActionType.PAT_ShowOff)
            {
                btnHaBai.gameObject.SetActive(true);
            }
            else
            {
                // Nothing to do
            }

            if (canU)
            {
                btnU.gameObject.SetActive(true);
            }

            if (canAnBai)
            {
                btnAnBai.gameObject.SetActive(true);
            }
        }
        // During show-off, send and pick phases the XepLai and selection buttons are left as they
        // are; otherwise a true argument swaps XepLai for the clear-selection button and false
        // swaps it back.
        if (actionRequest == PhomActionType.PAT_ShowOff || actionRequest == PhomActionType.PAT_Sent || actionRequest == PhomActionType.PAT_PickCard)
        {
            return;
        }
        btnXepLai.gameObject.SetActive(!x);
        clearCardClicked.SetActive(x);
    }

    /// <summary>
    /// Hiện màn hình xoay người chơi
    /// </summary>
    /// <param name="Model"></param>
    public void OnTurn(UpdateGamePhomModel Model)
    {
        // Plays the turn sound and refreshes every seat from allData before changing any turn
        // state.
        Singleton<AudioManager>.Instance.PlaySound(AudioManager.SoundEfectCard.TURN_START);
        this.OnRefresherGame(Model.allData);
        PhomActionType action = (PhomActionType)Model.data.action;
        string userName = Model.data.userName;
        long time = Model.data.time;
        // Turn-scoped flags are cleared so nothing carries over from the previous player's turn.
        _canAnBai = false;
        canU = false;
        actionRequest = PhomActionType.PAT_None;
        arrowSlot.transform.position = new Vector3(slotCard.transform.position.x, slotCard.transform.position.y + PhomUtils.SPACE_Y_ARROW, 0);
        arrowSlot.SetActive(false);
        // Removes the stock's click handler; only SetActiveBocBai adds it back, so the stock
        // responds only during the local pick phase.
        slotCard.GetComponent<Button>().onClick.RemoveAllListeners();
        // Marks the player named in the model as in turn, labels the phase and starts a countdown
        // in whole seconds, so 20000 ms gives 20. Every other in-game seat loses its turn, label
        // and timer.
        foreach (PlayerViewPhom view in playerViews)
        {
            if (view.player == null || (!view.inGame))
                continue;
            if (view.player.playerInfo.username == userName)
            {
                view.player.inTurn = true;
                if (action == PhomActionType.PAT_PickCard)
                {
                    view.SetTextState("ĐANG BỐC", false);
                    slotCard.SetActive(true);
                }
                else if (action == PhomActionType.PAT_Discard)
                {
                    view.SetTextState("ĐANG ĐÁNH", false);
                }
                else if (action == PhomActionType.PAT_ShowOff)
                {
                    view.SetTextState("ĐANG HẠ", false);
                }
                else if (action == PhomActionType.PAT_Sent)
                {
                    view.SetTextState("ĐANG GỬI", false);
                }
                else
                {
                    // Nothing to do
                }
                view.StartCountDown((int)TimeSpan.FromMilliseconds(time).TotalSeconds, 0);
            }
            else
            {
                view.player.inTurn = false;
                view.SetTextState(string.Empty, true);
                view.StopCountDown();
            }
        }

        // Send arrows and per-seat send buttons from the previous turn are removed before new ones
        // can appear.
        OnClearArrowSentCard();
        DeactiveAllButtons();

        // Without a local player the seat updates are done and no buttons are shown.
        if (curPlayer == null) return;

        // Turn
        if (userName == curPlayer.playerInfo.username)
        {
            if (!curPlayerView.inGame)
            {
                return;
            }

            // For the local player, inTurnState from the player model replaces the action from the
            // turn data; an unknown value becomes PAT_None, so no phase branch below runs.
            if (Model.allData.GetPlayerModel(curPlayer.playerInfo.username) != null)
            {
                int inTurnState = Model.allData.GetPlayerModel(curPlayer.playerInfo.username).inTurnState;
                if (inTurnState == ((int)(InTurnStatePhom.ITSP_PickCard)))
                {
                    action = PhomActionType.PAT_PickCard;
                }
                else if (inTurnState == ((int)(InTurnStatePhom.ITSP_Discard)))
                {
                    action = PhomActionType.PAT_Discard;
                }
                else if (inTurnState == ((int)(InTurnStatePhom.ITSP_ShowOff)))
                {
                    action = PhomActionType.PAT_ShowOff;
                }
                else if (inTurnState == ((int)(InTurnStatePhom.ITSP_Sent)))
                {
                    action = PhomActionType.PAT_Sent;
                }
                else
                {
                    action = PhomActionType.PAT_None;
                }                
            }

            // dataInTurn may be null; each branch checks it before use.
            DataPhomModel dataInTurn = Model.GetDataInTurnWithUserName(curPlayer.playerInfo.username);
            // Resets the hand layout and any selection before phase buttons appear, so a card
            // selected in an earlier turn is not acted on.
            RePostionCurCards();
            OnClearCardClicked();
            // Each branch records actionRequest, which OnSubmitFail uses to restore the same
            // buttons if the request is rejected.
            if (action == PhomActionType.PAT_Discard)
            {
                actionRequest = PhomActionType.PAT_Discard;
                SetActiveDanhBai();
            }
            else if (action == PhomActionType.PAT_PickCard)
            {
                SetActiveBocBai();
                actionRequest = PhomActionType.PAT_PickCard;
                // Taking is offered on top of picking only when the server sets canTake for this
                // turn.
                if (dataInTurn != null && dataInTurn.canTake)
                {
                    SetActiveAnBai(userName, dataInTurn.card);
                }
            }
            else if (action == PhomActionType.PAT_ShowOff)
            {
                actionRequest = PhomActionType.PAT_ShowOff;
                btnHaBai.gameObject.SetActive(true);
                // ShowOff pre-selects the server's suggested groups only when the list has at
                // least one group.
                if (dataInTurn != null && dataInTurn.phomList != null && dataInTurn.phomList.Length > 0)
                {
                    SetActiveHaBai(dataInTurn.phomList);
                }
            }
            else if (action == PhomActionType.PAT_Sent)
            {
                actionRequest = PhomActionType.PAT_Sent;
                if (dataInTurn != null)
                {
                    SetActiveGuiBai(dataInTurn);
                }
            }
            else
            {
                // Nothing to do
            }

            // U can be added to any phase when the turn data allows it.
            if (dataInTurn != null && dataInTurn.canU)
            {
                this.SetActiveU();
            }
        }
        else
        {
            // Outside their own turn, in-game players can still press XepLai.
            if (curPlayerView.inGame)
            {
                btnXepLai.gameObject.SetActive(true);
            }
        }
    }

    private void SetTextSlotCard()
    {
        // At zero or fewer cards the stock is hidden and the counter is left with its last text.
        if (numCardInStock <= 0)
        {
            slotCard.SetActive(false);
            return;
        }

        if (!lbNumSlotCard.gameObject.activeSelf)
        {
            lbNumSlotCard.gameObject.SetActive(true);
        }
        lbNumSlotCard.text = numCardInStock.ToString();
    }

    private void SetActiveDanhBai()
    {
        btnDanhBai.gameObject.SetActive(true);
        btnXepLai.gameObject.SetActive(true);
    }

    /// <summary>
    /// Checks run in order: a card must be selected, it must not be marked isOpposite (cards taken
    /// from another player get this mark in AnBaiCur), and it must be the player's turn. Each
    /// failure shows an error and restores the buttons itself, because all of them were hidden
    /// first.
    /// </summary>
    private void OnButtonDanhBai()
    {
        Singleton<AudioManager>.Instance.PlaySound(AudioManager.SoundEfectCard.BUTTON_CLICK);
        this.DeactiveAllButtons();
        PhomCard cardClicked = GetCardClicked() as PhomCard;
        if (cardClicked == null)
        {
            curPlayerView.OnShowError("Bạn cần chọn lá bài để đánh !!!");
            btnXepLai.gameObject.SetActive(true);
            btnDanhBai.gameObject.SetActive(true);
            return;
        }

        if (cardClicked.isOpposite)
        {
            curPlayerView.OnShowError("Bạn không thể đánh lá bài này !!!");
            btnXepLai.gameObject.SetActive(true);
            btnDanhBai.gameObject.SetActive(true);
            OnClearCardClicked();
            return;
        }

        // Outside the player's turn only XepLai comes back; the discard button stays hidden.
        if (!curPlayer.inTurn)
        {
            curPlayerView.OnShowError("Chưa đến lượt bạn đánh !!!");
            btnXepLai.gameObject.SetActive(true);
            btnDanhBai.gameObject.SetActive(false);
            OnClearCardClicked();
            return;
        }

        // inTurn is cleared before the reply so a second press does nothing; OnSubmitFail sets it
        // back on a rejection.
        actionRequest = PhomActionType.PAT_Discard;
        curPlayer.inTurn = false;
        btnDanhBai.gameObject.SetActive(false);
        Gate.instance.sendNotification((uint)(CommandEnum.REQUEST_DISCARD), new object[] { cardClicked.cardId });
    }

    private void SetActiveCurCards(bool x)
    {
        // Sets isActive on every hand card's texture; cards with no texture component are skipped.
        for (int count = 0; count < curPlayer.playerCards.Count; count++)
        {
            PhomCard card = curPlayer.playerCards[count] as PhomCard;
            CardPhomTexture cardPhomTex = card.gameObj.GetComponent<CardPhomTexture>();
            if (!cardPhomTex)
            {
                continue;
            }
            cardPhomTex.isActive = x;
        }
    }

    private void RePostionCurCards()
    {
        // Centres the hand on the port: x = port.x + DELTA_X_DEAL_CARD * (count + 0.5 - total /
        // 2). With 9 cards the first sits at -4 steps and the last at +4; with 10 cards they run
        // from -4.5 to +4.5.
        Vector3 pos = curPlayerView.portCard.transform.position;
        for (int count = 0; count < curPlayer.playerCards.Count; count++)
        {
            PhomCard card = curPlayer.playerCards[count] as PhomCard;
            if (!card.gameObj || !card.gameObj.GetComponent<CardPhomTexture>())
            {
                continue;
            }
            CardPhomTexture cardPhomTex = card.gameObj.GetComponent<CardPhomTexture>();
            // Sibling index follows list order so later cards draw on top; posBegin records the
            // resting position, and the click, drag and hover state is reset on every card.
            card.gameObj.transform.SetSiblingIndex(count);
            card.gameObj.transform.position = new Vector3(pos.x + PhomUtils.DELTA_X_DEAL_CARD * (count + 0.5f - curPlayer.playerCards.Count / 2f), pos.y, 0);
            cardPhomTex.posBegin = card.gameObj.transform.position;
            cardPhomTex.isClicked = false;
            cardPhomTex.isDrag = false;
            cardPhomTex.isActive = true;
            cardPhomTex.indexSibling = count;
            cardPhomTex.HoverDraged(false);
        }
    }

    /// <summary>
    /// Trả về Card đc click (chỉ đc click 1 card)
    /// </summary>
    /// <returns>null: Không có lá bài nào đc click</returns>
    private ICard GetCardClicked()
    {
        // Returns the first clicked card in hand order; only one card is expected to be selected
        // at a time.
        foreach (ICard card in curPlayer.playerCards)
        {
            if (!card.gameObj.GetComponent<CardPhomTexture>())
            {
                continue;
            }
            else if (card.gameObj.GetComponent<CardPhomTexture>().isClicked)
            {
                return card;
            }
        }
        return null;
    }
    
    // Handle when dicard OK
    public void OnDiscardReponse(string username, byte cardId)
    {
        Singleton<AudioManager>.Instance.PlaySound(AudioManager.SoundEfectCard.DANH_BAI);
        // Any discard ends the chance to declare U.
        canU = false;
        if (curPlayer.playerInfo.username == username)
        {
            OnDanhCardCur(cardId);
        }
        else
        {
            foreach (PlayerViewPhom playerView in playerViews)
            {
                if (playerView.player == null || (!playerView.inGame))
                        continue;
                    
                if (playerView.player.playerInfo.username == username)
                {
                    OnDanhBaiOpp(playerView, cardId);
                    break;
                }
            }
        }
    }

    private void OnDanhBaiOpp(PlayerViewPhom PlayerView, byte CardId)
    {
        if(PlayerView == null)
        {
            return;
        }

        // Builds a fresh card object for an opponent's discard, using the player's server slot as
        // its side, and hangs it under that seat's discard port.
        PhomCard Card = new PhomCard();
        Card.InitCard(CardId, (ESide)PlayerView.player.slotServer);
        Card.OnInstanceCard(this.cardPrefab, PlayerView.portCard.transform, PlayerView.portCard.transform.position, new Vector3(PhomUtils.SCALE_CUR_OPPOSITE, PhomUtils.SCALE_CUR_OPPOSITE, 0), Quaternion.Euler(0, 0, 0));

        Card.gameObj.transform.parent = PlayerView.portDanh.transform;
        Card.gameObj.GetComponent<CardPhomTexture>().SetCard(CardId);
        Card.gameObj.GetComponent<CardPhomTexture>().idCard = CardId;
        Card.gameObj.GetComponent<CardPhomTexture>().inDeactive = true;
        // childCount is read after the card has been reparented, so it already counts the new
        // card: a pile of 2 gives position 3.
        int port = PlayerView.portDanh.transform.childCount;
        Card.MoveCardToDanh(PlayerView.portDanh.transform, PlayerView.portDanh.transform.position, port);
        // Stored so the next player can take it through SetActiveAnBai and the take responses.
        this.cardDiscard = Card;

        // Once the move has finished, a pile of four or more cards is faded.
        StartCoroutine(DelayToHandle(PhomUtils.TIME_MOVE_CARD + 0.1f, () =>
        {
            if (PlayerView.portDanh.transform.childCount >= 4)
            {
                PlayerView.SetFaded(PlayerView.portDanh, true);
            }
        }));
    }

    /// <summary>
    /// Xử lí Cur player discard
    /// </summary>
    /// <param name="CardId"></param>
    private void OnDanhCardCur(byte CardId)
    {
        this.OnClearCardClicked();
        // cardDiscard is cleared on every pass, so it ends null when the id is not in the hand and
        // the method returns without animating.
        for (int i = 0; i < curPlayer.playerCards.Count; i++)
        {
            cardDiscard = null;
            if (curPlayer.playerCards[i].cardId == CardId)
            {
                cardDiscard = curPlayer.playerCards[i] as PhomCard;
                cardDiscard.isDanh = true;
                cardDiscard.gameObj.GetComponent<CardPhomTexture>().isClicked = false;
                cardDiscard.gameObj.GetComponent<CardPhomTexture>().inDeactive = true;
                // The card leaves the hand list before it moves, so the relayout after the delay
                // closes the gap.
                curPlayer.playerCards.RemoveAt(i);
                break;
            }
        }

        if (cardDiscard == null)
        {
            return;
        }
        // Hand cards stay inactive while the card travels; RePostionCurCards turns them back on
        // after TIME_MOVE_CARD + 0.1 s.
        this.SetActiveCurCards(false);
        // The card is still a child of the hand port here, so the pile count does not include it;
        // passing count + 1 matches the position used for opponents.
        int port = curPlayerView.portDanh.transform.childCount;
        cardDiscard.MoveCardToDanh(curPlayerView.portDanh.transform, curPlayerView.portDanh.transform.position, port + 1);
        StartCoroutine(DelayToHandle(PhomUtils.TIME_MOVE_CARD + 0.1f, () =>
        {
            btnXepLai.gameObject.SetActive(true);            
            this.RePostionCurCards();

            if (curPlayerView.portDanh.transform.childCount >= 4)
            {
                curPlayerView.SetFaded(curPlayerView.portDanh, true);
            }
        }));
    }

    // ------- BOC BAI -------
    /// <summary>
    /// Active nút bốc bài
    /// </summary>
    private void SetActiveBocBai()
    {
        // The hand is locked during the pick phase, so no card can be selected before a card is
        // drawn or taken.
        SetActiveCurCards(false);
        slotCard.SetActive(true);
        // The arrow is activated before EffectBocBai runs, since that method returns at once for
        // an inactive arrow.
        arrowSlot.SetActive(true);
        clearCardClicked.SetActive(false);

        EffectBocBai();

        // Adds back the stock listener that OnTurn removed.
        slotCard.GetComponent<Button>().onClick.AddListener(() => {
            this.OnButtonBocBai();
        });

        btnBocBai.gameObject.SetActive(true);
    }

    private void SetActiveAnBai(string Username, byte CardID)
    {
        // Only the local player, while part of the round, is offered a take.
        if (Username != curPlayer.playerInfo.username || (!curPlayerView.inGame))
        {
            return;
        }
        _canAnBai = true;
        btnAnBai.gameObject.SetActive(true);

        // When the discard object is known, it gets the take effect and its click is rerouted to
        // OnButtonAnBai. Otherwise, as after a restore in which OnClearState dropped cardDiscard,
        // every seat's discard port is searched for a child with that id and the first match per
        // seat is wired the same way.
        if (cardDiscard != null)
        {
            cardDiscard.gameObj.GetComponent<CardPhomTexture>().OnEffectCanTakeCard();
            cardDiscard.gameObj.GetComponent<Button>().onClick.RemoveAllListeners();
            cardDiscard.gameObj.GetComponent<Button>().onClick.AddListener(() => {
                this.OnButtonAnBai();
            });
        }
        else
        {
            foreach (PlayerViewPhom playerView in playerViews)
            {
                foreach (Transform t in playerView.portDanh.transform)
                {
                    if (!t.GetComponent<CardPhomTexture>())
                    {
                        continue;                        
                    }
                    else if (t.GetComponent<CardPhomTexture>().idCard == CardID)
                    {
                        t.GetComponent<CardPhomTexture>().OnEffectCanTakeCard();
                        t.GetComponent<Button>().onClick.RemoveAllListeners();
                        t.GetComponent<Button>().onClick.AddListener(() =>
                        {
                            OnButtonAnBai();
                        });
                        break;
                    }
                }
            }
        }
    }

    private void OnBocBaiCur(byte cardID)
    {
        DeactiveAllButtons();
        arrowSlot.SetActive(false);
        // The stock counter goes down by one on every pick, by any player.
        numCardInStock--;
        SetTextSlotCard();
        SetActiveCurCards(false);

        PhomCard card = new PhomCard();
        // The picked card joins the end of the hand; sibling index 99 draws it above the other
        // cards while it moves from the centre to the last slot.
        card.InitCard(cardID, ESide.Side_0);
        curPlayer.playerCards.Add(card);
        card.OnInstanceCard(cardPrefab, centerPort.transform, centerPort.transform.position, new Vector3(PhomUtils.SCALE_CUR_OPPOSITE, PhomUtils.SCALE_CUR_OPPOSITE, 0), Quaternion.Euler(0, 0, 0));
        card.gameObj.transform.SetSiblingIndex(99);
        card.gameObj.GetComponent<CardPhomTexture>().idCard = cardID;
        card.MoveCardOnBocBai(curPlayerView.portCard.transform, curPlayerView.portCard.transform.position, curPlayer.playerCards.Count - 1, curPlayer.playerCards.Count);

        // The card's face is set and XepLai is shown only after the move delay.
        StartCoroutine(DelayToHandle(PhomUtils.TIME_MOVE_CARD + 0.1f, () => {
            card.gameObj.GetComponent<CardPhomTexture>().SetCard(cardID);
            btnXepLai.gameObject.SetActive(true);
        }));
    }

    private void OnBocBaiOpp(PlayerViewPhom PlayerView)
    {
        numCardInStock--;
        SetTextSlotCard();

        // Opponent picks only animate a temporary card towards the seat and destroy it after
        // TIME_MOVE_CARD + 0.2 s; opponents' hands are not tracked here.
        PhomCard Card = new PhomCard();
        Card.OnInstanceCard(this.cardPrefab, centerPort.transform, centerPort.transform.position, new Vector3(PhomUtils.SCALE_CUR_OPPOSITE, PhomUtils.SCALE_CUR_OPPOSITE, 0), Quaternion.Euler(0, 0, 0));
        Card.gameObj.transform.SetSiblingIndex(99);
        Card.MoveCard(PlayerView.portCard.transform, PlayerView.portCard.transform.position, 0);

        StartCoroutine(DelayToHandle(PhomUtils.TIME_MOVE_CARD + 0.2f, () => {
            if (Card.gameObj)
            {
                Destroy(Card.gameObj);
            }
            Card = null;
        }));
    }

    public void OnBocBaiReponse(string UserName, byte CardId)
    {
        Singleton<AudioManager>.Instance.PlaySound(AudioManager.SoundEfectCard.PHOM_PICKCARD);
        // A pick by anyone ends the chance to take the last discard, so its take arrow is hidden
        // and its default click handler is restored.
        if (cardDiscard != null && cardDiscard.gameObj)
        {
            cardDiscard.gameObj.GetComponent<CardPhomTexture>().arrow.SetActive(false);
            cardDiscard.gameObj.GetComponent<Button>().onClick.RemoveAllListeners();
            cardDiscard.gameObj.GetComponent<CardPhomTexture>().ReaddListenerClick();
        }

        if (curPlayer.playerInfo.username == UserName)
        {
            OnBocBaiCur(CardId);
        }
        else
        {
            foreach (PlayerViewPhom PlayerView in playerViews)
            {
                if (PlayerView.player == null || (!PlayerView.inGame))
                        continue;
                    
                if (PlayerView.player.playerInfo.username == UserName)
                {
                    this.OnBocBaiOpp(PlayerView);
                    break;
                }
            }
        }
    }

    private void OnButtonBocBai()
    {
        Singleton<AudioManager>.Instance.PlaySound(AudioManager.SoundEfectCard.BUTTON_CLICK);
        // Ignored outside the turn, which also covers clicks on the stock.
        if (!curPlayer.inTurn)
        {
            return;
        }
        arrowSlot.SetActive(false);
        // Removing the stock listener stops a second click from sending another pick request;
        // OnSubmitFail re-adds it through SetActiveBocBai.
        slotCard.GetComponent<Button>().onClick.RemoveAllListeners();
        this.DeactiveAllButtons();
        if (cardDiscard != null && cardDiscard.gameObj != null)
        {
            cardDiscard.gameObj.GetComponent<CardPhomTexture>().arrow.SetActive(false);
            cardDiscard.gameObj.GetComponent<Button>().onClick.RemoveAllListeners();
            cardDiscard.gameObj.GetComponent<CardPhomTexture>().ReaddListenerClick();
        }
        // actionRequest keeps the PAT_PickCard value set in OnTurn, so a failure restores the pick
        // buttons.
        curPlayer.inTurn = false;
        Gate.instance.sendNotification((uint)(CommandEnum.REQUEST_PICK_CARD));
    }

    private void OnButtonAnBai()
    {
        Singleton<AudioManager>.Instance.PlaySound(AudioManager.SoundEfectCard.BUTTON_CLICK);
        if (!curPlayer.inTurn)
        {
            return;
        }
        this.DeactiveAllButtons();
        this.SetActiveCurCards(false);
        curPlayer.inTurn = false;
        this.SetActiveCurCards(false);
        // The request carries no card id; only the current discard can be taken.
        Gate.instance.sendNotification((uint)(CommandEnum.REQUEST_TAKE_CARD));
    }

    /// <summary>
    /// Xử lí Event ăn bài
    /// </summary>
    /// <param name="Data"></param>
    public void OnAnBaiReponse(DataPhomModel Data)
    {
        Singleton<AudioManager>.Instance.PlaySound(AudioManager.SoundEfectCard.PHOM_PICKCARD);
        this.arrowSlot.SetActive(false);
        string TargetName = Data.targetPlayer;
        string SourceName = Data.sourcePlayer;
        byte CardID = Data.card;
        long Money = Data.money;

        // When no discard object is known, as after a restore, one is built at the centre from the
        // card id so the take can still be animated.
        if (this.cardDiscard == null)
        {
            this.cardDiscard = new PhomCard();
            this.cardDiscard.InitCard(CardID, ESide.Side_0);
            this.cardDiscard.OnInstanceCard(cardPrefab, centerPort.transform, centerPort.transform.position, new Vector3(PhomUtils.SCALE_CUR_OPPOSITE, PhomUtils.SCALE_CUR_OPPOSITE, 0), Quaternion.Euler(0, 0, 0));
            this.cardDiscard.gameObj.GetComponent<CardPhomTexture>().inDeactive = true;
            this.cardDiscard.gameObj.GetComponent<CardPhomTexture>().SetCard(CardID);
            this.cardDiscard.gameObj.GetComponent<CardPhomTexture>().idCard = CardID;
        }

        // The discard stops acting as a take button and gets its normal click handler back.
        if (this.cardDiscard.gameObj)
        {
            this.cardDiscard.gameObj.GetComponent<Button>().onClick.RemoveAllListeners();
            this.cardDiscard.gameObj.GetComponent<CardPhomTexture>().ReaddListenerClick();
        }

        // When the server reports the seat that moves to next, that seat's view shows the effect
        // through ActiveTaiLuot.
        if (Data.isTaiLuot && Data.taiLuotPlayer != string.Empty && cardDiscard != null)
        {
            foreach(PlayerViewPhom view in this.playerViews)
            {
                if (view.player == null || (!view.inGame))
                        continue;
                    
                if (view.player.playerInfo.username == Data.taiLuotPlayer)
                {
                    view.GetComponent<PlayerViewPhom>().ActiveTaiLuot();
                    break;
                }
            }
        }

        // The local player's side is handled by AnBaiCur when they are either the taker or the
        // player taken from; otherwise AnBaiOpp animates between two other seats.
        if (curPlayer.playerInfo.username == TargetName || curPlayer.playerInfo.username == SourceName)
        {
            this.AnBaiCur(TargetName, SourceName, Money);
        }
        else
        {
            this.AnBaiOpp(TargetName, SourceName, Money);
        }

        // Runs after the take so the discard piles around the source seat can be rebalanced by
        // ChuyenHaBai.
        this.ChuyenHaBai(SourceName);
    }

    private void AnBaiCur(string TargetName, string SourceName, long Money)
    {
        bool IsCur = false;
        // IsCur means the local player is the one taking the card.
        if (curPlayer.playerInfo.username == TargetName)
        {
            IsCur = true;
        }
        int index = -1;

        this.SetActiveCurCards(false);

        if (IsCur)
        {
            for (int count = 0; count < playerViews.Length; count++)
            {
                if (playerViews[count].player == null || (!playerViews[count].inGame))
                    continue;
                
                if (playerViews[count].player.playerInfo.username == SourceName)
                {
                    index = count;
                    break;
                }
            }

            // The taken card joins the hand marked isOpposite, which OnButtonDanhBai uses to
            // refuse discarding it.
            this.cardDiscard.isOpposite = true;
            this.curPlayer.playerCards.Add(this.cardDiscard);
            if (this.cardDiscard.gameObj)
            {
                curPlayerView.SetFadedCard(cardDiscard.gameObj, false);
                cardDiscard.gameObj.GetComponent<CardPhomTexture>().arrow.SetActive(false);
                cardDiscard.gameObj.GetComponent<CardPhomTexture>().hoverCanAn.SetActive(false);
                cardDiscard.gameObj.GetComponent<CardPhomTexture>().inDeactive = false;
                cardDiscard.gameObj.GetComponent<CardPhomTexture>().hoverAn.SetActive(true);
                PhomCard Card = curPlayer.playerCards[curPlayer.playerCards.Count - 1] as PhomCard;
                int port = curPlayerView.portCard.transform.childCount;
                Card.MoveCardOnAnBai(curPlayerView.portCard.transform, curPlayerView.portCard.transform.position, port, curPlayer.playerCards.Count);
                Card.gameObj.transform.SetSiblingIndex(99);
                // After the move the hand is re-sorted. With fewer than 3 cards in the local
                // discard pile this goes through OnButtonXepLai, which also flips _isSanhFirst;
                // otherwise the hand is sorted directly with false and the flag is left as it is.
                // The taker then gets a positive score effect and the source a negative one.
                StartCoroutine(DelayToHandle(PhomUtils.TIME_MOVE_CARD + 0.1f, () =>
                {
                    if (curPlayerView.portDanh.transform.childCount < 3)
                    {
                        OnButtonXepLai();
                    }
                    else
                    {
                        List<ICard> temp = new List<ICard>(curPlayer.playerCards);
                        int type = 0;
                        PhomUtils.ArrangeCardsOptimize(ref temp, out type, false, false);
                        curPlayer.playerCards = temp;
                    }
                    this.SetActiveCurCards(true);
                    curPlayerView.GetComponent<PlayerViewPhom>().OnEffectShowScore(true, Money);
                    if (index == -1)
                    {
                        return;
                    }
                    playerViews[index].GetComponent<PlayerViewPhom>().OnEffectShowScore(false, Money);
                }));
            }
        }
        else
        {
            // Here the local player is the source: the card leaves their discard pile for the
            // taker's taken-card port.
            for (int count = 0; count < playerViews.Length; count++)
            {
                if (playerViews[count].player == null || (!playerViews[count].inGame))
                    continue;
                
                if (playerViews[count].player.playerInfo.username == TargetName)
                {
                    index = count;
                    break;
                }
            }

            this.cardDiscard.isOpposite = true;
            if (this.cardDiscard.gameObj)
            {
                curPlayerView.SetFadedCard(cardDiscard.gameObj, false);
                cardDiscard.gameObj.GetComponent<CardPhomTexture>().inDeactive = true;
                cardDiscard.gameObj.GetComponent<CardPhomTexture>().hoverAn.SetActive(true);
                int port = playerViews[index].portAn.transform.childCount;
                cardDiscard.MoveCardOnAnBaiOpposite(playerViews[index].portAn.transform, playerViews[index].portAn.transform.position, port + 1, true);
                cardDiscard.gameObj.transform.SetSiblingIndex(99);
            }

            StartCoroutine(DelayToHandle(PhomUtils.TIME_MOVE_CARD + 0.3f, () =>
            {
                this.SetActiveCurCards(true);
                curPlayerView.GetComponent<PlayerViewPhom>().OnEffectShowScore(false, Money);
                if (index == -1)
                {
                    return;
                }
                playerViews[index].GetComponent<PlayerViewPhom>().OnEffectShowScore(true, Money);
            }));            
        }
    }

    private void AnBaiOpp(string TargetName, string SourceName, long Money)
    {
        int indexTarget = -1;
        int indexSource = -1;
        // Finds the source and target seats in a single pass; -1 remains for a seat that is not
        // found.
        for (int i = 0; i < playerViews.Length; i++)
        {
            if (playerViews[i].player == null || (!playerViews[i].inGame))
                continue;

            if (playerViews[i].player.playerInfo.username == SourceName)
            {
                indexSource = i;
            }
            else if (playerViews[i].player.playerInfo.username == TargetName)
            {
                indexTarget = i;
            }
        }

        playerViews[indexTarget].SetFadedCard(cardDiscard.gameObj, false);
        cardDiscard.isOpposite = true;
        if (cardDiscard.gameObj)
        {
            cardDiscard.gameObj.GetComponent<CardPhomTexture>().inDeactive = true;
            cardDiscard.gameObj.GetComponent<CardPhomTexture>().hoverAn.SetActive(true);
        }
        int port = playerViews[indexTarget].portAn.transform.childCount;
        if (indexTarget != -1)
        {
            cardDiscard.MoveCardOnAnBaiOpposite(playerViews[indexTarget].portAn.transform, playerViews[indexTarget].portAn.transform.position, port + 1, playerViews[indexTarget].isVertical);
        }
        if (cardDiscard.gameObj)
        {
            cardDiscard.gameObj.transform.SetSiblingIndex(99);
        }

        // Score effects wait TIME_MOVE_CARD + 0.5 s and are shown only for seats still in the
        // round.
        StartCoroutine(DelayToHandle(PhomUtils.TIME_MOVE_CARD + 0.5f, () =>
        {
            if (indexSource != -1 && playerViews[indexSource].inGame)
            {
                playerViews[indexSource].OnEffectShowScore(false, Money);
            } 
            if (indexTarget != -1 && playerViews[indexTarget].inGame)
            {
                playerViews[indexTarget].OnEffectShowScore(true, Money);
            }
        }));
    }

    public void OnClearCardClicked()
    {
        // Clears the first selected card found under the hand port by calling HandleOnClick with
        // isClicked reset, then hides the clear button and switches XepLai back. Only one card is
        // cleared, matching the single-selection rule of GetCardClicked.
        foreach (Transform card in curPlayerView.portCard.transform)
        {
            if (!card.GetComponent<CardPhomTexture>())
            {
                continue;
            }
            else if (card.GetComponent<CardPhomTexture>().isClicked)
            {
                card.GetComponent<CardPhomTexture>().isClicked = false;
                card.GetComponent<CardPhomTexture>().HandleOnClick();

                clearCardClicked.SetActive(false);
                OnSwitchBtnXepLai(false);
                break;
            }
        }
    }

    private void SetActiveHaBai(ByteArray[] Cards)
    {
        btnHaBai.gameObject.SetActive(true);
        // Pre-selects every card the server listed for show-off by setting isClicked and calling
        // HandleOnClick; ids that are not in the hand are skipped.
        foreach (ByteArray byteArr in Cards)
        {
            foreach (byte card in byteArr.Bytes)
            {
                foreach (ICard c in curPlayer.playerCards)
                {
                    if (card == c.cardId)
                    {
                        c.gameObj.GetComponent<CardPhomTexture>().isClicked = true;
                        c.gameObj.GetComponent<CardPhomTexture>().HandleOnClick();
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Same pre-selection for groups given as int arrays; each value is compared with the card ids.
    /// </summary>
    private void SetActiveHaBai(int[][] Cards)
    {
        btnHaBai.gameObject.SetActive(true);
        for (int i = 0; i < Cards.Length; i++)
        {
            for (int j = 0; j < Cards[i].Length; j++)
            {
                foreach (ICard c in curPlayer.playerCards)
                {
                    if (Cards[i][j] == c.cardId)
                    {
                        c.gameObj.GetComponent<CardPhomTexture>().isClicked = true;
                        c.gameObj.GetComponent<CardPhomTexture>().HandleOnClick();
                        break;
                    }
                }
            }
        }
    }

    private void OnButtonHaBai()
    {
        Singleton<AudioManager>.Instance.PlaySound(AudioManager.SoundEfectCard.BUTTON_CLICK);
        if (!curPlayer.inTurn)
        {
            return;
        }

        this.DeactiveAllButtons();
        List<byte> listCard = new List<byte>();
        // The request holds every selected card; 2 or fewer selected cards give the error instead.
        foreach (ICard c in curPlayer.playerCards)
        {
            if (c.gameObj.GetComponent<CardPhomTexture>().isClicked)
            {
                listCard.Add(c.cardId);
            }
        }
        if (listCard.Count < 3)
        {
            curPlayerView.OnShowError("Bạn cần chọn đủ lá bài để hạ bài !!!");
            this.btnHaBai.gameObject.SetActive(true);
            return;
        }

        // inTurn is cleared and actionRequest set before sending, so OnSubmitFail can bring back
        // the HaBai button.
        this.SetActiveCurCards(false);
        actionRequest = PhomActionType.PAT_ShowOff;
        curPlayer.inTurn = false;
        Gate.instance.sendNotification((uint)(CommandEnum.REQUEST_SHOW_OFF), listCard.ToArray());
    }

    private void SetActiveGuiBai(DataPhomModel Data)
    {
        // A turn without a send list leaves the buttons and selection unchanged.
        if (Data.sendablePhomList == null)
        {
            return;
        }
        modelSent = Data.sendablePhomList;

        this.DeactiveAllButtons();
        foreach (PlayerViewPhom view in this.playerViews)
        {
            view.SetEffectGuiBai(false);
        }
        btnGuiBai.gameObject.SetActive(true);

        // Pre-selects the card of the first sendable entry and highlights every in-game seat
        // listed with that same card.
        byte cardIDActive = Data.sendablePhomList[0].card;
        foreach (ICard c in curPlayer.playerCards)
        {
            if (cardIDActive == c.cardId)
            {
                c.gameObj.GetComponent<CardPhomTexture>().isClicked = true;
                c.gameObj.GetComponent<CardPhomTexture>().HandleOnClick();
                break;
            }
        }
        int numActive = 0;
        foreach (PlayerPhomModel player in Data.sendablePhomList)
        {
            if (player.card == cardIDActive)
            {
                foreach (PlayerViewPhom playerView in playerViews)
                {
                    if (playerView.player == null || (!playerView.inGame))
                        continue;
                    if (playerView.player.playerInfo.username == player.userName)
                    {
                        numActive++;
                        playerView.SetEffectGuiBai(true);
                        btnGuiBai.gameObject.SetActive(true);
                    }
                }
            }
        }

        // When two or more seats can take the card, the single send button is replaced by per-seat
        // buttons made by SetButtonGui with the first card of each target's group, so the player
        // picks the target.
        if (numActive >= 2)
        {
            btnGuiBai.gameObject.SetActive(false);
            foreach (PlayerPhomModel player in Data.sendablePhomList)
            {
                if (player.card == cardIDActive)
                {
                    foreach (PlayerViewPhom playerView in playerViews)
                    {
                        if (playerView.player == null || (!playerView.inGame))
                            continue;
                        if (playerView.player.playerInfo.username == player.userName)
                        {
                            playerView.SetButtonGui(player.cards.Bytes[0]);
                        }
                    }
                }
            }
        }
    }

    private void OnButtonGuiBai()
    {
        Singleton<AudioManager>.Instance.PlaySound(AudioManager.SoundEfectCard.BUTTON_CLICK);
        if (!curPlayer.inTurn)
        {
            return;
        }
        this.DeactiveAllButtons();
        PhomCard card = GetCardClicked() as PhomCard;
        if (card == null)
        {
            curPlayerView.OnShowError("Bạn cần chọn lá bài để gửi !!!");
            this.btnGuiBai.gameObject.SetActive(true);
            return;
        }
        // Sends to the first modelSent entry whose card matches the selection, passing that
        // entry's card and target cards.
        int id = card.gameObj.GetComponent<CardPhomTexture>().idCard;
        bool isActive = false;
        foreach (PlayerPhomModel player in modelSent)
        {
            if (player.card == id)
            {
                actionRequest = PhomActionType.PAT_Sent;
                curPlayer.inTurn = false;
                this.SetActiveCurCards(false);
                Gate.instance.sendNotification((uint)(CommandEnum.REQUEST_SENT), new object[] { player.card, player.cards.Bytes });
                isActive = true;
                break;
            }
        }
        // A selected card that no entry lists gives an error and brings the send button back.
        if (!isActive)
        {
            curPlayerView.OnShowError("Lá bài bạn gửi không nằm trong phỏm nào cả !!!");
            this.btnGuiBai.gameObject.SetActive(true);
            return;
        }
    }

    private void EffectBocBai()
    {
        // Ends the loop once the arrow is hidden or destroyed.
        if (!(arrowSlot) || (!arrowSlot.activeSelf))
        {
            return;
        }
        arrowSlot.transform.position = new Vector3(slotCard.transform.position.x, slotCard.transform.position.y + PhomUtils.SPACE_Y_ARROW, 0);
        // Moves the arrow from SPACE_Y_ARROW down to 0.75 * SPACE_Y_ARROW above the stock; iTween
        // calls EffectBocBai on this object when done, which jumps the arrow back and repeats.
        iTween.MoveTo(arrowSlot, iTween.Hash("y", slotCard.transform.position.y + PhomUtils.SPACE_Y_ARROW * 0.75f, "time", PhomUtils.TIME_ARROW, "oncomplete", "EffectBocBai", "oncompletetarget", gameObject));
    }

    public void UpdateUserInfo(string UserName, string Money, string currency)
    {
        // Updates the balance only for the currency the game manager is using, and only for the
        // first seat whose username matches.
        if (GamePlayBase<GamePlayPhomManager>.Instance.currency.Equals(currency))
        {
            foreach (PlayerViewPhom View in playerViews)
            {
                if (View.player == null)
                    continue;

                if (View.player.playerInfo.username == UserName)
                {
                    View.txtMoney.text = Utility.Convert.ChipToK(Money);
                    break;
                }
            }
        }
    }

    private void OnTestMode()
    {
        testMode.gameObject.SetActive(true);
    }

    public void OnShowOffReponse(string UserName, ByteArray[] Data, byte[] TakeCards)
    {
        Singleton<AudioManager>.Instance.PlaySound(AudioManager.SoundEfectCard.DANH_BAI);
        List<ICard> ListCardBaiMoi = new List<ICard>();
        // For the local player, each group's cards are moved out of the hand into a temporary
        // list, which is placed on the show port as row i and then cleared for the next group. Ids
        // not in the hand are skipped.
        if (curPlayer.playerInfo.username == UserName)
        {
            SetActiveCurCards(false);
            for (int i = 0; i < Data.Length; i++)
            {
                for (int j = 0; j < Data[i].Bytes.Length; j++)
                {
                    for (int l = 0; l < curPlayer.playerCards.Count; l++)
                    {
                        if (curPlayer.playerCards[l].cardId == Data[i].Bytes[j])
                        {
                            ListCardBaiMoi.Add(curPlayer.playerCards[l]);
                            curPlayer.playerCards.RemoveAt(l);
                            break;
                        }
                    }
                }

                TranformCardsOnPortShow(curPlayerView, ListCardBaiMoi, i);
                ListCardBaiMoi.Clear();
            }
            // Closes the gaps in the hand after the moves.
            StartCoroutine(DelayToHandle(PhomUtils.TIME_MOVE_CARD + 0.1f, () =>
            {
                RePostionCurCards();
            }));
        }
        else
        {
            // Opponents' shown cards are created from their ids. Any id listed in TakeCards gets
            // the taken-card highlight, and once all groups are placed the taken-card port is
            // emptied, since those cards now appear inside the groups.
            int index = -1;

            for (int i = 0; i < playerViews.Length; i++)
            {
                if (playerViews[i].player == null)
                        continue;
                    
                if (playerViews[i].player.playerInfo.username == UserName)
                {
                    index = i;
                    break;
                }
            }

            if (index == -1)
            {
                return;
            }

            for (int i = 0; i < Data.Length; i++)
            {
                for (int j = 0; j < Data[i].Bytes.Length; j++)
                {
                    PhomCard card = new PhomCard();
                    card.InitCard(Data[i].Bytes[j], (ESide)playerViews[index].player.slotServer);

                    card.OnInstanceCard(cardPrefab, playerViews[index].portCard.transform, playerViews[index].portCard.transform.position, new Vector3(PhomUtils.SCALE_CUR_OPPOSITE, PhomUtils.SCALE_CUR_OPPOSITE, 0), Quaternion.Euler(0, 0, 0));
                    card.gameObj.GetComponent<CardPhomTexture>().SetCard(Data[i].Bytes[j]);
                    card.gameObj.GetComponent<CardPhomTexture>().idCard = Data[i].Bytes[j];
                    if (TakeCards != null)
                    {
                        foreach (byte b in TakeCards)
                        {
                            if (b == Data[i].Bytes[j])
                            {
                                card.gameObj.GetComponent<CardPhomTexture>().hoverAn.SetActive(true);
                                break;
                            }
                        }
                    }
                    ListCardBaiMoi.Add(card);
                }
                TranformCardsOnPortShow(playerViews[index], ListCardBaiMoi, i);
                ListCardBaiMoi.Clear();
            }
            playerViews[index].DeleteAllChild(playerViews[index].portAn);
        }
    }

    /// <summary>
    /// Same as the ByteArray version, with each int id cast to byte.
    /// </summary>
    public void OnShowOffReponse(string UserName, int[][] Data, byte[] TakeCards)
    {
        Singleton<AudioManager>.Instance.PlaySound(AudioManager.SoundEfectCard.DANH_BAI);
        List<ICard> ListCardBaiMoi = new List<ICard>();
        if (curPlayer.playerInfo.username == UserName)
        {
            SetActiveCurCards(false);
            for (int i = 0; i < Data.Length; i++)
            {
                for (int j = 0; j < Data[i].Length; j++)
                {
                    for (int l = 0; l < curPlayer.playerCards.Count; l++)
                    {
                        if (curPlayer.playerCards[l].cardId == (byte)Data[i][j])
                        {
                            ListCardBaiMoi.Add(curPlayer.playerCards[l]);
                            curPlayer.playerCards.RemoveAt(l);
                            break;
                        }
                    }
                }

                TranformCardsOnPortShow(curPlayerView, ListCardBaiMoi, i);
                ListCardBaiMoi.Clear();
            }
            StartCoroutine(DelayToHandle(PhomUtils.TIME_MOVE_CARD + 0.1f, () =>
            {
                RePostionCurCards();
            }));
        }
        else
        {
            int index = -1;
            for (int i = 0; i < playerViews.Length; i++)
            {
                if (playerViews[i].player == null)
                        continue;
                    
                if (playerViews[i].player.playerInfo.username == UserName)
                {
                    index = i;
                    break;
                }
            }
            if (index == -1)
            {
                return;
            }
            for (int i = 0; i < Data.Length; i++)
            {
                for (int j = 0; j < Data[i].Length; j++)
                {
                    PhomCard card = new PhomCard();
                    card.InitCard((byte)Data[i][j], (ESide)playerViews[index].player.slotServer);

                    card.OnInstanceCard(cardPrefab, playerViews[index].portCard.transform, playerViews[index].portCard.transform.position, new Vector3(PhomUtils.SCALE_CUR_OPPOSITE, PhomUtils.SCALE_CUR_OPPOSITE, 0), Quaternion.Euler(0, 0, 0));
                    card.gameObj.GetComponent<CardPhomTexture>().SetCard((byte)Data[i][j]);
                    card.gameObj.GetComponent<CardPhomTexture>().idCard = (byte)Data[i][j];
                    if (TakeCards != null)
                    {
                        foreach (byte b in TakeCards)
                        {
                            if (b == (byte)Data[i][j])
                            {
                                card.gameObj.GetComponent<CardPhomTexture>().hoverAn.SetActive(true);
                                break;
                            }
                        }
                    }
                    ListCardBaiMoi.Add(card);
                }
                TranformCardsOnPortShow(playerViews[index], ListCardBaiMoi, i);
                ListCardBaiMoi.Clear();
            }
            playerViews[index].DeleteAllChild(playerViews[index].portAn);
        }
    }

    private void TranformCardsOnPortShow(PlayerViewPhom PlayerView, List<ICard> list, int order)
    {
        // Row y = port.y - DELTA_Y_CARD_TAKE_MINE * order. When the port already holds more than 2
        // cards, rows continue below its last child with order + 1; with a step of 0.5 and the
        // last child at -0.5, row 0 goes to -1.0.
        float height = PlayerView.portShow.transform.position.y - PhomUtils.DELTA_Y_CARD_TAKE_MINE * order;
        if (PlayerView.portShow.transform.childCount > 2)
        {
            height = PlayerView.portShow.transform.GetChild(PlayerView.portShow.transform.childCount - 1).transform.position.y - PhomUtils.DELTA_Y_CARD_TAKE_MINE * (order + 1);
        }

        Vector3 posPort = new Vector3(PlayerView.portShow.transform.position.x, height, 0);

        for (int count = 0; count < list.Count; count++)
        {
            PhomCard card = list[count] as PhomCard;
            if (!card.gameObj || !card.gameObj.GetComponent<CardPhomTexture>())
            {
                continue;
            }
            // Shown cards are made non-interactive before they move.
            card.gameObj.GetComponent<CardPhomTexture>().inDeactive = true;
            card.MoveCardToDanh(PlayerView.portShow.transform, posPort, count);
        }

        // Only the local player's show-off plays the firework effect, after the move.
        if (PlayerView == curPlayerView)
        {
            StartCoroutine(DelayToHandle(PhomUtils.TIME_MOVE_CARD + 0.1f, () =>
            {
                curPlayerView.OnEffectFirework();
            }));
        }
    }
    #endregion

    //-----------------------------------------------------------------------------------------
    #region U

    private void SetActiveU()
    {
        // U is offered only to the local player during their turn and while part of the round.
        if (!curPlayer.inTurn || (!curPlayerView.inGame))
        {
            return;
        }
        canU = true;
        btnU.gameObject.SetActive(true);
        // The scale is reset before pulsing starts, in case an earlier pulse stopped part way.
        btnU.gameObject.transform.localScale = Vector3.one;
        EffectButtonU();
    }

    private void EffectButtonU()
    {
        // Stops repeating once the button is hidden, as DeactiveAllButtons does.
        if (!btnU.gameObject.activeSelf)
        {
            return;
        }

        // Each cycle drops to 0.8 scale, grows back over 2 s and restarts after 3 s.
        btnU.gameObject.transform.localScale = new Vector3(0.8f, 0.8f, 0);
        iTween.ScaleTo(btnU.gameObject, Vector3.one, 2.0f);
        StartCoroutine(DelayToHandle(3.0f, () =>
        {
            EffectButtonU();
        }));
    }

    public void OnButtonU()
    {
        Singleton<AudioManager>.Instance.PlaySound(AudioManager.SoundEfectCard.BUTTON_CLICK);
        if (!curPlayer.inTurn)
        {
            return;
        }
        this.DeactiveAllButtons();
        // Records PAT_U, so a rejection brings back both U and the discard button.
        actionRequest = PhomActionType.PAT_U;
        curPlayer.inTurn = false;
        this.SetActiveCurCards(false);
        
        Gate.instance.sendNotification((uint)(CommandEnum.ON_U));
    }

    #endregion

    //-----------------------------------------------------------------------------------------
    #region Finish Game
    public void OnFinishGame(UpdateFinishGamePhomModel Model)
    {
        // Locks the table first: seats are refreshed, buttons hidden, the hand reset and disabled,
        // and the stock faded.
        this.OnRefresherGame(Model.allData);
        DeactiveAllButtons();
        RePostionCurCards();
        SetActiveCurCards(false);
        arrowSlot.SetActive(false);
        curPlayerView.SetFaded(slotCard, true);

        long moneyAwardVe = 0;
        // Without a first-rank player the method returns here, before any seat results or the
        // result panel are shown.
        string UserNameVe = Model.allData.GetUserNameWithRank(1);
        if (UserNameVe == null)
        {
            return;
        }

        bool isU = false;
        string uType = string.Empty;

        string usernameUDen = Model.data.GetNamePlayerUDen();
        // For each seat in the round: opponents' hands are revealed from the result, piles are
        // faded, and that seat's own action result is shown. A DenTrang action marks the round as
        // U and takes uType from the data.
        foreach (PlayerViewPhom view in playerViews)
        {
            if (view.player == null || (!view.inGame))
                continue;

            view.player.inTurn = false;
            if (this.curPlayerView != view)
            {
                view.OnShowCardInPortCard(Model.data.result.GetHandWithUserName(view.player.playerInfo.username).Bytes, this.cardPrefab);
            }
            view.player.inTurn = false;
            view.SetTextState(string.Empty, true);
            view.StopCountDown();
            view.SetFaded(view.portShow, true);
            view.SetFaded(view.portCard, true);
            view.SetFaded(view.portDanh, true);

            ActionsResultPhomModel action = Model.data.result.GetActionWithUserName(view.player.playerInfo.username);
            if (action != null)
            {
                if (action.action == ((int)ActionFinishPhom.AFP_DenTrang))
                {
                    isU = true;
                    uType = Model.data.uType;
                }
                ShowStateFinish(action);
                // The seat named by GetNamePlayerUDen gets a label, and if that is the local
                // player the large banner is also set.
                if (usernameUDen != null)
                {
                    if (usernameUDen == view.player.playerInfo.username)
                    {
                        view.SetLabelHang(false, " ĐỀN Ù ");
                    }
                    if (usernameUDen == curPlayerView.player.playerInfo.username)
                    {
                        curPlayerView.SetTextBigHang(" ĐỀN Ù ");
                    }
                }
            }
        }

        // Tính tổng tiền người về nhất nhận được
        if (Model.data.result.actions != null)
        {
            // The winner's total is the sum of moneyExchange over every action that targets them;
            // actions worth 100 and 250 give 350.
            foreach (ActionsResultPhomModel action in Model.data.result.actions)
            {
                if (action.targetPlayer == UserNameVe)
                {
                    moneyAwardVe += action.moneyExchange;
                }
            }
        }

        foreach (PlayerViewPhom view in playerViews)
        {
            if (view.player == null || (!view.inGame))
                continue;

            // The winner's VeNhat state is set after the loop, so it is the last state call made
            // for that seat.
            if (view.player.playerInfo.username == UserNameVe)
            {
                view.OnSetStateFinish(moneyAwardVe, ActionFinishPhom.AFP_VeNhat, isU, uType);
                break;
            }
        }

        // The result panel opens after half the finish time; seconds are truncated before halving,
        // so 9500 ms gives 9 * 0.5 = 4.5 s. OnClearState runs first so the panel appears over a
        // cleared table.
        StartCoroutine(DelayToHandleWithResult((int)TimeSpan.FromMilliseconds(Model.data.time).TotalSeconds * 0.5f, Model.data.result, (Results) => {
            OnClearState();
            ResultPhomController result = panelResult.GetComponent<ResultPhomController>();
            result.ClearResult();
            result.SetDataResult(Results);
            panelResult.SetActive(true);
            timeStart.gameObject.SetActive(true);
            lbTitleStart.gameObject.SetActive(true);
            lbTitleStart.text = " Ván mới sẽ được bắt đầu trong giây lát. ";
        }));
    }

    private void ShowStateFinish(ActionsResultPhomModel model)
    {
        // Shows the result only on the seat of the action's source player.
        foreach (PlayerViewPhom view in playerViews)
        {
            if (view.player == null || (!view.inGame))
                continue;

            if (view.player.playerInfo.username == model.sourcePlayer)
            {
                view.OnSetStateFinish(model.moneyExchange, model.GetActionFinish(), false, string.Empty);
            }
        }
    }

    public void OnSubmitFail(string error)
    {
        // Shows the server's error, gives the turn back and restores the controls for the rejected
        // action: discard keeps U when it was on, U also brings back discard, and pick re-runs
        // SetActiveBocBai so the stock listener returns. With PAT_None only the error is shown.
        DeactiveAllButtons();
        curPlayerView.OnShowError(error);
        curPlayer.inTurn = true;
        if (actionRequest == PhomActionType.PAT_Discard)
        {
            SetActiveCurCards(true);
            OnClearCardClicked();
            this.btnDanhBai.gameObject.SetActive(true);
            if (canU)
            {
                btnU.gameObject.SetActive(true);
            }
        }
        else if (actionRequest == PhomActionType.PAT_Sent)
        {
            SetActiveCurCards(true);
            OnClearCardClicked();
            btnGuiBai.gameObject.SetActive(true);
        }
        else if (actionRequest == PhomActionType.PAT_ShowOff)
        {
            SetActiveCurCards(true);
            btnHaBai.gameObject.SetActive(true);
        }
        else if (actionRequest == PhomActionType.PAT_U)
        {
            SetActiveCurCards(true);
            btnU.gameObject.SetActive(true);
            btnDanhBai.gameObject.SetActive(true);
        }
        else if (actionRequest == PhomActionType.PAT_PickCard)
        {
            SetActiveBocBai();
            if (canAnBai)
            {
                btnAnBai.gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Xóa hết các hiệu ứng
    /// </summary>
    public void OnClearState()
    {
        // Ends any turn and clears the recorded action.
        DeactiveAllButtons();
        this.actionRequest = PhomActionType.PAT_None;

        // Un-fades and hides the stock and its counter, stops the start countdown and puts the
        // arrow back over the stock.
        curPlayerView.SetFaded(slotCard, false);
        lbNumSlotCard.gameObject.SetActive(false);
        this.txtTimeStart.gameObject.SetActive(false);
        this.btnStart.gameObject.SetActive(false);
        this.isDelayStartGame = false;
        slotCard.SetActive(false);
        arrowSlot.SetActive(false);
        arrowSlot.transform.position = new Vector3(slotCard.transform.position.x, slotCard.transform.position.y + PhomUtils.SPACE_Y_ARROW, 0);
        // Drops the turn-scoped state so nothing from the finished round is reused.
        canU = false;
        cardDiscard = null;
        curPlayer.inTurn = false;
        modelSent = null;
        // Each seat clears its own piles and effects; the centre port then loses every child named
        // NAME_CARD_PHOM left from dealing or picking.
        foreach (PlayerViewPhom view in playerViews)
        {
            view.OnClearState();
        }
        foreach (Transform t in centerPort.transform)
        {
            if (t.name == PhomUtils.NAME_CARD_PHOM)
            {
                Destroy(t.gameObject);
            }
        }
    }

    public void OnSentCardReponse(DataPhomModel Data)
    {
        Singleton<AudioManager>.Instance.PlaySound(AudioManager.SoundEfectCard.PHOM_PICKCARD);
        // The target group is the first seat whose show port holds the first card of Data.cards;
        // that seat is highlighted. If no seat has it, nothing is animated.
        int indexHeap = -1;
        for (int i = 0; i < playerViews.Length; i++)
        {
            foreach (Transform t in playerViews[i].portShow.transform)
            {
                if (t.GetComponent<CardPhomTexture>() == null)
                    continue;
                if (t.GetComponent<CardPhomTexture>().idCard == Data.cards.Bytes[0])
                {
                    indexHeap = i;
                    playerViews[i].SetEffectGuiBai(true);
                    break;
                }
            }
            if (indexHeap != -1)
            {
                break;
            }
        }

        if (indexHeap == -1)
        {
            return;
        }

        // For an opponent a new card is built from the sent id at their seat and moved to the
        // target's show port.
        if (Data.userName != curPlayer.playerInfo.username)
        {
            foreach (PlayerViewPhom playerView in playerViews)
            {
                if (playerView.player == null || (!playerView.inGame))
                    continue;

                if (Data.userName == playerView.player.playerInfo.username)
                {
                    PhomCard Card = new PhomCard();
                    Card.InitCard(Data.card, (ESide)playerView.player.slotServer);
                    Card.OnInstanceCard(cardPrefab, playerView.portCard.transform, playerView.portCard.transform.position, new Vector3(PhomUtils.SCALE_CUR_OPPOSITE, PhomUtils.SCALE_CUR_OPPOSITE, 0), Quaternion.Euler(0, 0, 0));
                    Card.gameObj.GetComponent<CardPhomTexture>().SetCard(Data.card);
                    Card.gameObj.GetComponent<CardPhomTexture>().inDeactive = true;
                    Card.gameObj.GetComponent<CardPhomTexture>().idCard = Data.card;
                    // The coroutine is started before the move and fires after TIME_MOVE_CARD +
                    // 0.5 s, when the target seat rebuilds its group with the moved card.
                    StartCoroutine(DelayToSentCard(Data, indexHeap, Card.gameObj));
                    Card.MoveCardToDanh(playerViews[indexHeap].portShow.transform, playerViews[indexHeap].portShow.transform.position, 0);
                    break;
                }
            }
        }
        else
        {
            // For the local player the matching hand card is moved, removed from the hand, and the
            // hand is laid out again after the move.
            this.SetActiveCurCards(false);
            for (int i = 0; i < curPlayer.playerCards.Count; i++)
            {
                if (curPlayer.playerCards[i].cardId == Data.card)
                {
                    PhomCard Card = curPlayer.playerCards[i] as PhomCard;
                    if (!Card.gameObj.GetComponent<CardPhomTexture>() || !Card.gameObj)
                    {
                        continue;
                    }
                    Card.gameObj.GetComponent<CardPhomTexture>().inDeactive = true;
                    StartCoroutine(DelayToSentCard(Data, indexHeap, Card.gameObj));
                    Card.MoveCardToDanh(playerViews[indexHeap].portShow.transform, playerViews[indexHeap].portShow.transform.position, 0);
                    curPlayer.playerCards.RemoveAt(i);
                    break;
                }
            }
            StartCoroutine(DelayToHandle(PhomUtils.TIME_MOVE_CARD + 0.1f, () =>
            {
                RePostionCurCards();
            }));
        }
    }


    private IEnumerator DelayToSentCard(DataPhomModel Data, int IndexTarget, GameObject Ob)
    {
        // Waits longer than the move so the card has arrived before the target seat takes it over.
        yield return new WaitForSeconds(PhomUtils.TIME_MOVE_CARD + 0.5f);
        playerViews[IndexTarget].OnSentCardReponse(Data.cards.Bytes, Ob);
    }

    // tra ve playerview ngoi truoc
    private PlayerViewPhom GetPlayerViewBehind(PlayerViewPhom PlayerView)
    {
        // Returns the in-game view seated just before the given one, or null when the given view
        // is not in the round or no name is found.
        if (!PlayerView.inGame)
        {
            return null;
        }
        int indexCur = -1;
        for (int i = 0; i < playerViews.Length; i++)
        {
            if (playerViews[i].player == null || (!playerViews[i].inGame))
                continue;

            if (PlayerView == playerViews[i])
            {
                indexCur = i;
                break;
            }
        }

        if (indexCur != -1)
        {
            // GetNameBehind starts from this seat and uses the same index as the stop point for
            // the search.
            string Name = GetNameBehind(indexCur, indexCur);

            if (Name == null)
            {
                return null;
            }

            for (int i = 0; i < playerViews.Length; i++)
            {
                if (playerViews[i].player == null || (!playerViews[i].inGame))
                    continue;

                if (playerViews[i].player.playerInfo.username == Name)
                {
                    return playerViews[i];
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Walks seats backwards from index and returns the first in-game name; from index 0 it wraps
    /// to seat 3. With index 2, seat 1 empty and seat 0 in game, the result is seat 0's name. It
    /// stops with null when the seat to check next is the starting one and is not in game.
    /// </summary>
    private string GetNameBehind(int index, int check)
    {
        if (index <= -1 || check <= -1)
        {
            return null;
        }
        if (index == 0)
        {
            if (playerViews[3].inGame)
            {
                return playerViews[3].player.playerInfo.username;
            }
            else
            {
                return this.GetNameBehind(3, check);
            }
        }
        else
        {
            if (playerViews[index - 1].inGame && playerViews[index - 1].player != null && playerViews[index - 1].player.playerInfo.username != null)
            {
                return playerViews[index - 1].player.playerInfo.username;
            }
            else
            {
                if (index - 1 == check)
                {
                    return null;
                }
                else
                {
                    return this.GetNameBehind(index - 1, check);
                }
            }

        }
    }

    private void ChuyenHaBai(string Name)
    {
        // Name is the source of a take; the discard piles around that seat are rebalanced.
        int IndexCur = -1;
        for (int i = 0; i < playerViews.Length; i++)
        {
            if (playerViews[i].player == null || (!playerViews[i].inGame))
                continue;

            if (Name == playerViews[i].player.playerInfo.username)
            {
                IndexCur = i;
                break;
            }
        }

        if (IndexCur == -1)
        {
            return;
        }

        PlayerViewPhom playerNext = this.GetPlayerViewBehind(playerViews[IndexCur]);

        if (playerNext != null)
        {
            // Acts only when the player behind has more discards than the source. The card moved
            // is the last one of that player, or of one of the next two seats behind when their
            // pile is at least as large as the first one's; the later match wins.
            if (playerNext.portDanh.transform.childCount > playerViews[IndexCur].portDanh.transform.childCount)
            {
                Transform target = playerNext.portDanh.transform.GetChild(playerNext.portDanh.transform.childCount - 1);
                PlayerViewPhom player = this.GetPlayerViewBehind(playerNext);
                if (player != null)
                {
                    if (player.portDanh.transform.childCount >= playerNext.portDanh.transform.childCount)
                    {
                        target = player.portDanh.transform.GetChild(player.portDanh.transform.childCount - 1);
                    }
                    player = this.GetPlayerViewBehind(player);
                    if (player != null)
                    {
                        if (player.portDanh.transform.childCount >= playerNext.portDanh.transform.childCount)
                        {
                            target = player.portDanh.transform.GetChild(player.portDanh.transform.childCount - 1);
                        }
                    }
                }
                // The card is reparented to the source's pile and slid to x = pos.x +
                // DELTA_X_DEAL_CARD_DANH * new count; with the source at 1 card, the moved card
                // becomes the second and sits 2 steps across.
                Vector3 pos = playerViews[IndexCur].portDanh.transform.position;
                target.transform.parent = playerViews[IndexCur].portDanh.transform;
                target.SetSiblingIndex(99);
                int length = playerViews[IndexCur].portDanh.transform.childCount;
                iTween.MoveTo(target.gameObject, iTween.Hash("x", pos.x + PhomUtils.DELTA_X_DEAL_CARD_DANH * length, "y", pos.y, "time", PhomUtils.TIME_MOVE_CARD));
            }
        }
    }


    public void OnRequestSentCard(byte Id)
    {
        bool sent = false;
        // Searches every target group for the given card id and sends the first match's own card
        // together with that group's cards. This is the path used when a seat's send button is
        // pressed.
        foreach (PlayerPhomModel player in modelSent)
        {
            foreach (byte card in player.cards.Bytes)
            {
                if (card == Id)
                {
                    curPlayer.inTurn = false;
                    actionRequest = PhomActionType.PAT_Sent;
                    this.SetActiveCurCards(false);
                    Gate.instance.sendNotification((uint)(CommandEnum.REQUEST_SENT), new object[] { player.card, player.cards.Bytes });
                    return;
                }
                if (sent)
                {
                    break;
                }
            }
        }
    }

    public void SwitchCardSentCard(byte ID, bool IsClicked)
    {
        // Clears every send effect and hides the action buttons whenever the selection changes.
        foreach (PlayerViewPhom view in this.playerViews)
        {
            if (view.player == null || (!view.inGame))
                continue;
            
            view.ClearEffectGui();
        }

        this.DeactiveAllButtons();
        if (modelSent == null)
        {
            return;
        }
        // Deselecting, or having no send list, leaves the buttons hidden; otherwise the targets
        // for ID are highlighted.
        if (IsClicked)
        {
            return;
        }
        List<PlayerViewPhom> listPlayer = new List<PlayerViewPhom>();
        foreach (PlayerPhomModel player in modelSent)
        {
            if (player.card == ID)
            {
                foreach (PlayerViewPhom playerView in playerViews)
                {
                    if (playerView.player == null || (!playerView.inGame))
                        continue;
                    
                    if (playerView.player.playerInfo.username == player.userName)
                    {
                        listPlayer.Add(playerView);
                        playerView.SetEffectGuiBai(true);
                        btnGuiBai.gameObject.SetActive(true);
                    }
                }
            }
        }

        // As in SetActiveGuiBai, two or more targets swap the send button for per-seat buttons.
        if (listPlayer.Count >= 2)
        {
            btnGuiBai.gameObject.SetActive(false);
            foreach (PlayerPhomModel player in modelSent)
            {
                if (player.card == ID)
                {
                    foreach (PlayerViewPhom playerView in playerViews)
                    {
                        if (playerView.player == null || (!playerView.inGame))
                            continue;
                        
                        if (playerView.player.playerInfo.username == player.userName)
                        {
                            playerView.SetButtonGui(player.cards.Bytes[0]);
                        }
                    }
                }
            }
        }
    }
    #endregion
    //-----------------------------------------------------------------------------------------
    #region chat

    public void OnShowChat()
    {
        ui_chat.SetActive(true);
    }

    public void CreatChatUI()
    {
        // Loads the chat prefab from Resources, connects it to the single-chat label and the seat
        // views, and opens it at once.
        GameObject obj_ui_chat = Resources.Load("UI/Chat/ui_chat") as GameObject;
        ui_chat = Instantiate(obj_ui_chat);
        ui_chat.GetComponent<ChatView>().txtSingleChat = lbChat;
        ui_chat.GetComponent<ChatView>().player_views = playerViews;
        OnShowChat();
    }

    #endregion

    //-----------------------------------------------------------------------------------------
    #region Start Game 

    private void DrawGaming(UpdateGamePhomModel Model)
    {
        // A time of zero or less is passed to the seats as -1; otherwise the milliseconds become
        // whole seconds.
        int timeCountDown = 0;
        if (Model.allData.time <= 0)
        {
            timeCountDown = -1;
        }
        else
        {
            timeCountDown = (int)TimeSpan.FromMilliseconds(Model.allData.time).TotalSeconds;
        }

        // Each player in the model redraws the first seat with the matching username, using the
        // shared card prefab.
        foreach (PlayerPhomModel playerModel in Model.allData.players)
        {
            foreach (PlayerViewPhom view in playerViews)
            {
                if (view.player == null)
                    continue;

                if (playerModel.userName == view.player.playerInfo.username)
                {
                    view.DrawGaming(playerModel, this.cardPrefab, timeCountDown);
                    break;
                }
            }
        }
        // The stock counter is written directly here, so it is shown even at zero, unlike
        // SetTextSlotCard.
        numCardInStock = Model.allData.nNocCards;
        slotCard.SetActive(true);
        slotCard.transform.localScale = new Vector3(PhomUtils.SCALE_CUR_OPPOSITE, PhomUtils.SCALE_CUR_OPPOSITE, 0);
        lbNumSlotCard.gameObject.SetActive(true);
        lbNumSlotCard.text = numCardInStock.ToString();

        // Rebuilds the local player's turn controls from the saved phase, as OnTurn does,
        // including the recorded actionRequest so a rejected request can still be restored.
        foreach (PlayerPhomModel player in Model.allData.players)
        {
            if (player.userName == curPlayer.playerInfo.username)
            {
                if (player.GetState() == StatePlayerPhom.SPP_InTurn)
                {
                    if (player.inTurnData.canU)
                    {
                        SetActiveU();
                    }
                    if (player.GetInTurnState() == InTurnStatePhom.ITSP_Discard)
                    {
                        actionRequest = PhomActionType.PAT_Discard;
                        btnDanhBai.gameObject.SetActive(true);
                        btnXepLai.gameObject.SetActive(true);
                    }
                    else if (player.GetInTurnState() == InTurnStatePhom.ITSP_ShowOff)
                    {
                        actionRequest = PhomActionType.PAT_ShowOff;
                        btnHaBai.gameObject.SetActive(true);
                        if (player.inTurnData.phomList != null && player.inTurnData.phomList.Length > 0)
                        {
                            SetActiveHaBai(player.inTurnData.phomList);
                        }
                    }
                    else if (player.GetInTurnState() == InTurnStatePhom.ITSP_Sent)
                    {
                        actionRequest = PhomActionType.PAT_Sent;
                        SetActiveGuiBai(player.inTurnData);
                    }
                    else if (player.GetInTurnState() == InTurnStatePhom.ITSP_PickCard)
                    {
                        // On a restore the take option is set up before the pick controls;
                        // SetActiveBocBai then disables the hand cards.
                        if (player.inTurnData.canTake)
                        {
                            SetActiveAnBai(curPlayer.playerInfo.username, player.inTurnData.card);
                        }

                        SetActiveBocBai();
                        actionRequest = PhomActionType.PAT_PickCard;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Cập nhật lại trạng thái khi hồi phục
    /// </summary>
    /// <param name="Data"></param>
    private void OnRefresherGame(AllDataPhomModel Data)
    {
        // Only a game in progress is refreshed. The start countdown is cancelled with -1, and the
        // stock is shown if hidden and set from nNocCards.
        if (Data.GetGameState() == PhomGameState.PGS_PLAYING)
        {
            this.delayTimeStart = -1f;
            this.isDelayStartGame = false;
            this.txtTimeStart.gameObject.SetActive(false);
            this.btnStart.gameObject.SetActive(false);
            this.lbTitleStart.gameObject.SetActive(false);
            if (!slotCard.activeSelf)
            {
                slotCard.SetActive(true);
                slotCard.transform.localScale = new Vector3(PhomUtils.SCALE_CUR_OPPOSITE, PhomUtils.SCALE_CUR_OPPOSITE, 0);
                lbNumSlotCard.gameObject.SetActive(true);
            }
            numCardInStock = Data.nNocCards;
            this.SetTextSlotCard();
            // Each player model refreshes the first seat with the matching username.
            foreach (PlayerPhomModel player in Data.players)
            {
                foreach (PlayerViewPhom Pview in playerViews)
                {
                    if (Pview.player == null)
                        continue;

                    if (player.userName == Pview.player.playerInfo.username)
                    {
                        Pview.OnRefreshGame(player, this.cardPrefab);
                        break;
                    }
                }
            }
        }
    }

    #endregion

    //-----------------------------------------------------------------------------------------
    #region DragSwap
    public void OnDragCardSwap(byte IdScource, byte IdTarget)
    {
        // Moves the dragged card so it sits right after the target. Example with [A,B,C,D], source
        // A and target C: inserting C again gives [A,B,C,C,D], the swaps give [C,B,C,A,D], and
        // removing index 0 leaves [B,C,A,D].
        if (IdScource == IdTarget)
        {
            return;
        }
        int index = GetIndexWithID(IdScource);
        int indexTarget = GetIndexWithID(IdTarget);
        if (index == -1 || indexTarget == -1)
        {
            return;
        }

        // The duplicate entry is the same card object, so the source is looked up again because
        // its index may have moved by one.
        PhomCard temp = curPlayer.playerCards[indexTarget] as PhomCard;
        curPlayer.playerCards.Insert(indexTarget, temp);
        
        index = this.GetIndexWithID(IdScource);

        Swap2CardOnDrag(curPlayer.playerCards, indexTarget + 1, index);

        Swap2CardOnDrag(curPlayer.playerCards, indexTarget, index);
        curPlayer.playerCards.RemoveAt(index);

        RePostionCurCards();

    }

    private void Swap2CardOnDrag(List<ICard> list, int indexA, int indexB)
    {
        // Lists with fewer than two cards are left unchanged.
        if (list.Count < 2)
        {
            return;
        }
        ICard temp = list[indexA];
        list[indexA] = list[indexB];
        list[indexB] = temp;
    }

    private int GetIndexWithID(byte Id)
    {
        // Returns the first hand index with the id, or -1 when there is no hand or no match.
        if (curPlayer.playerCards == null)
        {
            return -1;
        }
        for (int i = 0; i < curPlayer.playerCards.Count; i++)
        {
            if (curPlayer.playerCards[i].cardId == Id)
            {
                return i;
            }
        }
        return -1;
    }
    #endregion

    //-----------------------------------------------------------------------------------------
    #region Clear State

    private void OnClearArrowSentCard()
    {
        // Hides every seat's send arrow, and in show ports holding at least two cards destroys
        // children carrying a ButtonGuiController.
        foreach (PlayerViewPhom playerView in playerViews)
        {
            playerView.arrowGui.SetActive(false);
            if (playerView.portShow.transform.childCount < 2)
            {
                continue;
            }

            foreach (Transform t in playerView.portShow.transform)
            {
                if (t.GetComponent<ButtonGuiController>())
                {
                    Destroy(t.gameObject);
                }
            }
        }
    }
    #endregion
}
