using SimpleJSON;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static Utility;
using MVC.entrance.gate;
using Sfs2X.Entities.Data;

public class GamePlayTLMNView : MonoBehaviour
{
    /// <summary>
    /// Horizontal gap in local units between adjacent cards in the local hand when ShorCard lays
    /// them out; the card at index 3 lands at portcard's x + 165.
    /// </summary>
    public const float SPACE_CARD = 55;

    #region SHOW_CARD

    /// <summary>
    /// Parent and anchor for every discarded card, and the point where dealt cards start before
    /// they fly to their seats.
    /// </summary>
    public GameObject centerPort;


    public GameObject cardPrefab;
    #endregion

    #region UI_INFORMATION
    public GameObject testMode;
    public Button btnDiscard;
    public Button btReady;
    public Button btnStart;
    public Button btnSkip;
    public Button btnSetting;
    public Button btnExit;
    public Button btnTestMode;
    #endregion

    #region OBJECT INROOM
    /// <summary>
    /// Seat views indexed by side minus one; element 0 is read as the local player by
    /// currentPlayer, so it must hold the local user's seat.
    /// </summary>
    public PlayerViewTLMN[] playerView;
    #endregion

    #region VFX
    public List<Sprite> lstSprite = null;
    public GameObject efectCenter;
    public GameObject portcard;
    public GameObject timeStart;
    public Text lblRoomId;
    public Text lblBetRoom;
    public Text txtTimeStart;
    /// <summary>
    /// Seconds left on the pre-start countdown. Update decrements it and hides timeStart when it
    /// crosses zero; 0 means no countdown is running.
    /// </summary>
    public float delayTimeStart = 0;
    #endregion

    #region CHAT
    private GameObject ui_chat;
    public Text singleChat;
    public Button btnChat;

    #endregion

    /// <summary>
    /// True while a pre-start countdown is pending; UpdateMaster reads it to decide whether the
    /// master may see the start button.
    /// </summary>
    public bool isDelayStartGame = false;

    /// <summary>
    /// Depends on playerView[0] being the local user's seat; its player is null until that slot has
    /// been filled.
    /// </summary>
    public IPlayer currentPlayer
    {
        get { return playerView[0].player; }
    }


    /// <summary>
    /// Discard groups keyed by a rising integer so Keys.Min() is always the oldest group; the
    /// bookkeeping in Discard and ShowDiscardWhenResume trims it to two entries.
    /// </summary>
    Dictionary<int, List<ICard>> listTrash = new Dictionary<int, List<ICard>>();

    /// <summary>
    /// The discard group being built for the current call; it is added to listTrash once it holds
    /// at least one card.
    /// </summary>
    public List<ICard> tempTurnTrash;

    /// <summary>
    /// Replaces any inspector value of portcard with the scene object named "PortCard", which
    /// ShorCard uses as the x origin of the hand.
    /// </summary>
    public void FindObject()
    {
        portcard = GameObject.Find("PortCard");
    }

    /// <summary>
    /// Registration happens in Awake so the mediator is in place before any Start runs; OnDestroy
    /// undoes both the mediator and the dialog subscription.
    /// </summary>
    protected virtual void Awake()
    {

        MVC.entrance.gate.Gate.instance.registerMediator(new GamePlayTLMNMediator(this, (uint)Command.GAMEPLAY));

        ManagerSingleton<EventDispatcher>.Instance.EventDialogConfirm += OnDialogConfirm;
    }

    /// <summary>
    /// Appends the room id to whatever label text is already set in the scene, so a second call
    /// would append it again.
    /// </summary>
    protected virtual void Start()
    {
        FindObject();
        lblRoomId.text += Singleton<GameManager>.Instance.room.Id;
        btnDiscard.onClick.AddListener(() => { OnDiscard(); });
        btReady.onClick.AddListener(() => { OnReady(); });
        btnStart.onClick.AddListener(() => { OnButtonStart(); });
        btnSkip.onClick.AddListener(() => { OnSkip(); });
        btnTestMode.onClick.AddListener(() => { OnTestMode(); });
        // Discard and skip stay hidden until Turn or a card click enables them.
        HideAllButtonCmd();
        btnChat.onClick.AddListener(() => { OnShowChat(); });
        CreatChatUI();
    }

    /// <summary>
    /// Both the in-room quit and the Escape-key quit confirmations lead to the same QUIT
    /// notification.
    /// </summary>
    protected virtual void OnDialogConfirm(eDialogSureType type)
    {
        if (type == eDialogSureType.eQuitRoom)
            Gate.instance.sendNotification((uint)command.GamePlay.QUIT);
        if (type == eDialogSureType.eQuit)
            Gate.instance.sendNotification((uint)command.GamePlay.QUIT);
    }

