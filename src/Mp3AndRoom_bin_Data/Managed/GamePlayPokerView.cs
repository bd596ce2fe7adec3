/*
 * Drives the client-side table view for a poker-style round, built on top of GamePlayTLMNView's
 * seats, cards and timers. Awake registers a mediator that forwards game-play notifications to the
 * handlers here. On a turn change, the view shows only the action buttons the server allows and
 * stores the bet bounds. Action notices update each seat's label, bet and sound, state changes
 * flip the five community cards, and end-of-turn pot data sends chips into pot views. Button
 * presses send StatusPokerRequest messages through NetworkEngine. At the finish, best hands are
 * highlighted, pot chips fly to the winners, and ClearAllWheneStartGame tears the round down; a
 * new start countdown runs that same cleanup at once.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using Sfs2X;
using Sfs2X.Requests;
using Sfs2X.Util;
using Sfs2X.Entities;
using MVC.entrance.gate;
using System.Linq;


public class GamePlayPokerView : GamePlayTLMNView
{

    /// <summary>
    /// Label whose child Slider picks the raise amount; the label shows the chosen amount formatted
    /// as chips.
    /// </summary>
    public Text txtSliderRaise;
    /// <summary>
    /// Hand-rank labels for the help panel; HandOnClickViewCardHelp paints the chosen one yellow
    /// and the rest white.
    /// </summary>
    public Text[] lblResult;
    public Transform contentCardResult;
    public Button btnRaise;
    public Button btnAllin;
    public Button btnCall;
    public Button btnCheck;
    public Button btnFold;
    /// <summary>
    /// Amount sent with a BET request; written by OnChangeSliderRaise and SetMoneySlider.
    /// </summary>
    private long moneyBet = 0;
    public GameObject iconXu, iconIP;
    /// <summary>
    /// Position in lstPotMoney of the next pot view to reveal when a pot completes; HandEndTurn
    /// advances it, and the finish sequence and cleanup reset it to 0.
    /// </summary>
    private int indexPotMoney = 0;
    public GameObject sliderRaise;
    public Image imgIconRaise;
    /// <summary>
    /// Betting bounds for the local player's turn, copied from turn data in ChangeTurn and
    /// SetTurnCurrentPlayer and used to scale the raise slider.
    /// </summary>
    public long minMoneyBet, maxMoneyBet;
    public Sprite sprXu, sprIp;
    /// <summary>
    /// Avatar border sprites: the Active ones while a player's best hand is shown, the Default ones
    /// afterwards; the "2" variants go to other players, the plain ones to the local player.
    /// </summary>
    public Sprite sprBorderActive, sprBorderActive2, sprBorderActiveWP;
    public Sprite sprBorderDefault, sprBorderDefaultWP, sprBorderDefault2;
    /// <summary>
    /// Dimming overlay that ShowLightPlayer places just below the highlighted player in draw order.
    /// </summary>
    public GameObject bg_transparent;
    public GameObject objFinish, objLstPlayer;
    /// <summary>
    /// The five community cards created by DrawCenterCard, kept in board order; HandChangeState
    /// acts only while all five exist.
    /// </summary>
    List<CardTexture> lstCardCenter = new List<CardTexture> ();
    /// <summary>
    /// Pot views, revealed in order through indexPotMoney and matched by pot id in the finish
    /// sequence.
    /// </summary>
    public List<PotsPokerView> lstPotMoney = new List<PotsPokerView> ();
    public List<FinishPokerView> lstFinish = new List<FinishPokerView> ();
    /// <summary>
    /// Sample cards in the hand help panel, filled by position from SetCardHelp.
    /// </summary>
    public List<CardTexture> lstCardHelp = new List<CardTexture> ();
    public List<Sprite> lstSprResult = new List<Sprite>();
    // Use this for initialization

    void Start ()
    {
        // Appends the room id to whatever text the label already holds, so the label's starting
        // text acts as a prefix.
        lblRoomId.text += GameManager.Instance.room.Id;
        // Each slider move recomputes moneyBet and the label through OnChangeSliderRaise, reading
        // the slider's current value.
        txtSliderRaise.GetComponentInChildren<Slider> ().onValueChanged.AddListener (delegate { OnChangeSliderRaise (txtSliderRaise.GetComponentInChildren<Slider> ().value); });
        btnRaise.onClick.AddListener (OnClickRaise);
        btnAllin.onClick.AddListener (OnClickAllIn);
        btnCall.onClick.AddListener (OnClickCall);
        btnCheck.onClick.AddListener (OnClickCheck);
        btnFold.onClick.AddListener (OnClickFold);
        // Action buttons start hidden; CheckShowButton reveals them on the local player's turn.
        DisableButton ();
       
        btnChat.onClick.AddListener (delegate {
            OnShowChat();
        });
         CreatChatUI();
    }

    /// <summary>
    /// Highlights the chosen rank label, then loads a fixed five-card sample for indexes 0 to 9;
    /// any other index in range of lblResult only changes label colors.
    /// </summary>
    public void HandOnClickViewCardHelp (int index)
    {
        foreach (Text t in lblResult){
            t.color = Color.white;
        }
        lblResult [index].color = Color.yellow;
        // Each case hands five card codes straight to CardTexture.SetCard; the view doesn't
        // interpret them.
        switch (index) {
        case 0:
            SetCardHelp (new byte[]{ 38, 42, 46, 50, 2 });
                break;
        case 1:
            SetCardHelp (new byte[]{ 7, 11, 15, 19, 23 });
                break;
        case 2:
            SetCardHelp (new byte[]{ 12,13,14,15,5 });         
                break;
        case 3:
            SetCardHelp (new byte[]{ 36,37,38,18,19});         
                break;
        case 4:
            SetCardHelp (new byte[]{ 11,23,27,39,51});         
                break;
        case 5:
            SetCardHelp (new byte[]{ 18,23,27,28,33});         
                break;
        case 6:
            SetCardHelp (new byte[]{ 28,29,30,7,13});         
                break;
        case 7:
            SetCardHelp (new byte[]{ 28,29,10,11,5});         
                break;
        case 8:
            SetCardHelp (new byte[]{ 33,34,21,46,5});         
                break;
        case 9:
            SetCardHelp (new byte[]{ 22,30,41,49,0});      
                break;
        default:
                break;
        }
    }

    /// <summary>
    /// Copies codes to the help cards by position, so the array needs at least as many entries as
    /// lstCardHelp has cards.
    /// </summary>
    private void SetCardHelp (byte[] lstCard)
    {
        for (int i = 0; i < lstCardHelp.Count; i++) {
            lstCardHelp [i].SetCard (lstCard [i]);
        }
    }

    /// <summary>
    /// After a 0.1 s pause, tweens pot view potId to _position in local space over one second.
    /// </summary>
    public IEnumerator ShowEfectMoneyPot (int count, int potId, Transform _position)
    {
        yield return new WaitForSeconds (0.1f);
        iTween.MoveTo (lstPotMoney [potId].gameObject, iTween.Hash ("position", _position, "islocal", true, "time", 1f));
    }

    /// <summary>
    /// Flips the cards one after another. Each card gets a rotation tween, and its face is set
    /// halfway through the tween time. When the two arrays differ in length, nothing is flipped.
    /// With _time 0, as the finish sequence passes, each WaitForSeconds(0) still waits a frame, so
    /// the cards change on successive frames.
    /// </summary>
    public IEnumerator ShowCardPoker (CardTexture[] _lstCard, float _time, byte[] _lstValueCard)
    {
        if (_lstCard.Length == _lstValueCard.Length) {
            for (int i = 0; i < _lstCard.Length; i++) {
                iTween.RotateTo (_lstCard [i].gameObject, iTween.Hash ("y", 0.5f, "easeType", "easeInOutBack", "time", _time));
                yield return new WaitForSeconds (_time / 2f);
                _lstCard [i].SetCard (_lstValueCard [i]);
            }
        }
    }

    public void ShowLight (string _userName)
    {
        PlayerViewTLMN player = FindPlayerView (_userName);
        if (player != null) {
            Utility.ShowErrorLog (player.transform.localPosition);
        } else {
            
        }
    }

    /// <summary>
    /// Same flip sequence as ShowCardPoker, but each card ends face-down through SetCardBlack;
    /// cleanup calls it with time 0.
    /// </summary>
    IEnumerator ShowCardBlackPoker (CardTexture[] _lstCard, float _time)
    {
        foreach (CardTexture card in _lstCard) {
            iTween.RotateTo (card.gameObject, iTween.Hash ("y", 0.5f, "easeType", "easeInOutBack", "time", _time));
            yield return new WaitForSeconds (_time / 2f);
            card.SetCardBlack ();
        }
    }

    /// <summary>
    /// Walks the server's pots. A done pot takes the next free pot view and shows its id and
    /// amount. Each seated contributor then sends 10 chips into it, and their bet display is
    /// cleared. An open pot only refreshes each contributor's shown bet. Example: after a reset,
    /// two done pots in one message fill lstPotMoney[0] and [1] and leave indexPotMoney at 2.
    /// </summary>
    public void HandEndTurn (ActionGamePokerModel model)
    {
        foreach (Pots pot in model.data.pots) {
            if (pot.isDone) {
                lstPotMoney [indexPotMoney].gameObject.SetActive (true);
                lstPotMoney [indexPotMoney].SetValuePot (pot.id, pot.money);
                foreach (string userWin in pot.contributors) {
                    PlayerViewTLMN playerView = FindPlayerView (userWin);
                    // A seat counts as occupied when its info button is active, the same test used
                    // throughout this view.
                    if ((playerView != null) && (playerView.btnInfo.isActiveAndEnabled)) {
                        StartCoroutine (EfectMoveChip (10, 0.1f, playerView.transform, lstPotMoney [indexPotMoney].gameObject));
                        playerView.DisAbleBetPoker ();
                        // Players with isDisableAction set keep their result image.
                        if (!playerView.isDisableAction) {
                            playerView.imgResult.gameObject.SetActive (false);
                        }
                    }
                }
        
                indexPotMoney++;
            } else {
                foreach (InfoPoker info in pot.info) {
                    PlayerViewTLMN playerView = FindPlayerView (info.userName);
                    if (playerView != null) {
                        playerView.ShowBetPoker (GamePlayTLMNManager.Instance.currency, info.money);
                    }
                }
            }
        }
    }

    /// <summary>
    /// The raise button works as a two-step toggle, and its label text holds the state. The first
    /// press opens the slider at the minimum bet and relabels the button "Ok". The second press
    /// hides the slider and sends BET with moneyBet. Changing either label string changes this
    /// behavior.
    /// </summary>
    private void OnClickRaise ()
    {
        if (btnRaise.GetComponentInChildren<Text> ().text.Equals ("Ok")) {
            btnRaise.GetComponentInChildren<Text> ().text = "Tố";
            // The slider is hidden by scaling it to zero, not by deactivating it, so its object
            // stays active.
            sliderRaise.transform.localScale = Vector3.zero;
            NetworkEngine.SendGamePlayExtensionRequest (new StatusPokerRequest ((byte)ActionGamePoker.BET, moneyBet));

        } else {
            btnRaise.GetComponentInChildren<Text> ().text = "Ok";
            sliderRaise.transform.localScale = Vector3.one;
            SetMoneySlider ();
        }
    }

    /// <summary>
    /// All-in, call, check and fold each send one action code with no amount; the buttons stay
    /// visible until HandChangeStatus or CheckShowButton calls DisableButton.
    /// </summary>
    private void OnClickAllIn ()
    {
        NetworkEngine.SendGamePlayExtensionRequest (new StatusPokerRequest ((byte)ActionGamePoker.ALL_IN));
    }

    private void OnClickCall ()
    {
        NetworkEngine.SendGamePlayExtensionRequest (new StatusPokerRequest ((byte)ActionGamePoker.CALL));
    }

    private void OnClickCheck ()
    {
        NetworkEngine.SendGamePlayExtensionRequest (new StatusPokerRequest ((byte)ActionGamePoker.CHECK));
    }

    private void OnClickFold ()
    {
        NetworkEngine.SendGamePlayExtensionRequest (new StatusPokerRequest ((byte)ActionGamePoker.FOLD));
    }

    protected override void Awake ()
    {
        // Notifications reach this view through the mediator registered here under GAME_PLAY;
        // OnDestroy removes the same id and unhooks the same dialog handler.
        MVC.entrance.gate.Gate.instance.registerMediator (new GamePlayPokerMediator (this, (uint)eMediatorType.GAME_PLAY));
        ManagerSingleton<EventDispatcher>.Instance.EventDialogConfirm += OnDialogConfirm;
        // The grid layout is turned off so DrawCenterCard's tweens alone set the center card
        // positions.
        contentCardResult.GetComponent<GridLayoutGroup> ().enabled = false;
    }

    public override void OnDestroy ()
    {
        MVC.entrance.gate.Gate.instance.removeMediator ((uint)eMediatorType.GAME_PLAY);
        // Clearing the manager's player list on destroy keeps seats from carrying over into the
        // next table.
        GamePlayTLMNManager.Instance.ClearPlayersInGame ();
        ManagerSingleton<EventDispatcher>.Instance.EventDialogConfirm -= OnDialogConfirm;
    }

    #region SetSlider

    /// <summary>
    /// Slider values count multiples of the room bet. At either end the exact bound is used, so a
    /// bound that isn't a multiple of betRoom is still sent exactly. In between, the amount is the
    /// slider value times betRoom. Example: betRoom 100, min 250 and max 1000 give a slider of 2 to
    /// 10. Value 2 yields 250, value 5 yields 500, and value 10 yields 1000.
    /// </summary>
    private void OnChangeSliderRaise (float value)
    {
        if (value == txtSliderRaise.GetComponentInChildren<Slider> ().maxValue) {
            txtSliderRaise.text = Utility.Convert.Chip (maxMoneyBet);
            moneyBet = maxMoneyBet;
        } else if (value == txtSliderRaise.GetComponentInChildren<Slider> ().minValue) {
            txtSliderRaise.text = Utility.Convert.Chip (minMoneyBet);
            moneyBet = minMoneyBet;
        } else {
            txtSliderRaise.text = Utility.Convert.Chip (value * GameManager.Instance.betRoom);
            moneyBet = (long)value * GameManager.Instance.betRoom;
        }
    }

    public void SetMoneySlider ()
    {
        // Integer division sets the range, so min 250 and max 1000 at betRoom 100 become 2 and 10.
        txtSliderRaise.GetComponentInChildren<Slider> ().maxValue = maxMoneyBet / GameManager.Instance.betRoom;
        txtSliderRaise.GetComponentInChildren<Slider> ().minValue = minMoneyBet / GameManager.Instance.betRoom;
        txtSliderRaise.GetComponentInChildren<Slider> ().value = txtSliderRaise.GetComponentInChildren<Slider> ().minValue;
        // The label and moneyBet are set straight to the exact minimum, matching what
        // OnChangeSliderRaise yields at minValue.
        txtSliderRaise.text = Utility.Convert.Chip (minMoneyBet);
        moneyBet = minMoneyBet;
    }

    #endregion

    /// <summary>
    /// Frees the leaving player's seat, matched by username among occupied seats. It hides the info
    /// button and every round decoration, shows the invite button, and plays the leave sound. The
    /// loop doesn't stop at the first match.
    /// </summary>
    public override void RemoveSlot (IPlayer player)
    {
        for (int i = 0; i < playerView.Length; i++) {
            if (playerView [i].btnInfo.isActiveAndEnabled) {
                if (playerView [i].player.playerInfo.username == player.playerInfo.username) {
                    PlayerViewTLMN playerV = playerView [i];
                    playerV.btnInfo.gameObject.SetActive (false);
                    playerV.btnInvite.gameObject.SetActive (true);
                    playerV.imgFinishMoney.gameObject.SetActive (false);
                    playerV.EnablePlayerCard (false);
                    playerV.resultFinish.gameObject.SetActive (false);
                    playerV.imgTextResult.gameObject.SetActive (false);
                    playerV.imgDealer.gameObject.SetActive (false);
                    playerV.imgBorderWin.gameObject.SetActive (false);
                    playerV.imgBet.gameObject.SetActive (false);
                    // imgMyFinish may be unset on some seats, so it is checked before use.
                    if (playerV.imgMyFinish != null) {
                        playerV.imgMyFinish.gameObject.SetActive (false);
                    }
                    playerV.PlayerUp ();
                    Singleton<AudioManager>.Instance.PlaySound (AudioManager.SoundEfectCard.PLAYER_LEAVE_ROOM);
                }
            }
        }
    }

    /// <summary>
    /// After one second, replays a snapshot of community cards and pots. The raw data is wrapped
    /// into the models that HandChangeState and HandEndTurn take; an empty array skips that part.
    /// HandChangeState still does nothing until five center cards exist.
    /// </summary>
    public IEnumerator HandViewPoker (ByteArray _card, Pots[] _pots, byte _gameState)
    {
        yield return new WaitForSeconds (1);
        if (_card.Length > 0) {
            ChageStateModel model = new ChageStateModel ();
            model.data = new DataPokerModel ();
            model.data.communityCards = _card;
            model.data.gameState = _gameState;
            HandChangeState (model);
        }
        if (_pots.Length > 0) {
            ActionGamePokerModel modelPot = new ActionGamePokerModel ();
            modelPot.data = new Data ();
            modelPot.data.pots = _pots;
            HandEndTurn (modelPot);
        }
    }

    /// <summary>
    /// Shows one player's action. It first stops that seat's countdown. For the local player, it
    /// also resets the raise label and hides every action button. Bet, raise, all-in and call show
    /// currentBetting with a coin sound. Check only shows its label. Fold greys that seat's cards
    /// with #696969.
    /// </summary>
    public virtual void HandChangeStatus (ActionGamePokerModel model)
    {
        PlayerViewTLMN playerInfo = FindPlayerView (model.data.userName);
        if (playerInfo != null) {
            playerInfo.StopCountDown ();
            // Only the acting local player loses the buttons; other players' actions leave them as
            // they are.
            if (playerInfo.player.playerInfo.username.Equals (GameManager.Instance.userInfo.username)) {
                if (btnRaise.isActiveAndEnabled) {
                    btnRaise.GetComponentInChildren<Text> ().text = "Tố";
                }
                DisableButton ();
            }
            switch ((ActionGamePoker)model.action) {
            case ActionGamePoker.BET:
            case ActionGamePoker.RAISE:
                playerInfo.ShowStatePoker ("TỐ", "#e90b00", false);
                playerInfo.ShowBetPoker (GamePlayTLMNManager.Instance.currency, model.data.currentBetting);
                Singleton<AudioManager>.Instance.PlaySound (AudioManager.SoundEfectCard.COIN_DROP);
                break;
            case ActionGamePoker.ALL_IN:
                playerInfo.ShowStatePoker ("TẤT TAY", "#54e600", true);
                playerInfo.ShowBetPoker (GamePlayTLMNManager.Instance.currency, model.data.currentBetting);
                Singleton<AudioManager>.Instance.PlaySound (AudioManager.SoundEfectCard.COIN_DROP);
                break;
            case ActionGamePoker.CALL:
                playerInfo.ShowStatePoker ("THEO", "#0096ba", false);
                playerInfo.ShowBetPoker (GamePlayTLMNManager.Instance.currency, model.data.currentBetting);
                Singleton<AudioManager>.Instance.PlaySound (AudioManager.SoundEfectCard.COIN_DROP);
                break;
            case ActionGamePoker.CHECK:
                playerInfo.ShowStatePoker ("XEM BÀI", "#9900cc", false);
                break;
            case ActionGamePoker.FOLD:
                playerInfo.ShowStatePoker ("BỎ BÀI", "#9900cc", true);
                Color myColor = new Color ();
                ColorUtility.TryParseHtmlString ("#696969", out myColor);
                foreach (CardTexture card in playerInfo.playerCard) {
                    card.backgroundCard.GetComponent<Image> ().color = myColor;
                }
                break;
            default:
                break;
            }

        }
    }

    /// <summary>
    /// Compares each incoming code with the card shown at that position and flips only those that
    /// differ, so a repeated state message replays nothing. Example: if the first three positions
    /// already show the incoming codes and a fourth code arrives, only position 3 flips.
    /// </summary>
    public void HandChangeState (ChageStateModel model)
    {
        if (lstCardCenter.Count == 5) {
            for (int i = 0; i < model.data.communityCards.Bytes.Length; i++) {
                if (lstCardCenter [i].cardValue != model.data.communityCards.Bytes [i]) {
                    StartCoroutine (ShowCardPokerCenter (lstCardCenter [i].gameObject, 1f, model.data.communityCards.Bytes [i]));
                }
            }
        }  
    }

    /// <summary>
    /// Rotates the card to y 0 and sets its face after 40% of the tween time, which is 0.4 s for
    /// the 1 s used by HandChangeState.
    /// </summary>
    IEnumerator ShowCardPokerCenter (GameObject _card, float _time, byte _valueCard)
    {
        iTween.RotateTo (_card.gameObject, iTween.Hash ("y", 0f, "easeType", "easeOutQuad", "time", _time));
        yield return new WaitForSeconds (_time / 2.5f);
        _card.GetComponent<CardTexture> ().SetCard (_valueCard);
    }

    /// <summary>
    /// Stores the new money on the named seat and shows it in K-formatted chips. The scan stops
    /// right after the local player's seat matches; other names scan every seat.
    /// </summary>
    public void UpdateMoneyPoker (string userName, long money)
    {
        foreach (PlayerViewTLMN player in playerView) {
            if (player.btnInfo.isActiveAndEnabled) {
                if (player.player.playerInfo.username.Equals (userName)) {
                    player.player.playerInfo.money = money;
                    player.txtMoney.text = Utility.Convert.ChipToK (money);
                    if (player.player.playerInfo.username.Equals (GameManager.Instance.userInfo.username)) {
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// A new start countdown wipes the last round at once. It stops every coroutine on this view,
    /// including a pending 5 s finish cleanup and running animations. It then runs the cleanup with
    /// no delay and destroys the local player's card objects.
    /// </summary>
    public override void ShowStartTime (int time)
    {
        base.ShowStartTime (time);
        StopAllCoroutines ();
        StartCoroutine (ClearAllWheneStartGame (0));
        foreach (ICard card in currentPlayer.playerCards) {
            Destroy (card.gameObj);
        }
        currentPlayer.playerCards.Clear ();
    }

    /// <summary>
    /// Deals the hands. Each seated player's card objects are created at the deal point and moved
    /// to the seat, with card j delayed by 0.1 × j seconds. Five face-down center cards are then
    /// created by DrawCenterCard, which also hides the deal point.
    /// </summary>
    public override void DrawCard ()
    {
        centerPort.SetActive (true);
        isDelayStartGame = false;

        StopTimeStart ();
        btnStart.gameObject.SetActive (false);
        Singleton<AudioManager>.Instance.PlaySound (AudioManager.SoundEfectCard.BAI_CHIA);
        for (int i = 0; i < playerView.Length; i++) {
            if (playerView [i].btnInfo.gameObject.activeInHierarchy) {
                for (int j = 0; j < playerView [i].player.playerCards.Count; j++) {

                    playerView [i].player.playerCards [j].OnInstanceCard (cardPrefab, playerView [i].transform, centerPort.transform.position, new Vector3 (0.5f, 0.5f, 0.5f), Quaternion.Euler (0, 180, 0));

                    playerView [i].player.playerCards [j].OnMoveCard (playerView [i].transform, playerView [i].transform.position, 1f, (0.1f) * j, j);
                    playerView [i].EnablePlayerCard (true);
                }
            }
        }
        StartCoroutine (DrawCenterCard ());
    }

    /// <summary>
    /// Refreshes the bet label; a game state of 8 or more starts a deal, and the XU currency swaps
    /// the raise icon sprite.
    /// </summary>
    public void HandUpdateGame (UpdateDataModel model)
    {
        lblBetRoom.text = "Mức cược " + Utility.Convert.Chip (GameManager.Instance.betRoom);
        if (model.data.gameState >= 8) {
            DrawCard ();
        }
        if (GamePlayTLMNManager.Instance.currency.Equals ("XU")) {
            imgIconRaise.GetComponentInChildren<Image> ().sprite = sprXu;
        }
    }

    private void ShowLightPlayer (PlayerViewTLMN player)
    {
        // The overlay goes to the end first and the player after it, so the player draws above the
        // overlay.
        bg_transparent.transform.SetAsLastSibling ();
        player.transform.SetAsLastSibling ();
        SetBorderAvatar (player, true);
    }

    /// <summary>
    /// Picks the border sprite by highlight state and by whether the seat is the local player.
    /// </summary>
    private void SetBorderAvatar (PlayerViewTLMN player, bool isShowBorder)
    {
        if (isShowBorder) {
            bg_transparent.gameObject.SetActive (true);
            if (!player.player.playerInfo.username.Equals (GameManager.Instance.userInfo.username)) {
                player.isElse.GetComponent<Image> ().sprite = sprBorderActive2;
            } else {
                player.isElse.GetComponent<Image> ().sprite = sprBorderActive;
            }
        } else {
            if (!player.player.playerInfo.username.Equals (GameManager.Instance.userInfo.username)) {
                player.isElse.GetComponent<Image> ().sprite = sprBorderDefault2;
            } else {
                player.isElse.GetComponent<Image> ().sprite = sprBorderDefault;
            }
        }
       
    }

    /// <summary>
    /// Runs the finish sequence in order. Other players' hands are revealed, and each best hand of
    /// five or more cards is highlighted with a 2 s pause. The local seat, playerView[0], is
    /// highlighted with its own card objects as well. Pot chips then move to the winners, money
    /// changes and win effects are shown, card colors are restored, and cleanup is scheduled after
    /// 5 s.
    /// </summary>
    public virtual IEnumerator ShowFinishPoker (FinishPokerModel model)
    {
        foreach (PlayerWinPoker player in model.data.players) {
            if (player.userName != null) {
                // The local player's hand is already face-up, so only other players get their
                // cards set and flipped here.
                if (!GameManager.Instance.userInfo.username.Equals (player.userName)) {
                    PlayerViewTLMN playerView = FindPlayerView (player.userName);
                    if (playerView != null) {
                        playerView.StopCountDown ();
                        playerView.DisAbleBetPoker ();
                        playerView.imgResult.gameObject.SetActive (false);
                        if (player.cards != null)
                        {
                            playerView.SetCardPoker(player.cards.Bytes);
                            StartCoroutine(ShowCardPoker(playerView.playerCard, 0, player.cards.Bytes));
                        }
                        if (player.bestCards != null)
                        {
                            // Only a best hand of more than four codes gets the highlight and the
                            // 2 s pause.
                            if (player.bestCards.Bytes.Length > 4)
                            {
                                StartCoroutine(ShowEfectCardFinish(playerView.playerCard, player.bestCards.Bytes, playerView));
                                yield return new WaitForSeconds(2);
                            }
                        }
                    }
                } else {
                    playerView [0].StopCountDown ();
                    playerView [0].DisAbleBetPoker ();
                    playerView [0].imgResult.gameObject.SetActive (false);
                    if (player.bestCards != null) {
                        if (player.bestCards.Bytes.Length > 4) {
                            StartCoroutine (ShowEfectCardFinish (playerView [0].playerCard, player.bestCards.Bytes, playerView [0], playerView [0].player.playerCards));

                            yield return new WaitForSeconds (2);
                        }
                    }

                }
            }
        }
        foreach (Pots pots in model.data.pots) {
            // Pots are matched by id, and only visible pot views send their chips to the winners.
            PotsPokerView pot = lstPotMoney.Find (x => x.id == pots.id);
            if (pot != null) {
                if (pot.isActiveAndEnabled) {
                    string[] winners = pots.winners;
                    foreach (string userWin in winners) {
                        PlayerViewTLMN player = FindPlayerView (userWin);
                        if (player != null && player.btnInfo.isActiveAndEnabled) {
                            StartCoroutine (EfectMoveLstChip (pot.GetComponent<PotsPokerView> ().lstChipPot, 0.1f, pot.transform, player.gameObject));
                        }
                    }
                }
            }
        }
        foreach (PlayerWinPoker player in model.data.players) {
            PlayerViewTLMN playerWin = FindPlayerView (player.userName);
            if (playerWin != null) {
                playerWin.ShowMoneyExchange (player.moneyExchange);
                playerWin.SetShowEfectFinish (player.moneyExchange);
                // A positive moneyExchange shows result text 9 and reparents the seat under
                // objFinish; ClearAllWheneStartGame moves it back under objLstPlayer.
                if (player.moneyExchange > 0) {
                    playerWin.ShowTextResultPoker (9);
                    playerWin.transform.SetParent (objFinish.transform);
                    playerWin.transform.SetSiblingIndex (2);
                    // The local winner's effect plays only when efectWin exists, and then its text
                    // result is hidden in favor of the effect.
                    if (player.userName.Equals (GameManager.Instance.userInfo.username)) {
                        if (playerWin.efectWin != null) {
                            playerWin.SetEfectFinishMy (true);
                            playerWin.imgTextResult.gameObject.SetActive (false);
                            Singleton<AudioManager>.Instance.PlaySound (AudioManager.SoundEfectCard.WIN);
                        }
                    }
                } else {
                    if (player.userName.Equals (GameManager.Instance.userInfo.username)) {
                        playerWin.SetEfectFinishMy (false);
                        playerWin.imgTextResult.gameObject.SetActive (false);
                    }
                }
            }
        }
        // Restores white on every card greyed by ShowEfectCardFinish or by a fold.
        Color myColor = new Color ();
        ColorUtility.TryParseHtmlString ("#FFFFFF", out myColor);
        foreach (CardTexture card in lstCardCenter) {

            card.backgroundCard.GetComponent<Image> ().color = myColor;
        }
         
        foreach (PlayerWinPoker player in model.data.players) {
            if (player.userName != null) {
                PlayerViewTLMN playerInfo = FindPlayerView (player.userName);
                if (playerInfo != null && playerInfo.playerCard != null) {
                    foreach (CardTexture card in playerInfo.playerCard) {
                        card.backgroundCard.GetComponent<Image> ().color = myColor;
                    }
                }
            }
          
        }
        indexPotMoney = 0;
        objFinish.transform.FindChild ("bg_transparent").gameObject.SetActive (true);
        // Leaves the result on screen for 5 s before cleanup, unless a new start countdown stops
        // it sooner.
        StartCoroutine (ClearAllWheneStartGame (5));
    }

    /// <summary>
    /// Greys every center card, the seat's cards and, when given, the local ICard objects. Cards
    /// whose value appears in bestCard are collected, turned white and scaled to 0.7 for one second
    /// while the rank from ChiMauBinh is shown. The scales are then reset to 0.5 for center cards,
    /// 0.3 for seat cards and 0.5 for local cards.
    /// </summary>
    public IEnumerator ShowEfectCardFinish (CardTexture[] playerCard, byte[] bestCard, PlayerViewTLMN player, List<ICard> _icard = null)
    {
        Color myColor = new Color ();
        ColorUtility.TryParseHtmlString ("#696969", out myColor);
        List<CardTexture> lstWhileCard = new List<CardTexture> ();
        // The greying loops repeat once per best code; only the collection of matches differs
        // between passes.
        foreach (byte best in bestCard) {
            foreach (CardTexture card in lstCardCenter) {
                card.backgroundCard.GetComponent<Image> ().color = myColor;
                if (card.cardValue.Equals (best)) {
                    lstWhileCard.Add (card);
                }
            }

            foreach (CardTexture playerC in playerCard) {
                playerC.backgroundCard.GetComponent<Image> ().color = myColor;
                if (playerC.cardValue.Equals (best)) {
                    lstWhileCard.Add (playerC);
                }
            }
            if (_icard != null) {
                foreach (ICard myicard in _icard) {
                    myicard.gameObj.GetComponent<CardTexture> ().backgroundCard.GetComponent<Image> ().color = myColor;
                    if (myicard.gameObj.GetComponent<CardTexture> ().cardValue.Equals (best)) {
                        lstWhileCard.Add (myicard.gameObj.GetComponent<CardTexture> ());
                    }
                }
            }
        }
        foreach (CardTexture item in lstWhileCard) {
            ColorUtility.TryParseHtmlString ("#FFFFFF", out myColor);
            item.backgroundCard.GetComponent<Image> ().color = myColor;
            item.gameObject.transform.localScale = new Vector3 (0.7f, 0.7f, 0.7f);
        }
        ShowLightPlayer (player);
        ChiMauBinh check = new ChiMauBinh (bestCard);
        // ChiMauBinh evaluates the best-card codes, and its result, cast to a byte, selects the
        // text the seat shows.
        player.ShowTextResultPoker ((byte)check.GetResult ());
        yield return new WaitForSeconds (1);
        foreach (CardTexture card in lstCardCenter) {
            card.gameObject.transform.localScale = new Vector3 (0.5f, 0.5f, 0.5f);
        }
        foreach (CardTexture playerC in playerCard) {
            playerC.gameObject.transform.localScale = new Vector3 (0.3f, 0.3f, 0.3f);
        }
        if (_icard != null) {
            foreach (ICard item in _icard) {
                item.gameObj.transform.localScale = new Vector3 (0.5f, 0.5f, 0.5f);
            }
        }
        SetBorderAvatar (player, false);
    }

    /// <summary>
    /// Resets the table. The overlay goes off at once. After _time seconds, center cards, hand
    /// cards and pot chips are destroyed, and pots are hidden. Every occupied seat has its
    /// decorations cleared, its cards turned face-down and its object returned under objLstPlayer.
    /// The lists are emptied after a further _time/100 wait, which is 0.05 s after a 5 s delay.
    /// </summary>
    public virtual IEnumerator ClearAllWheneStartGame (float _time)
    {
        bg_transparent.gameObject.SetActive (false);
        yield return new WaitForSeconds (_time);
        objFinish.transform.FindChild ("bg_transparent").gameObject.SetActive (false);
        foreach (CardTexture card in lstCardCenter) {
            Destroy (card.gameObject);
        }
        foreach (ICard playerC in currentPlayer.playerCards) {
            Destroy (playerC.gameObj);
        }
        foreach (PotsPokerView pot in lstPotMoney) {
            foreach (GameObject chipPot in pot.lstChipPot) {
                Destroy (chipPot.gameObject);
            }
            pot.gameObject.SetActive (false);
        }
        foreach (PlayerViewTLMN player in playerView) {
            if (player.btnInfo.isActiveAndEnabled) {
                // Seat cards are flipped face-down with time 0, so they change over successive
                // frames.
                StartCoroutine (ShowCardBlackPoker (player.playerCard, 0));
                player.EnablePlayerCard (false);
                player.imgFinishMoney.gameObject.SetActive (false);
                player.resultFinish.gameObject.SetActive (false);
                player.imgTextResult.gameObject.SetActive (false);
                player.transform.SetParent (objLstPlayer.transform);
                player.imgBorderWin.gameObject.SetActive (false);
                foreach (ICard playerC in player.player.playerCards) {
                    Destroy (playerC.gameObj);
                }
                player.player.playerCards.Clear ();
                if (player.efectWin != null) {
                    player.efectWin.SetActive (false);
                }
                if (player.imgMyFinish != null) {
                    player.imgMyFinish.gameObject.SetActive (false);
                }
            }
        }
        yield return new WaitForSeconds (_time / 100);
        foreach (PotsPokerView potChildren in lstPotMoney) {
            potChildren.lstChipPot.Clear ();
        }
        lstCardCenter.Clear ();
        currentPlayer.playerCards.Clear ();
        indexPotMoney = 0;
    }

    /// <summary>
    /// Spawns countChip chip icons under _moveTo, 0.1 s apart, using iconIP for IP currency and
    /// iconXu otherwise. Each chip starts at _parent's local position and tweens to x 0, stacked 2
    /// units per chip plus 10 above the pot's own local y. Example: chip 3 ends at pot y + 16. A
    /// pot keeps at most 20 chips, and any beyond that are destroyed right after their tween
    /// starts.
    /// </summary>
    public IEnumerator EfectMoveChip (int countChip, float _time, Transform _parent, GameObject _moveTo)
    {
        GameObject prefabs = iconXu;
        if (GamePlayTLMNManager.Instance.currency.Equals ("IP")) {
            prefabs = iconIP;
        }

        for (int i = 0; i < countChip; i++) {
            GameObject obj = Instantiate (prefabs);
            obj.transform.SetParent (_moveTo.transform);

            obj.transform.localScale = Vector3.one;
            obj.transform.localPosition = _parent.localPosition;
            iTween.MoveTo (obj, iTween.Hash ("x", 0, "y", _moveTo.transform.localPosition.y + i * 2 + 10, "islocal", true, "time", 1f));
            Singleton<AudioManager>.Instance.PlaySound (AudioManager.SoundEfectCard.CHIP_BAY);
            if (_moveTo.GetComponent<PotsPokerView> ().lstChipPot.Count < 20) {
                _moveTo.GetComponent<PotsPokerView> ().lstChipPot.Add (obj);
            } else {
                Destroy (obj.gameObject);
            }
            yield return new WaitForSeconds (_time);
        }
    }

    /// <summary>
    /// Reparents each chip to the winner's seat and tweens it to the seat's center. When a tween
    /// completes, iTween calls DestroyObject on this view with that chip.
    /// </summary>
    public IEnumerator EfectMoveLstChip (List<GameObject> _lstChip, float _time, Transform _parent, GameObject _moveTo)
    {
        foreach (GameObject chip in _lstChip) {
            chip.transform.SetParent (_moveTo.transform);
            iTween.MoveTo (chip.gameObject, iTween.Hash ("position", Vector3.zero, "islocal", true, "time", 1f, "oncomplete", "DestroyObject", "oncompletetarget", gameObject, "oncompleteparams", chip.gameObject));
            Singleton<AudioManager>.Instance.PlaySound (AudioManager.SoundEfectCard.CHIP_BAY);
            yield return new WaitForSeconds (_time);
        }
    }

    /// <summary>
    /// Destroys one chip and hides every pot view; this runs for each landed chip, so the pots
    /// vanish once the first chip arrives.
    /// </summary>
    void DestroyObject (GameObject obj)
    {
        Destroy (obj);
        foreach (PotsPokerView pot in lstPotMoney) {
            pot.gameObject.SetActive (false);
        }
    }

    IEnumerator DelayClearCard (float time)
    {
        yield return new WaitForSeconds (time);
        OnClearState ();
    }

    /// <summary>
    /// Creates five center cards 0.1 s apart. Each is tweened from the deal point to x = 75 × i,
    /// giving 0, 75, 150, 225 and 300 in contentCardResult's space. Each is turned face-down by a
    /// 180° rotation and scaled to 0.5. The deal point is hidden at the end.
    /// </summary>
    public IEnumerator DrawCenterCard ()
    {
        lstCardCenter.Clear ();
        for (int i = 0; i < 5; i++) {
            yield return new WaitForSeconds (0.1f);
            GameObject obj = Instantiate (cardPrefab);
            obj.transform.localPosition = centerPort.transform.localPosition;
            iTween.MoveTo (obj.gameObject, iTween.Hash ("x", 75 * i, "y", contentCardResult.localPosition.y, "z", contentCardResult.localPosition.z, "islocal", true, "time", 0.2f));
            obj.transform.parent = contentCardResult;
            obj.transform.localScale = new Vector3 (0.5f, 0.5f, 0.5f);
            obj.transform.localRotation = Quaternion.Euler (0, 180, 0);
            lstCardCenter.Add (obj.GetComponent<CardTexture> ());
        }
        centerPort.SetActive (false);
    }

    /// <summary>
    /// Removes the dealer marker from every occupied seat, then puts it on the named player if
    /// found.
    /// </summary>
    public void UpdateDealer (string _userName)
    {
        foreach (PlayerViewTLMN player in playerView) {
            if (player.btnInfo.isActiveAndEnabled) {
                player.imgDealer.gameObject.SetActive (false);
            }
        }
        PlayerViewTLMN gPlayer = FindPlayerView (_userName);
        if (gPlayer != null) {
            gPlayer.imgDealer.gameObject.SetActive (true);
        }
    }

    public void HandCutMoney (ActionGamePokerModel model)
    {
        // Joins the server message with the amount in K-formatted chips and forwards it as a
        // PLAYER_CHEAT_REQ notification with the popup flag set.
        string txt = model.data.msg + " " + Utility.Convert.ChipToK (model.data.money);
        bool event_popup = true;
        object[] args = new object[] { model.data.userName, txt, event_popup};
        MVC.entrance.gate.Gate.instance.sendNotification ((uint)eUserGameCommandType.PLAYER_CHEAT_REQ, args);
    }

    /// <summary>
    /// Starts the named player's turn countdown. Milliseconds are truncated to whole seconds, so
    /// 15500 ms becomes 15 s. For the local player, it also plays the turn sound, shows the allowed
    /// buttons and stores the bet bounds used by the raise slider.
    /// </summary>
    public virtual void ChangeTurn (ChangeTurnModel model)
    {
        PlayerViewTLMN player = FindPlayerView (model.data.userName);
        if (player != null) {
            player.player.inTurn = true;
            player.StartCountDown ((int)TimeSpan.FromMilliseconds (model.data.time).TotalSeconds, 0);
            if (GameManager.Instance.userInfo.username.Equals (model.data.userName)) {
                Singleton<AudioManager>.Instance.PlaySound (AudioManager.SoundEfectCard.TURN_START);
                CheckShowButton (model.data.allowedActions.Bytes);
                maxMoneyBet = model.data.maxBetting;
                minMoneyBet = model.data.minBetting;
            }
        }
    }

    /// <summary>
    /// Same turn setup for the local player from values passed in directly; it does nothing if
    /// there is no current player or no seat for them.
    /// </summary>
    public void SetTurnCurrentPlayer (byte[] _allowAction, long _time, long _minBet, long _maxBet)
    {
        if (currentPlayer != null) {
            PlayerViewTLMN player = FindPlayerView (currentPlayer.playerInfo.username);
            if (player != null) {
                player.player.inTurn = true;
                player.StartCountDown ((int)TimeSpan.FromMilliseconds (_time).TotalSeconds, 0);
                CheckShowButton (_allowAction);
                maxMoneyBet = _maxBet;
                minMoneyBet = _minBet;
            }
        }
    }

    /// <summary>
    /// Hides every button, then shows one for each allowed code. BET and RAISE share the raise
    /// button, and all other codes show nothing, so a repeated code is harmless.
    /// </summary>
    public virtual void CheckShowButton (byte[] arr)
    {
        DisableButton ();
        foreach (byte b in arr) {
            switch ((ActionGamePoker)b) {
            case ActionGamePoker.BET:
            case ActionGamePoker.RAISE:
                btnRaise.gameObject.SetActive (true);
                    break;
            case ActionGamePoker.ALL_IN:
                btnAllin.gameObject.SetActive (true);
                    break;
            case ActionGamePoker.CALL:
                btnCall.gameObject.SetActive (true);
                    break;
            case ActionGamePoker.CHECK:
                btnCheck.gameObject.SetActive (true);
                    break;
            case ActionGamePoker.FOLD:
                btnFold.gameObject.SetActive (true);
                    break;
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
    /// If the raise button is showing, its label goes back to the first-press state and the slider
    /// is hidden, so the next press opens the slider again. This check must run before the buttons
    /// are deactivated, since isActiveAndEnabled is false afterwards.
    /// </summary>
    public void DisableButton ()
    {
        if (btnRaise.isActiveAndEnabled) {
            btnRaise.GetComponentInChildren<Text> ().text = "Tố";
            sliderRaise.transform.localScale = Vector3.zero;
        }
        btnRaise.gameObject.SetActive (false);
        btnAllin.gameObject.SetActive (false);
        btnCall.gameObject.SetActive (false);
        btnCheck.gameObject.SetActive (false);
        btnFold.gameObject.SetActive (false);

    }
}