    /// <summary>
    /// Sends a ping notification on every frame, then runs the start countdown and the Escape
    /// check.
    /// </summary>
    public virtual void Update()
    {
        Gate.instance.sendNotification((uint)MVC.entrance.gate.Command.GET_PING);

        if (delayTimeStart > 0)
        {
            delayTimeStart = delayTimeStart - Time.deltaTime;
            // Truncates toward zero, so 4.7 seconds left shows as "4 s".
            txtTimeStart.text = (int)delayTimeStart + " s";
            if (delayTimeStart <= 0)
            {
                isDelayStartGame = false;
                timeStart.SetActive(false);
            }
        }
        if (UnityEngine.Input.GetKeyDown(KeyCode.Escape))
        {
            // The answer to this dialog comes back through OnDialogConfirm as eQuit.
            UIManager.Instance.ShowConfirm(eDialogSureType.eQuit, "Bạn thoát phòng khi đang chơi sẽ bị xử thua.\nBạn có chắc chắn muốn thoát");
        }
    }

    private void OnTestMode()
    {
        testMode.gameObject.SetActive(true);
    }

    void OnDiscard() { Gate.instance.sendNotification((uint)command.GamePlay.DISCARD); }

    void OnReady() { Gate.instance.sendNotification((uint)command.GamePlay.READY); }

    void OnButtonStart() { Gate.instance.sendNotification((uint)command.GamePlay.START_NEW_GAME); }

    void OnSkip() { Gate.instance.sendNotification((uint)command.GamePlay.PASS); }



    #region button event

    void OnCommandProcess() { }



    #endregion

    public void ShowStartButton()
    {
    }
    public void ShowReadyButton()
    {

    }
    #region Override Func
    public virtual void OnDestroy()
    {
        MVC.entrance.gate.Gate.instance.removeMediator((uint)Command.GAMEPLAY);
        GamePlayBase<GamePlayTLMNManager>.Instance.ClearPlayersInGame();
        ManagerSingleton<EventDispatcher>.Instance.EventDialogConfirm -= OnDialogConfirm;
    }

    /// <summary>
    /// Seats the player by side: a side whose integer value is 1 fills playerView[0]. Showing
    /// btnInfo is what later makes the slot count as active for FindPlayerView and GetPlayerActive.
    /// </summary>
    public virtual void AddSlot(IPlayer player)
    {
        PlayerViewTLMN info = playerView[(int)player.mSide - 1];
        info.btnInfo.gameObject.SetActive(true);
        if (info.btnInvite != null)
        {
            info.btnInvite.gameObject.SetActive(false);
        }
        info.SetData(player);
        if (player.isMaster)
        {
            UpdateMaster(player);
        }
        Singleton<AudioManager>.Instance.PlaySound(AudioManager.SoundEfectCard.PLAYER_JOIN_ROOM);
    }

    /// <summary>
    /// Matches by username among active slots, then resets the slot: it clears the result icon with
    /// ShowWin(3), destroys the hand's card objects, empties the list, hides btnInfo so the slot is
    /// no longer active, and shows the invite button again.
    /// </summary>
    public virtual void RemoveSlot(IPlayer player)
    {
        for (int i = 0; i < playerView.Length; i++)
        {
            if (playerView[i].btnInfo.isActiveAndEnabled && playerView[i].player.playerInfo.username == player.playerInfo.username)
            {
                PlayerViewTLMN info = playerView[i];
                info.ShowWin(3);
                info.player.inTurn = false;
                foreach (ICard card in info.player.playerCards)
                {
                    if (card != null && card.gameObj != null)
                    {
                        card.gameObj.SetActive(false);
                        Destroy(card.gameObj);
                    }
                }
                info.player.playerCards.Clear();
                info.btnInfo.gameObject.SetActive(false);
                if (info.btnInvite != null)
                {
                    info.btnInvite.gameObject.SetActive(true);
                }
                info.imgCardBlack.gameObject.SetActive(false);
                info.PlayerUp();
                Singleton<AudioManager>.Instance.PlaySound(AudioManager.SoundEfectCard.PLAYER_LEAVE_ROOM);
            }
        }
    }

    /// <summary>
    /// Shows a transfer between two seats: the source is shown the negated amount and the target
    /// the positive amount. Either side is skipped if its username is not in an active slot.
    /// </summary>
    public void HandShowMoneyExchange(SFSObject obj)
    {
        PlayerViewTLMN targetPlayer = FindPlayerView(obj.GetUtfString("targetPlayer"));
        PlayerViewTLMN sourcePlayer = FindPlayerView(obj.GetUtfString("sourcePlayer"));
        if(sourcePlayer != null)
        {
            sourcePlayer.ShowMoneyExchange(obj.GetLong("money") * (-1));
        }
        if (targetPlayer != null)
        {
            targetPlayer.ShowMoneyExchange(obj.GetLong("money"));
        }
    }

    /// <summary>
    /// Only the waiting-for-deal state, sent either as a name or as "2", starts the countdown.
    /// model.time is in milliseconds, so 5500 becomes 5.5 s and then 5 after the int cast.
    /// </summary>
    public virtual void HandUpdateGame(UpdateGameModel model)
    {
        lblBetRoom.text = "Mức cược " + Singleton<GameManager>.Instance.betRoom.Chip();
        // isDelayStartGame is set even when time is 0, which still lets UpdateMaster offer the
        // start button.
        if (model.gameState == "waitingDealing" || model.gameState == "2")
        {
            isDelayStartGame = true;

            if (model.time > 0)
            {
                ShowStartTime((int)TimeSpan.FromMilliseconds(model.time).TotalSeconds);
            }
        }
    }

    /// <summary>
    /// Shows the master badge on the matching active seat. The start button appears only if the
    /// local user is master, a start delay is pending and the room has more than one player.
    /// </summary>
    public void UpdateMaster(IPlayer player)
    {
        foreach (PlayerViewTLMN item in playerView)
        {
            if (item.btnInfo.isActiveAndEnabled)
            {
                if(item.player != null)
                {
                    if(item.player.playerInfo.username == player.playerInfo.username)
                    {
                        item.master.SetActive(true);
                        if(currentPlayer.isMaster)
                        {
                            if(isDelayStartGame && GamePlayBase<GamePlayTLMNManager>.Instance.playersInRoom.Count > 1)
                            {
                                btnStart.gameObject.SetActive(true);
                            }
                        }
                    }
                  }
            }
        }
    }

    public void ShowBettingWhenResume(long betting)
    {
        lblBetRoom.text = "Mức cược " + betting.Chip();
    }

    /// <summary>
    /// Rebuilds the centre pile from card ids after a resume. Older groups are destroyed only when
    /// more than one is stored; the new cards are then added as the newest group with the same
    /// two-group trimming that Discard uses.
    /// </summary>
    public void ShowDiscardWhenResume(byte[] cards)
    {
        if (listTrash != null && listTrash.Count > 1)
        {
            foreach (List<ICard> card in listTrash.Values)
            {
                foreach (ICard item in card)
                {
                    Destroy(item.gameObj);
                }
            }
            listTrash.Clear();
        }

        // tempTurnTrash is replaced only when there are cards; with none, the earlier list is kept
        // and nothing is added to listTrash.
        if(cards.Length >0)
        {
            tempTurnTrash = new List<ICard>();
        }
        for (int i = 0; i < cards.Length; i++)
        {
            ICard tempCards = new TLMNCard();
            tempCards.InitCard(cards[i], ESide.Side_0);
            if (tempCards != null)
            {
                if (tempCards.gameObj == null)
                {
                    // New cards are created at the centre at half scale, turned 180° on y; the
                    // rotation is reset to zero a few lines later, once each card has been placed.
                    tempCards.OnInstanceCard(cardPrefab, centerPort.transform, centerPort.transform.position, new Vector3(.5f, .5f, .5f), Quaternion.Euler(0f, 180f, 0f));
                }

                tempCards.gameObj.SetActive(true);
                tempCards.gameObj.GetComponent<CardTexture>().SetCard(tempCards.cardId);

                tempCards.gameObj.transform.SetParent(centerPort.transform);

                // The index and total let OnDisCard spread the group around the centre position.
                tempCards.OnDisCard(i, centerPort.transform.position, cards.Length);

                tempCards.gameObj.transform.rotation = Quaternion.Euler(Vector3.zero);
                tempCards.gameObj.GetComponent<CardTexture>().DisibleClickCard = true;
                tempCards.ChangeState(CardState.DisCard);


                tempTurnTrash.Add(tempCards);
            }
        }

        // Adds the group under max key + 1 so keys keep rising across groups; with an empty
        // dictionary the key is 1.
        if (cards.Length > 0)
        {
            if (listTrash.Count > 0)
            {
                listTrash.Add(listTrash.Keys.Max() + 1, tempTurnTrash);
            }
            else
            {
                listTrash.Add(listTrash.Count + 1, tempTurnTrash);
            }

            List<int> keyMath = new List<int>();
            // With a third group present, the oldest (smallest key) group is destroyed and
            // removed. Keys are collected first and removed after the destroy loop, so the
            // dictionary is not changed while it is being read.
            if (listTrash.Count > 2)
            {
                keyMath.Add(listTrash.Keys.Min());
            }

            if (listTrash.Count > 2)
            {
                foreach (ICard iCard in listTrash[listTrash.Keys.Min()])
                {
                    Destroy(iCard.gameObj);
                }
            }
            foreach (int item in keyMath)
            {
                listTrash.Remove(item);
            }

            keyMath.Clear();

            // When two groups remain, the older one is raised 40 local units so the newer group
            // does not cover it. Each group is raised once, on the call where it becomes the older
            // of two.
            if (listTrash.Count == 2)
            {
                foreach (var item in listTrash[listTrash.Keys.Min()])
                {
                    item.gameObj.transform.localPosition = new Vector3(item.gameObj.transform.localPosition.x, item.gameObj.transform.localPosition.y + 40, 0);
                }
            }
        }

    }

    /// <summary>
    /// Moves a discard to the centre. For the local user the real card objects are taken from the
    /// hand by id; for other seats, placeholder cards are taken from the front of their hand and
    /// given the discarded ids. An empty discard by the local user only lowers the picked cards.
    /// The same call then files the group into listTrash.
    /// </summary>
    public virtual void Discard(byte[] cards, string userName, int handSize)
    {
        PlayerViewTLMN info = FindPlayerView(userName);
        if (info != null)
        {
            tempTurnTrash = new List<ICard>();
            info.StopCountDown();
            // Clearing inTurn here makes CheckButtonEnable hide the discard button until the next
            // Turn call.
            if (info.player.playerInfo.username == Singleton<GameManager>.Instance.userInfo.username)
            {
                currentPlayer.inTurn = false;
            }
            if (info != null && cards.Length > 0)
            {
                if (currentPlayer.playerInfo.username == userName)
                {
                    for (int i = 0; i < cards.Length; i++)
                    {
                        // Ids not found in the hand are skipped, so the group can hold fewer cards
                        // than were sent.
                        ICard temp = info.player.playerCards.Find(x => x.cardId == cards[i]);
                        if (temp != null)
                        {
                            temp.gameObj.SetActive(true);
                            temp.ChangeState(CardState.DisCard);

                            temp.gameObj.transform.SetParent(centerPort.transform);
                            temp.gameObj.GetComponent<CardTexture>().DisibleClickCard = true;
                            temp.OnDisCard(i, centerPort.transform.localPosition, cards.Length);
                            StartCoroutine(Utility.Input.CreateEfect(efectCenter, "efect_DissCard_", 0, 3, 0.5f, lstSprite));
                            tempTurnTrash.Add(temp);
                            // Removing the card before ShorCard lets the remaining hand close the
                            // gap, since ShorCard spaces cards by their list index.
                            currentPlayer.playerCards.Remove(temp);
                            ShorCard();
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < cards.Length; i++)
                    {
                        // Other seats' hands are only placeholders, so the front card is reused
                        // and re-initialised with the real id; the loop stops taking cards once
                        // the hand is empty.
                        if (info.player.playerCards.Count > 0)
                        {

                            ICard temp = info.player.playerCards[0];
                            if (temp.gameObj == null)
                            {
                                // Placeholder cards may not have an object yet; one is created at
                                // the centre, turned face down, before being revealed.
                                info.player.playerCards[0].OnInstanceCard(cardPrefab, info.transform, centerPort.transform.position, new Vector3(.5f, .5f, .5f), Quaternion.Euler(0f, 180f, 0f));
                            }

                            temp.gameObj.SetActive(true);

                            temp.InitCard(cards[i], info.player.mSide);

                            temp.gameObj.GetComponent<CardTexture>().SetCard(temp.cardId);
                            temp.gameObj.transform.SetParent(centerPort.transform);
                            temp.OnDisCard(i, centerPort.transform.localPosition, cards.Length);
                            temp.gameObj.transform.rotation = Quaternion.Euler(Vector3.zero);
                            temp.gameObj.GetComponent<CardTexture>().DisibleClickCard = true;
                            temp.ChangeState(CardState.DisCard);

                            info.player.playerCards.Remove(temp);
                            tempTurnTrash.Add(temp);
                        }
                    }
                    // The server's handSize is used for the counter instead of the list count.
                    info.ShowNumberCard(handSize);
                }
                // The discard sound pair starts 0.4 s apart, half of the 0.8 passed in.
                StartCoroutine(HandDelaySound(0.8F));
               
            }
            else if(info != null && cards.Length == 0 && info.player.playerInfo.username == Singleton<GameManager>.Instance.userInfo.username)
            {
                DownCard();
            }

            // Same trimming as in ShowDiscardWhenResume: keep the newest two groups and raise the
            // older one by 40 units.
            if (tempTurnTrash.Count > 0)
            {
                if (listTrash.Count > 0)
                {
                    listTrash.Add(listTrash.Keys.Max() + 1, tempTurnTrash);
                }
                else
                {
                    listTrash.Add(listTrash.Count + 1, tempTurnTrash);
                }

                List<int> keyMath = new List<int>();
                if (listTrash.Count > 2)
                {
                    keyMath.Add(listTrash.Keys.Min());
                }

                if (listTrash.Count > 2)
                {
                    foreach (ICard iCard in listTrash[listTrash.Keys.Min()])
                    {
                        Destroy(iCard.gameObj);
                    }
                }
                foreach (int item in keyMath)
                {
                    listTrash.Remove(item);
                }

                keyMath.Clear();

                if (listTrash.Count == 2)
                {
                    foreach (var item in listTrash[listTrash.Keys.Min()])
                    {
                        item.gameObj.transform.localPosition = new Vector3(item.gameObj.transform.localPosition.x, item.gameObj.transform.localPosition.y + 40, 0);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Plays the first card sound at once and the second after time/2 seconds; it only runs when
    /// started with StartCoroutine.
    /// </summary>
    public IEnumerator HandDelaySound(float time)
    {
        Singleton<AudioManager>.Instance.PlaySound(AudioManager.SoundEfectCard.BAI_BAY);
        yield return new WaitForSeconds(time/2);
        Singleton<AudioManager>.Instance.PlaySound(AudioManager.SoundEfectCard.DANH_BAI);
    }

    public virtual void ShowStartTime(int time)
    {
        ShowMsgCenter(time, "Ván bài sẽ bắt đầu sau :",true);
        isDelayStartGame = true;
    }

    /// <summary>
    /// Does nothing when time is 0 or less. Otherwise it shows the title, starts the countdown that
    /// Update counts down, and shows the start button only to the master when showBtn is true.
    /// </summary>
    public void ShowMsgCenter(int time, string msg,bool showBtn)
    {
        if (time > 0)
        {
            timeStart.SetActive(true);
            timeStart.gameObject.transform.FindChild("lblTitle").GetComponentInChildren<Text>().text = msg;
            delayTimeStart = time;

            if(currentPlayer != null)
            {
                if (currentPlayer.isMaster)
                {
                    if(showBtn && btnStart != null)
                    {
                        btnStart.gameObject.SetActive(true);
                    }
                }
            }
           
        }
    }

    /// <summary>
    /// Stops the countdown at once without waiting for Update to reach zero; isDelayStartGame is
    /// left as it is.
    /// </summary>
    public void StopTimeStart()
    {
        delayTimeStart = 0;
        timeStart.SetActive(false);
    }

    /// <summary>
    /// Shows the sprites lstSprite[begin] up to lstSprite[end - 1] on img, one every 0.1 s, after
    /// the initial delay; begin 0 and end 3 show three frames over 0.3 s, then img is hidden.
    /// </summary>
    public IEnumerator CreateEfect(GameObject img, string nameImg, int begin, int end, float delay)
    {
        yield return new WaitForSeconds(delay);
        img.SetActive(true);
        for (int i = begin; i < end; i++)
        {
            img.GetComponent<SpriteRenderer>().sprite = lstSprite[i];
            yield return new WaitForSeconds(0.1f);
        }
        img.SetActive(false);
    }

    /// <summary>
    /// Reveals a finished player's hand: it places one small card per revealed id, but only as many
    /// as the seat still has in playerCards. Cards sit 20 units apart and appear 0.1 s apart, and
    /// the counter is then set to 0.
    /// </summary>
    public virtual void ShowCardFinish(SummaryTLMN model)
    {
        btnStart.gameObject.SetActive(false);
        btnSkip.gameObject.SetActive(false);

        PlayerViewTLMN info = FindPlayerView(model.userName);
        // Only seats that are still occupied are revealed.
        if (info != null && info.btnInfo.gameObject.activeInHierarchy)
        {
            Vector3 vt = info.transform.localPosition;
            for (int j = 0; j < model.hand.Bytes.Length; j++)
            {
                if (j < info.player.playerCards.Count)
                {
                    info.player.playerCards[j].OnInstanceCard(cardPrefab, info.PotFinish, info.transform.position, new Vector3(.3f, .3f, .3f), Quaternion.identity);

                    info.player.playerCards[j].OnShowCard(new Vector3(j * 20,0,vt.z),Vector3.zero,0, j * .1f, model.hand.Bytes[j]);

                }
            }
            info.ShowNumberCard(0);
        }
    }

    /// <summary>
    /// Shows end-of-game icons and money changes. For the finish type matching the literal,
    /// winners, whether given as a list or as one name, get iconResult[2] with the type text and
    /// the other two icons hidden. Otherwise the single winner gets ShowWin(1). In both cases other
    /// seats still holding cards get ShowWin(0).
    /// </summary>
    public void ShowEfectWin(FinishTLMNModel model)
    {
        if (model != null)
        {
            if ("Thắng trắng".Equals(model.finishType))
            {
                if (model.winners != null)
                {
                    for (int j = 0; j < model.winners.Length; j++)
                    {
                        foreach (PlayerViewTLMN item in playerView)
                        {
                            if (item.player != null)
                            {
                                if (model.winners[j].Equals(item.player.playerInfo.username))
                                {
                                    item.iconResult[2].transform.FindChild("Text").GetComponent<Text>().text = "Thắng trắng\n<color=#0B32FFFF>" + model.thangTrangType + "</color>";
                                    item.iconResult[2].gameObject.SetActive(true);
                                    item.iconResult[1].gameObject.SetActive(false);
                                    item.iconResult[0].gameObject.SetActive(false);
                                }
                                else
                                {
                                    // In the list case, a seat already marked as a winner on an
                                    // earlier pass keeps its icon instead of being marked as a
                                    // loser.
                                    if (!item.iconResult[2].IsActive())
                                    {
                                        if(item.player.playerCards.Count > 0)
                                        {
                                            item.ShowWin(0);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                if (model.winner != null)
                {
                    foreach (PlayerViewTLMN item in playerView)
                    {
                        if (item.player != null)
                        {
                            if (model.winner.Equals(item.player.playerInfo.username))
                            {
                                item.iconResult[2].transform.FindChild("Text").GetComponent<Text>().text = "Thắng trắng\n<color=#0B32FFFF>" + model.thangTrangType + "</color>";
                                item.iconResult[2].gameObject.SetActive(true);
                                item.iconResult[1].gameObject.SetActive(false);
                                item.iconResult[0].gameObject.SetActive(false);
                            }
                            else
                            {
                                if (item.player.playerCards.Count > 0)
                                {
                                    item.ShowWin(0);
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                if (model.winner != null)
                {
                    PlayerViewTLMN info = FindPlayerView(model.winner);
                    if (info != null)
                    {
                        info.ShowWin(1);
                        foreach (PlayerViewTLMN item in playerView)
                        {
                            if (item.player != null)
                            {
                                if (item.player.playerInfo.username != info.player.playerInfo.username)
                                {
                                    if (item.player.playerCards.Count > 0)
                                    {
                                        item.ShowWin(0);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Money changes are shown for each summary entry whose username is in an active slot,
            // whichever finish type applied.
            for (int i = 0; i < model.result.summary.Length; i++)
            {
                SummaryTLMN summary = model.result.summary[i];

                PlayerViewTLMN info = FindPlayerView(summary.userName);
                if (info != null)
                {
                    info.ShowMoneyExchange(summary.moneyExchange);
                }
            }
        }

    }
    /// <summary>
    /// Shows the wait message without a start button, then clears the table at once through
    /// RestartGame.
    /// </summary>
    public virtual void ShowDelayFinish(float time)
    {
        ShowMsgCenter((int)time, "Đợi người chơi khác sẵn sàng :",false);
        RestartGame();

    }

    /// <summary>
    /// Deals the hands already stored in each active seat's playerCards. It ends the countdown and
    /// hides start, creates each card face down at the centre, and sends it to its seat 0.1 s after
    /// the one before.
    /// </summary>
    public virtual void DrawCard()
    {
        isDelayStartGame = false;
        StopTimeStart();
        btnStart.gameObject.SetActive(false);
        Singleton<AudioManager>.Instance.PlaySound(AudioManager.SoundEfectCard.BAI_CHIA);
        for (int i = 0; i < playerView.Length; i++)
        {
            if (playerView[i].btnInfo.gameObject.activeInHierarchy)
            {
                for (int j = 0; j < playerView[i].player.playerCards.Count; j++)
                {
                    playerView[i].player.playerCards[j].OnInstanceCard(cardPrefab, playerView[i].transform, centerPort.transform.position, new Vector3(.5f, .5f, .5f), Quaternion.Euler(0f, 180f, 0f));
                    playerView[i].player.playerCards[j].OnMoveCard(playerView[i].transform, playerView[i].transform.position, 1, (float)(0.1 * j), j);
                    // The counter rises with each card, so it ends at the hand size.
                    playerView[i].ShowNumberCard(j + 1);
                }
            }
        }
    }

    /// <summary>
    /// Sets every picked card in the local hand back to None and lowers its object, used when a
    /// discard comes back empty.
    /// </summary>
    private void DownCard()
    {
        for (int i = 0; i < currentPlayer.playerCards.Count; i++)
        {
            if (currentPlayer.playerCards[i].state == CardState.Pickup)
            {
                currentPlayer.playerCards[i].ChangeState(CardState.None);
                currentPlayer.playerCards[i].gameObj.GetComponent<CardTexture>().DownCard();
            }
        }
    }

    /// <summary>
    /// Lays the local hand out left to right from portcard over 0.5 s and resets every card to
    /// None, which also drops any picked cards. It needs portcard, set by FindObject in Start.
    /// </summary>
    public virtual void ShorCard()
    {
        for (int i = 0; i < currentPlayer.playerCards.Count; i++)
        {
            currentPlayer.playerCards[i].ChangeState(CardState.None);
            iTween.MoveTo(currentPlayer.playerCards[i].gameObj, iTween.Hash("x", portcard.transform.localPosition.x + (i * SPACE_CARD), "time", .5f, "islocal", true));
        }
    }

    /// <summary>
    /// Marks whose turn it is and starts that seat's countdown (time in milliseconds, shown as
    /// whole seconds); every other active seat is taken out of turn. A new turn first clears the
    /// whole centre pile.
    /// </summary>
    public virtual void Turn(string username, bool newturn, float time)
    {

        if (newturn)
        {
            foreach (List<ICard> card in listTrash.Values)
            {
                foreach (ICard item in card)
                {
                    Destroy(item.gameObj);
                }
            }
            listTrash.Clear();
        }
        for (int i = 0; i < playerView.Length; i++)
        {
            if (playerView[i].btnInfo.gameObject.activeInHierarchy)
            {
                if (playerView[i].player != null)
                {
                    if (playerView[i].player.playerInfo.username == username)
                    {
                        playerView[i].player.inTurn = true;
                        playerView[i].StartCountDown((int)TimeSpan.FromMilliseconds(time).TotalSeconds, 0);
                    }
                    else
                    {
                        playerView[i].player.inTurn = false;
                        playerView[i].StopCountDown();
                    }
                }
            }
        }

        if (username == Singleton<GameManager>.Instance.userInfo.username)
        {
            Singleton<AudioManager>.Instance.PlaySound(AudioManager.SoundEfectCard.TURN_START);
            // Skip is offered only when the turn is not new.
            if (!newturn)
            {
                btnSkip.gameObject.SetActive(true);
            }
            // Recomputes the discard button for the cards already picked.
            CheckButtonEnable();

        }
        else
        {
            HideAllButtonCmd();
        }
    }
    #endregion

    /// <summary>
    /// Re-applies the pick visual for the clicked card from its current state, then refreshes the
    /// discard button.
    /// </summary>
    public void OnCardClick(byte cardID)
    {
        foreach (ICard item in currentPlayer.playerCards)
        {
            if (item.cardId == cardID)
            {
                if (item.state == CardState.Pickup)
                {
                    item.gameObj.GetComponent<CardTexture>().OnPickCard(true);
                }
                else
                {
                    item.gameObj.GetComponent<CardTexture>().OnPickCard(false);
                }
            }
        }
        CheckButtonEnable();
    }

    public void DisplayMessageWarning(MessageInGameModel model)
    {
    }

    /// <summary>
    /// Updates a seat's money label only when the currency matches the game manager's; str is used
    /// as the username and str2 as the amount formatted by ChipToK.
    /// </summary>
    public void UpdateUserInfo(string str, string str2, string currency)
    {
        if (GamePlayBase<GamePlayTLMNManager>.Instance.currency.Equals(currency))
        {
            PlayerViewTLMN player_view = FindPlayerView(str);
            if (player_view != null)
            {
                player_view.txtMoney.text = str2.ChipToK();
            }
        }
    }

    /// <summary>
    /// Clears the table for the next game: it hides command buttons, resets each active seat with
    /// ShowWin(3), destroys and empties every hand, and destroys every discard group. DestroyObject
    /// is Unity's older alias for Destroy.
    /// </summary>
    public virtual void RestartGame()
    {
        HideAllButtonCmd();
        foreach (PlayerViewTLMN item in GetPlayerActive())
        {
            item.ShowWin(3);
            if (item.player != null)
            {
                item.player.inTurn = false;
                foreach (ICard card in item.player.playerCards)
                {
                    if (card != null && card.gameObj != null)
                    {
                        card.gameObj.SetActive(false);
                        Destroy(card.gameObj);
                    }
                }
                item.player.playerCards.Clear();
            }
        }
        foreach (List<ICard> card in listTrash.Values)
        {
            foreach (ICard item in card)
            {
                DestroyObject(item.gameObj);
            }
        }
        listTrash.Clear();
    }

    /// <summary>
    /// Discard shows when the local user is in turn with at least one picked card. Otherwise it is
    /// hidden, and if no active seat is in turn, CheckForDiscard may still show it.
    /// </summary>
    void CheckButtonEnable()
    {
        if (currentPlayer != null && currentPlayer.inTurn && currentPlayer.playerCards.FindAll(x => x.state == CardState.Pickup).Count > 0)
        {
            btnDiscard.gameObject.SetActive(true);
        }
        else
        {
            btnDiscard.gameObject.SetActive(false);

            if (GetPlayerActive().Find(x => x.player.inTurn) == null)
            {
                CheckForDiscard();
            }
        }
    }

    /// <summary>
    /// Accepts exactly eight picked cards that, once sorted by cardId, form four pairs of equal
    /// rank with each pair one rank above the previous one. For example ranks 5,5,6,6,7,7,8,8 pass,
    /// while 5,5,6,6,8,8,9,9 fail at the middle step.
    /// </summary>
    public void CheckForDiscard()
    {
         if (currentPlayer.playerCards.FindAll(x => x.state == CardState.Pickup).Count == 8)
        {
            List<ICard> lstPickup = Utility.CreateSortList<ICard>(currentPlayer.playerCards.FindAll(x => x.state == CardState.Pickup), "cardId", true);
            if (lstPickup[0].getRank() == lstPickup[1].getRank()
                    && lstPickup[2].getRank() == lstPickup[3].getRank()
                    && lstPickup[4].getRank() == lstPickup[5].getRank()
                    && lstPickup[6].getRank() == lstPickup[7].getRank()
                    && GetRank(lstPickup[0].getRank() + 1) == GetRank(lstPickup[2].getRank())
                    && GetRank(lstPickup[2].getRank() + 1) == GetRank(lstPickup[4].getRank())
                    && GetRank(lstPickup[4].getRank() + 1) == GetRank(lstPickup[6].getRank()))
            {
                btnDiscard.gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Returns its input unchanged, so the consecutive-rank test above compares raw rank + 1.
    /// </summary>
    private int GetRank(int index)
    {
        return index;
    }

    /// <summary>
    /// Returns the occupied seats in playerView order, judged only by whether btnInfo is active in
    /// the hierarchy.
    /// </summary>
    public List<PlayerViewTLMN> GetPlayerActive()
    {
        List<PlayerViewTLMN> temp = new List<PlayerViewTLMN>();
        for (int i = 0; i < playerView.Length; i++)
        {
            if (playerView[i].btnInfo.gameObject.activeInHierarchy)
            {
                temp.Add(playerView[i]);
            }
        }
        return temp;
    }

    /// <summary>
    /// Returns the first occupied seat whose player has this username, or null when none does;
    /// callers check for null.
    /// </summary>
    public PlayerViewTLMN FindPlayerView(string username)
    {
        for (int i = 0; i < playerView.Length; i++)
        {
            if (playerView[i].btnInfo.gameObject.activeInHierarchy)
            {
                if (playerView[i].player != null)
                {
                    if (playerView[i].player.playerInfo.username == username)
                    {
                        return playerView[i];
                    }
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Hides only discard and skip; start and ready are left as they are.
    /// </summary>
    void HideAllButtonCmd()
    {
        btnDiscard.gameObject.SetActive(false);
        btnSkip.gameObject.SetActive(false);
    }

    /// <summary>
    /// Loads the chat prefab from Resources, creates one instance, and hands it the single-chat
    /// label and the seat array so messages can be shown on seats, then shows it.
    /// </summary>
    public void CreatChatUI()
    {
        GameObject chat = Resources.Load("UI/Chat/ui_chat") as GameObject;
        ui_chat = Instantiate(chat);
        ui_chat.GetComponent<ChatView>().txtSingleChat = singleChat;
        ui_chat.GetComponent<ChatView>().player_views = playerView;
        OnShowChat();
    }

    public void OnShowChat()
    {
        ui_chat.SetActive(true);
    }

    /// <summary>
    /// Destroys every CardTexture object in the scene, including hand and pile cards; the lists in
    /// listTrash and playerCards are not changed by this call.
    /// </summary>
    public void OnClearState()
    {
        foreach (CardTexture card in FindObjectsOfType<CardTexture>())
        {
            if (card.gameObject != null)
            {
                Destroy(card.gameObject);
            }
        }
    }
}
