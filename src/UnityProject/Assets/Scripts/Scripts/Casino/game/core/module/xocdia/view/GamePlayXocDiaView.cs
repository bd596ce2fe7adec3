/*
 * Drives the on-screen table for a dice-and-bowl betting game. Awake registers a mediator with
 * Gate under MEDIATOR_XOC_DIA_GAMEPLAY; after that, user actions go out as Gate notifications with
 * uint ids, and this view is called back to update the UI. The callbacks cover room-state changes,
 * seating and waiting players, bet animations, cancellations and the end-of-round sequence. State
 * shared across these calls includes the waiting-player list, the fixed seat views, the bet slots,
 * the selected chip and the isMaster flag. OnDestroy removes the mediator with the same id and
 * unsubscribes the dialog handler that Awake added.
 */
using MVC.entrance.gate;
using MVC.interfaces;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GamePlayXocDiaView : MonoBehaviour
{
    /// <summary>
    /// Mediator id used both when registering in Awake and when removing in OnDestroy, so both
    /// calls must keep the same value.
    /// </summary>
    private const uint MEDIATOR_XOC_DIA_GAMEPLAY = 4;
    private const uint GAMEPLAY_XD_UPDATE = 62;
    private const uint PLAYER_CANCEL_BET = 101;
    private const uint PLAYER_BET_BEFORE_REQUEST = 105;
    private const uint SELECTED_CHIP = 109;
    private const uint DOUBLE_BET_REQUEST = 112;
    private const uint PLAYER_EXIT = 122;
    private const uint PLAYERS_WAITING_REQUEST = 150;
    private const uint PLAYER_WAITTING_VIEW_ACTIVE = 151;

    /// <summary>
    /// Chip selector buttons. Each chipValue is the key for spawning chip copies, and each object
    /// name is the pool prefab name passed to PoolBoss. OnPlayerBet reads the first four entries,
    /// so at least four are needed.
    /// </summary>
    public List<ChipInfor> lstSlostChip;
    /// <summary>
    /// Labels matched to lstSlostChip by index; SetChipValues fills both lists from the same array.
    /// </summary>
    public List<Text> lstValueChip;
    /// <summary>
    /// Bet slots looked up by slotIndex, which is compared against pot numbers and winning-pot
    /// bytes from the models.
    /// </summary>
    public List<SlotInfor> lstSlost;
    /// <summary>
    /// Origin and return point for chips of players who have no seat view, such as waiting players
    /// or the local user before sitting.
    /// </summary>
    public Transform postionUserView;
    public List<Image> lstDice;
    public GameObject bowlDisk;
    public GameObject timer;
    public GameObject centerPort;
    public Text txtMoney;
    public Text lblTongDat;
    public Text txtRoomName;
    public PlayerViewXocDia[] playerView;
    public BankerView bankerView;
    public Button btnCancelBet;
    public Button btnReBet;
    public Button btnDoubleBet;
    public Button btnPlayerView;
    /// <summary>
    /// Indexed directly by dice byte values in OnFinishGame and by parity (0 or 1) for the result
    /// history, so it needs an entry for every value a die byte can take.
    /// </summary>
    public Sprite[] imgNhi;
    public Transform gridResult;

    public GameObject itemResult;

    public GameObject objGameState;
    /// <summary>
    /// Set by OnAddBanker when the local user becomes banker; SetRoomState reads it to choose the
    /// betting-phase text.
    /// </summary>
    public bool isMaster = false;
    public GameStateGPXocDia currentState;
    /// <summary>
    /// When false, the finish sequence skips opening the result window; UpdateDisplayFinish sets
    /// it.
    /// </summary>
    public bool isDisplayFinish = true;
    /// <summary>
    /// Players in the room without a seat. OnAddPlayerWaitting appends, while OnAddPlayerSit and
    /// OnRemovePlayerWaitting remove the first entry with a matching username.
    /// </summary>
    protected List<IPlayer> playerWaitting = new List<IPlayer>();
    protected List<ChipInfor> chipPool = new List<ChipInfor>();
    /// <summary>
    /// Chip currently highlighted; it stays null until PlayerSelectChip finds a matching value, and
    /// SetChipValues uses that null to trigger an initial selection.
    /// </summary>
    private ChipInfor currentChip;
    /// <summary>
    /// Reset together with the total-bet label when the cancel button is pressed.
    /// </summary>
    public long totalMoney;

    private GameObject ui_chat;
    public Text singleChat;
    public Button btnChat;

    public Image imgIconMoney;

    public Image imgIconPi;
    /// <summary>
    /// The mediator is registered here, before Start wires buttons, so notifications sent from
    /// button handlers already have a registered receiver.
    /// </summary>
    protected virtual void Awake()
    {
        Utility.ChangeFrontInObject(gameObject);
        Gate.instance.registerMediator(new GamePlayXocDiaMediator(this, MEDIATOR_XOC_DIA_GAMEPLAY));
        ManagerSingleton<EventDispatcher>.Instance.EventDialogConfirm += OnDialogConfirm;
    }
    protected virtual void Start()
    {
        if (txtRoomName != null)
        {
            // The room id comes from GameManager's current room; the label is optional and skipped
            // when unassigned.
            txtRoomName.text = "Phòng " + Singleton<GameManager>.Instance.room.Id;
        }
        // Cancel sends one PLAYER_CANCEL_BET per slot that holds at least one chip whose userBet
        // is the local username. Slots without the user's chips send nothing.
        btnCancelBet.onClick.AddListener(delegate
        {
            if (lblTongDat != null)
            {
                // The label and totalMoney are reset only when lblTongDat is assigned; both lines
                // sit inside that check.
                lblTongDat.text = 0 + string.Empty;
                totalMoney = 0;
            }
            foreach (var slot in lstSlost)
            {
                if (slot.lstChipBetInSlost.Find(s => s.userBet == Singleton<GameManager>.Instance.userInfo.username) != null)
                {
                    Gate.instance.sendNotification(PLAYER_CANCEL_BET, slot.slotIndex);

                }
            }
        });
        // For each slot holding the local user's chips, this sums only that user's chip values and
        // sends the sum for that slot. For example, chips of 5000 and 1000 in slot 1 send
        // PlayerBetXocDia(6000, 1), and other users' chips in the slot are ignored.
        btnDoubleBet.onClick.AddListener(delegate
        {
            foreach (var slot in lstSlost)
            {
                if (slot.lstChipBetInSlost.Find(s => s.userBet == Singleton<GameManager>.Instance.userInfo.username) != null)
                {
                    long amount = 0;
                    foreach (var chip in slot.lstChipBetInSlost)
                    {
                        if (chip.userBet == Singleton<GameManager>.Instance.userInfo.username)
                        {
                            amount += chip.chipValue;
                        }
                    }
                    // The slot index is narrowed to byte, so indices are expected to stay within
                    // 0–255.
                    PlayerBetXocDia bet = new PlayerBetXocDia(amount, (byte)slot.slotIndex);
                    Gate.instance.sendNotification(DOUBLE_BET_REQUEST, bet);
                }
            }
        });
        btnReBet.onClick.AddListener(delegate
        {
            Gate.instance.sendNotification(PLAYER_BET_BEFORE_REQUEST);
        });
        if (btnPlayerView != null)
        {
            btnPlayerView.onClick.AddListener(delegate
            {
                Gate.instance.sendNotification(PLAYERS_WAITING_REQUEST);
            });
        }
        btnChat.onClick.AddListener(delegate
        {
            OnShowChat();
        });
        // Builds the chat UI before any chat click can reach OnShowChat, which needs ui_chat to
        // exist.
        CreatChatUI();

        txtMoney.text = Utility.Convert.Chip(Singleton<GameManager>.Instance.userInfo.money);
    }

    protected virtual void OnDestroy()
    {
        ManagerSingleton<EventDispatcher>.Instance.EventDialogConfirm -= OnDialogConfirm;
        Gate.instance.removeMediator(MEDIATOR_XOC_DIA_GAMEPLAY);
        GamePlayXocDiaManager.Instance.ClearPlayersInGame();
    }

    /// <summary>
    /// Both quit confirmations lead to the same exit notification; the Escape key in Update raises
    /// the eQuit variant.
    /// </summary>
    protected virtual void OnDialogConfirm(eDialogSureType type)
    {
        if (type == eDialogSureType.eQuitRoom)
        {
            Gate.instance.sendNotification(PLAYER_EXIT);
        }
        if (type == eDialogSureType.eQuit)
        {
            Gate.instance.sendNotification(PLAYER_EXIT);
        }
    }
    public virtual void Update()
    {
        // Sent on every frame, so whatever handles GAMEPLAY_XD_UPDATE runs once per rendered
        // frame.
        Gate.instance.sendNotification(GAMEPLAY_XD_UPDATE);

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            UIManager.Instance.ShowConfirm(eDialogSureType.eQuit, "Bạn thoát phòng khi đang chơi sẽ bị xử thua.\nBạn có chắc chắn muốn thoát");
        }
    }
    /// <summary>
    /// Started by name from SetRoomState, so StopCoroutine("CountDown") can stop it. Each loop
    /// first decrements, then shows the value, then waits one second. With time 3 it shows 2, 1 and
    /// 0 a second apart; on the next pass time is 0 and it stops itself.
    /// </summary>
    public IEnumerator CountDown(float time)
    {
        while (time >= 0)
        {
            if (time > 0)
            {
                time--;
                // A new looping rotation on the TimeProg child is started on every tick while time
                // is positive.
                iTween.RotateBy(timer.transform.FindChild("TimeProg").gameObject, iTween.Hash("z", 4f, "looptype", "loop", "easetype", "linear", "time", 10f));
                // The label updates only while the timer object is active; the count still
                // advances when it is hidden.
                if(timer.activeSelf)
                    timer.GetComponentInChildren<Text>().text = time.ToString();
            }
            else
            {
                StopCoroutine("CountDown");
            }
            yield return new WaitForSeconds(1f);
        }
    }
    /// <summary>
    /// Stops any CountDown run started by name and clears and hides the timer, but only if the
    /// timer is currently shown.
    /// </summary>
    public void StopCountDow()
    {
        StopCoroutine("CountDown");
        if (timer.gameObject.activeSelf)
        {
            timer.GetComponentInChildren<Text>().text = string.Empty;
            timer.gameObject.SetActive(false);
        }

    }
    /// <summary>
    /// Only the slot matching model.pot is affected. Chips go back to the canceller's seat view
    /// when they are seated, otherwise to postionUserView.
    /// </summary>
    public void PlayerCancelBet(PlayerCancelBetModel model)
    {
        foreach (var slot in lstSlost)
        {
            if (slot.slotIndex == model.pot)
            {
                PlayerViewXocDia player = FindPlayerView(model.userName);
                if (player != null)
                {
                    slot.OnPlayerCancelBet(model.userName, player.transform);
                }
                else
                {
                    slot.OnPlayerCancelBet(model.userName, postionUserView);
                }
            }
        }
    }
    /// <summary>
    /// Nothing happens unless a banker is seated. The chips on the pot are returned only when
    /// model.userName is that banker; they go to every seated player's view and, for waiting
    /// players, to postionUserView. The warning is shown whenever a banker is seated.
    /// </summary>
    public void BankerCancelBet(PlayerCancelBetModel model)
    {
        if (bankerView.view.player != null)
        {
            if (bankerView.view.player.playerInfo.username == model.userName)
            {
                foreach (var slot in lstSlost)
                {
                    if (slot.slotIndex == model.pot)
                    {
                        foreach (var view in playerView)
                        {
                            if (view.player != null)
                            {
                                slot.OnPlayerCancelBet(view.player.playerInfo.username, view.transform);
                            }
                        }
                        foreach (var player in playerWaitting)
                        {
                            if (player != null)
                            {
                                slot.OnPlayerCancelBet(player.playerInfo.username, postionUserView);
                            }
                        }
                    }
                }
            }
            string mess=string.Empty;
            // Pot 0 gets the first message and every other pot number gets the second.
            if (model.pot == 0)
            {
                mess = "Nhà cái hủy cửa chẵn !";
            }
            else
            {
                mess = "Nhà cái hủy cửa lẻ !";
            }
            UIManager.Instance.ShowWarning(mess);
        }
    }
    void HideChip(GameObject obj)
    {
        obj.SetActive(false);
    }
    /// <summary>
    /// Plays the shake sound looped and shakes the bowl for the given seconds. The rotation shake's
    /// oncomplete calls StopSoundSate on this object by name, which ends the loop, so that method
    /// name must keep matching the string.
    /// </summary>
    public void SakeBowlDisk(float time)
    {
        Singleton<AudioManager>.Instance.PlaySound(AudioManager.SoundEfectCard.XOC, true);
        iTween.ShakePosition(bowlDisk, iTween.Hash("x", 10, "y", 10, "time", time, "islocal", true));
        iTween.ShakeRotation(bowlDisk, iTween.Hash("x", 10, "y", 10, "time", time, "islocal", true, "oncomplete", "StopSoundSate", "oncompletetarget", this.gameObject, "oncompleteparams", this.gameObject));
    }
    void StopSoundSate(GameObject obj)
    {
        Singleton<AudioManager>.Instance.StopSound();
    }
    /// <summary>
    /// Slides the Bowl child to local x -75 over one second and hides the timer; the time argument
    /// is not read here.
    /// </summary>
    protected virtual void OpenBowl(float time)
    {
        timer.SetActive(false);
        iTween.MoveTo(bowlDisk.transform.FindChild("Bowl").gameObject, iTween.Hash("x", -75f, "time", 1f, "islocal", true));
    }
    /// <summary>
    /// Moves the Bowl child back to local x 0, undoing OpenBowl, over the given number of seconds.
    /// </summary>
    protected void CloseBowl(float time)
    {
        iTween.MoveTo(bowlDisk.transform.FindChild("Bowl").gameObject, iTween.Hash("x", 0f, "time", time, "islocal", true));
    }
    /// <summary>
    /// Greedy split of money into counts per denomination, walking lstMoney from its last entry to
    /// its first and then reversing so counts line up with lstMoney indices. With
    /// {1000,5000,10000,50000} and 27000, the counts are 0 for 50000, 2 for 10000 (leaving 7000), 1
    /// for 5000 (leaving 2000) and 2 for 1000, giving [2,1,2,0]. Any remainder below the smallest
    /// value is dropped.
    /// </summary>
    public List<int> ConvertMoneyToChip(long money, List<long> lstMoney)
    {
        List<int> lstChip = new List<int>();
        for (int i = lstMoney.Count; i > 0; i--)
        {
            if (money >= lstMoney[i - 1])
            {
                int count = Mathf.FloorToInt(money / lstMoney[i - 1]);
                lstChip.Add(count);
                money -= count * lstMoney[i - 1];
            }
            else
            {
                lstChip.Add(0);
            }
        }
        lstChip.Reverse();
        return lstChip;
    }
    /// <summary>
    /// chipValues and lstValueChip must have at least as many entries as lstSlostChip, since all
    /// three are indexed by the same i.
    /// </summary>
    public void SetChipValues(long[] chipValues)
    {
        for (int i = 0; i < lstSlostChip.Count; i++)
        {
            lstSlostChip[i].SetMoney(chipValues[i]);
            lstValueChip[i].text = Utility.Convert.ChipToK(chipValues[i]);
        }
        // On the first call with no chip selected, the first chip's value is sent as SELECTED_CHIP
        // so a default selection is made.
        if (currentChip == null)
            Gate.instance.sendNotification(SELECTED_CHIP, lstSlostChip[0].chipValue);
        // The currency string picks which money icon is shown; only an exact "XU" selects
        // imgIconMoney.
        if (GamePlayXocDiaManager.Instance.currency.Equals("XU"))
        {
            imgIconMoney.gameObject.SetActive(true);
            imgIconPi.gameObject.SetActive(false);
        }
        else
        {
            imgIconMoney.gameObject.SetActive(false);
            imgIconPi.gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// Returns early when the same value is already selected. Otherwise every chip with an equal
    /// value is highlighted and the rest are cleared, and currentChip ends on the last match. If no
    /// chip matches, all are cleared but currentChip keeps its old value.
    /// </summary>
    public void PlayerSelectChip(long chipValue)
    {
        if (currentChip != null && currentChip.chipValue == chipValue)
        {
            return;
        }
        foreach (var chip in lstSlostChip)
        {
            if (chip.chipValue == chipValue)
            {
                currentChip = chip;
                chip.SelectedChip(true);
            }
            else
            {
                chip.SelectedChip(false);
            }
        }
    }

    /// <summary>
    /// A bet equal to one chip value animates that single chip. Any other amount is split with
    /// ConvertMoneyToChip over the first four chip values and animated chip by chip. For example,
    /// 27000 with chips {1000,5000,10000,50000} animates two 1000s, one 5000 and two 10000s.
    /// </summary>
    public virtual void OnPlayerBet(PlayerBettingModel model)
    {
        // slot is null when no slot has this pot number; OnBetAnimation then does nothing.
        SlotInfor slot = lstSlost.Find(x => x.slotIndex == model.pot);
        ChipInfor chip = lstSlostChip.Find(x => x.chipValue == model.money);
        if (chip != null)
        {
            OnBetAnimation(slot, model.userName, chip);
        }
        else
        {
            List<long> lstChip = new List<long> { lstSlostChip[0].chipValue, lstSlostChip[1].chipValue, lstSlostChip[2].chipValue, lstSlostChip[3].chipValue };
            List<int> lstChipByMoney = ConvertMoneyToChip(model.money, lstChip);
            for (int i = 0; i < lstChipByMoney.Count; i++)
            {
                if (lstChipByMoney[i] > 0)
                {
                    for (int j = 0; j < lstChipByMoney[i]; j++)
                    {
                        OnBetAnimation(slot, model.userName, lstSlostChip[i]);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Requires a chip, a slot and a non-empty username; otherwise it does nothing. The chip is
    /// spawned from the pool and placed at the bettor's seat, or at postionUserView when unseated.
    /// It then moves to a random point in the slot, is tagged with the bettor and is handed to the
    /// slot.
    /// </summary>
    void OnBetAnimation(SlotInfor slot, string userName, ChipInfor chip)
    {
        if (chip != null && slot != null && !string.IsNullOrEmpty(userName))
        {
            Transform chipSpawn = SpawnChip(chip.chipValue);
            PlayerViewXocDia player = null;
            for (int i = 0; i < playerView.Length; i++)
            {
                if (playerView[i].player != null && playerView[i].player.playerInfo.username == userName)
                {
                    player = playerView[i];
                }
            }
            if (player != null)
            {
                chipSpawn.transform.SetParent(player.transform);
            }
            else
            {
                chipSpawn.transform.SetParent(postionUserView);
            }
            // Zeroing local position under the seat puts the chip on the seat. SetParent keeps
            // world position, so after the later reparent to the slot the chip still starts from
            // the seat.
            chipSpawn.transform.localPosition = Vector3.zero;
            if (Singleton<GameManager>.Instance.GAME == EGame.BauCua)
            {
                chipSpawn.transform.localScale = new Vector3(1, 1, 1);
            }
            else
            {
                chipSpawn.transform.localScale = new Vector3(.5f, .5f, .5f);
            }
            // Random target within the central two-thirds of the slot width and two-fifths of its
            // height, in the slot's local space because islocal is true and the chip ends up under
            // the slot.
            float x = UnityEngine.Random.Range(slot.GetComponent<RectTransform>().rect.width / 3, -(slot.GetComponent<RectTransform>().rect.width / 3));
            float y = UnityEngine.Random.Range(slot.GetComponent<RectTransform>().rect.height / 5, -(slot.GetComponent<RectTransform>().rect.height / 5));
            iTween.MoveTo(chipSpawn.gameObject, iTween.Hash("x", x, "y", y, "time", 1f, "islocal", true));
            chipSpawn.GetComponent<ChipInfor>().userBet = userName;
            chipSpawn.transform.SetParent(slot.transform);
            // Disabling the Button keeps a placed chip from acting like a chip selector.
            chipSpawn.GetComponent<Button>().enabled = false;
            slot.OnPlayerBet(chipSpawn.GetComponent<ChipInfor>());

            Singleton<AudioManager>.Instance.PlaySound(AudioManager.SoundEfectCard.CHIP_BAY);
        }
    }
    /// <summary>
    /// Dice sprites are set from the result bytes, the banker's cancel-pot buttons are hidden and
    /// the countdown is stopped before the timed finish sequence starts.
    /// </summary>
    public virtual void OnFinishGame(FinishXocDiaModel model)
    {
        for (int i = 0; i < model.dices.Length; i++)
        {
            lstDice[i].sprite = imgNhi[model.dices.Bytes[i]];
        }
        foreach (var slot in lstSlost)
        {
            if (slot.btnCancelPot != null)
                slot.btnCancelPot.gameObject.SetActive(false);
        }
        StopCountDow();
        StartCoroutine(FinishAnimation(model.time, model));
    }
    /// <summary>
    /// Timed sequence: open the bowl, sweep losing slots' chips to the banker, pay winning slots
    /// from the banker, return winning slots' chips to their owners, close the bowl, then record
    /// the result and clear the table. The waits between steps let each iTween move (about one
    /// second) finish before the next group starts.
    /// </summary>
    protected virtual IEnumerator FinishAnimation(float time, FinishXocDiaModel model)
    {
        OpenBowl(1);
        yield return new WaitForSeconds(1f);
        foreach (var slot in lstSlost)
        {
            // A slot wins when its slotIndex appears in potWin; all other slots lose their chips
            // to the banker view.
            if (Array.Exists(model.potWin.Bytes, x => x == slot.slotIndex))
            {
                slot.SlotWin();
            }
            else
            {
                slot.MoveAllCard(bankerView.transform);
            }
        }
        objGameState.SetActive(false);
        yield return new WaitForSeconds(1.1f);
        ShowTextState("Tính tiền");
        ShowBonusMoney(true, model);
        foreach (var slot in lstSlost)
        {
            if (Array.Exists(model.potWin.Bytes, x => x == slot.slotIndex))
            {
                List<ChipInfor> lstChip = new List<ChipInfor>();
                // Payout spawns ratio copies of every chip in a winning slot, starting at the
                // banker. For example, ratio 2 with three chips on the slot adds six chips, each
                // tagged with the original chip's owner.
                for (int i = 0; i < slot.ratio; i++)
                {
                    foreach (ChipInfor chip in slot.lstChipBetInSlost)
                    {
                        Transform chipSpawn = SpawnChip(chip.chipValue);
                        chipSpawn.transform.SetParent(bankerView.transform);
                        chipSpawn.transform.localPosition = Vector3.zero;
                        chipSpawn.transform.localScale = new Vector3(.5f, .5f, .5f);
                        float x = UnityEngine.Random.Range(slot.GetComponent<RectTransform>().rect.width / 3, -(slot.GetComponent<RectTransform>().rect.width / 3));
                        float y = UnityEngine.Random.Range(slot.GetComponent<RectTransform>().rect.height / 5, -(slot.GetComponent<RectTransform>().rect.height / 5));
                        iTween.MoveTo(chipSpawn.gameObject, iTween.Hash("x", x, "y", y, "time", 1f, "islocal", true));
                        chipSpawn.GetComponent<ChipInfor>().userBet = chip.userBet;
                        chipSpawn.transform.SetParent(slot.transform);
                        chipSpawn.GetComponent<Button>().enabled = false;
                        lstChip.Add(chipSpawn.GetComponent<ChipInfor>());
                        Singleton<AudioManager>.Instance.PlaySound(AudioManager.SoundEfectCard.CHIP_BAY);

                    }
                }
                // The payout chips are handed to the slot only after the loop over
                // lstChipBetInSlost ends, so that list is not changed while it is being
                // enumerated.
                foreach (ChipInfor chip in lstChip)
                {
                    slot.OnPlayerBet(chip);
                }
            }
        }
        yield return new WaitForSeconds(1.5f);
        foreach (var slot in lstSlost)
        {
            // Winning slots now hold stakes plus payout; each is sent back per username to waiting
            // players at postionUserView and to seated players at their views.
            if (Array.Exists(model.potWin.Bytes, x => x == slot.slotIndex))
            {
                foreach (var player in playerWaitting)
                {
                    slot.OnPlayerCancelBet(player.playerInfo.username, postionUserView);
                }
                PlayerViewXocDia[] listPlayer = playerView;
                for (int i = 0; i < listPlayer.Length; i++)
                {
                    PlayerViewXocDia view = listPlayer[i];
                    if (view.player != null)
                    {
                        slot.OnPlayerCancelBet(view.player.playerInfo.username, view.transform);
                    }
                }
            }
        }

        yield return new WaitForSeconds(1f);
        CloseBowl(1);
        yield return new WaitForSeconds(1f); ;
        objGameState.SetActive(false);
        // Slot clearing, bonus hiding, the result window and the pending exit all sit inside this
        // check, so they run only when gridResult is assigned.
        if (gridResult != null)
        {
            int total = 0;
            for (int i = 0; i < model.dices.Bytes.Length; i++)
            {
                total += model.dices.Bytes[i];
            }
            // Past 30 history items, every child except index 0 is destroyed. Destroy is deferred
            // to the end of the frame, so childCount stays fixed during this loop.
            if (gridResult.childCount > 30)
            {
                for (int i = 1; i < gridResult.childCount; i++)
                {
                    Destroy(gridResult.GetChild(i).gameObject);
                }
            }
            GameObject result = Instantiate(itemResult);
            // Parity of the summed dice picks the history icon: an odd sum uses imgNhi[1] and an
            // even sum imgNhi[0]. For example, dice 1,0,1,1 sum to 3 and show imgNhi[1].
            result.GetComponent<Image>().sprite = total % 2 > 0 ? imgNhi[1] : imgNhi[0];
            result.SetActive(true);
            result.transform.SetParent(gridResult);
            result.transform.localScale = Vector3.one;
            result.transform.localEulerAngles = Vector3.zero;
            foreach (SlotInfor slot in lstSlost)
            {
                slot.OnClear();
            }
            ShowBonusMoney(false, model);
            if (isDisplayFinish)
            {
                UIManager.Instance.openWindow("ui_result_xocdia");
            }
            // An exit requested during the round is carried out here, after the result is shown,
            // and the flag is cleared first so it fires once.
            if (Singleton<GameManager>.Instance.isRegisOut)
            {
                Singleton<GameManager>.Instance.isRegisOut = false;
                Gate.instance.sendNotification(PLAYER_EXIT);
            }
        }
    }
    /// <summary>
    /// Only seated players get a bonus label; entries in model.players without a seat view are
    /// skipped. The banker view is updated unconditionally.
    /// </summary>
    public void ShowBonusMoney(bool isShow, FinishXocDiaModel model)
    {
        foreach (FinishPlayerModel player in model.players)
        {
            PlayerViewXocDia _player = FindPlayerView(player.userName);
            if (_player != null)
            {
                _player.ShowBonusMoney(isShow, player.moneyExchange);
            }
        }
        bankerView.view.ShowBonusMoney(isShow, model.banker.moneyExchange);
    }
    public void SetRatio(pot[] potInfo)
    {
        foreach (var item in potInfo)
        {
            // Each pot's ratio is applied to the slot with the same id; pots with no matching slot
            // are ignored.
            var _item = item;
            SlotInfor slot = lstSlost.Find(x => x.slotIndex == _item.id);
            if (slot != null)
            {
                slot.SetRatio(_item.ratio);
            }
        }
    }
    public void OnMasterCancelSlot()
    {
    }
    public void OnDisplayWarningMessage()
    {
    }
    /// <summary>
    /// When the added player is the local user, their money label is refreshed and each seat gets a
    /// sit button only when its info button is inactive, which marks an empty seat. The player is
    /// appended without checking for an existing entry.
    /// </summary>
    public void OnAddPlayerWaitting(IPlayer player)
    {
        if (player != null)
        {
            if (player.playerInfo.username == Singleton<GameManager>.Instance.userInfo.username)
            {
                txtMoney.text = Utility.Convert.Chip(player.playerInfo.money);
                foreach (var p in playerView)
                {
                    if (p.btnInfo.isActiveAndEnabled)
                    {
                        p.btnSit.gameObject.SetActive(false);
                    }
                    else
                    {
                        p.btnSit.gameObject.SetActive(true);
                    }
                }
            }
            playerWaitting.Add(player);
        }
    }
    /// <summary>
    /// Master-side players go to the banker view. Anyone else leaves the waiting list and is shown
    /// at playerView[slotServer], so slotServer must be a valid index into playerView.
    /// </summary>
    public virtual void OnAddPlayerSit(IPlayer player)
    {
        if (player != null)
        {
            if (player.mSide == EPlayerSide.MASSTER_SIDE)
            {
                bankerView.PlayerSit(player);
            }
            else
            {
                IPlayer p = playerWaitting.Find(x => x.playerInfo.username == player.playerInfo.username);
                if (p != null)
                {
                    playerWaitting.Remove(p);
                }
                playerView[player.slotServer].SetData(player);
                playerView[player.slotServer].btnInfo.gameObject.SetActive(true);
                playerView[player.slotServer].btnInvite.gameObject.SetActive(false);
                Singleton<AudioManager>.Instance.PlaySound(AudioManager.SoundEfectCard.PLAYER_JOIN_ROOM);
            }
            // Once the local user is seated, every sit button is hidden.
            if (player.playerInfo.username == Singleton<GameManager>.Instance.userInfo.username)
            {
                foreach (var item in playerView)
                {
                    item.btnSit.gameObject.SetActive(false);
                }
                txtMoney.text = Utility.Convert.Chip(player.playerInfo.money);
            }
            // If the local user is still waiting, sit buttons are re-evaluated so the newly taken
            // seat loses its button. A local user who just sat was removed from the waiting list
            // above, so this block is skipped for them.
            IPlayer _player = FindPlayerWaiting(Singleton<GameManager>.Instance.userInfo.username);
            if (_player != null)
            {
                foreach (var item in playerView)
                {
                    if (item.btnInfo.isActiveAndEnabled)
                    {
                        item.btnSit.gameObject.SetActive(false);
                    }
                    else
                    {
                        item.btnSit.gameObject.SetActive(true);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Clears the first seat whose shown player matches by username and whose info button is
    /// visible, then restores its invite button. A sit button appears there only if the local user
    /// is waiting to sit.
    /// </summary>
    public virtual void OnRemovePlayer(IPlayer player)
    {
        if (player != null)
        {
            for (int i = 0; i < playerView.Length; i++)
            {
                if (playerView[i].player != null && playerView[i].btnInfo.isActiveAndEnabled && playerView[i].player.playerInfo.username == player.playerInfo.username)
                {
                    PlayerViewXocDia _player = playerView[i];
                    _player.txtName.text = string.Empty;
                    _player.txtMoney.text = string.Empty;
                    _player.btnInvite.gameObject.SetActive(true);
                    _player.btnInfo.gameObject.SetActive(false);
                    IPlayer p = FindPlayerWaiting(Singleton<GameManager>.Instance.userInfo.username);
                    if (p != null)
                    {
                        _player.btnSit.gameObject.SetActive(true);
                    }
                    Singleton<AudioManager>.Instance.PlaySound(AudioManager.SoundEfectCard.PLAYER_LEAVE_ROOM);
                    break;
                }
            }
        }
    }
    public virtual void OnRemoveMasster(string _userName)
    {
        bankerView.PlayerUp();
    }
    /// <summary>
    /// Linear search of the seats by username; returns null for players who are not seated,
    /// including waiting players.
    /// </summary>
    PlayerViewXocDia FindPlayerView(string username)
    {
        for (int i = 0; i < playerView.Length; i++)
        {
            if (playerView[i].player != null && playerView[i].player.playerInfo.username == username)
            {
                return playerView[i];
            }
        }
        return null;
    }
    /// <summary>
    /// Linear search of the waiting list by username; returns the first match or null.
    /// </summary>
    public IPlayer FindPlayerWaiting(string username)
    {
        for (int i = 0; i < playerWaitting.Count; i++)
        {
            if (playerWaitting[i].playerInfo.username == username)
            {
                return playerWaitting[i];
            }
        }
        return null;
    }
    /// <summary>
    /// The server state is cast to GameStateGPXocDia and drives text, buttons, timer and
    /// animations. Unlisted values change nothing beyond currentState.
    /// </summary>
    public virtual void SetRoomState(GameStateModel state)
    {
        currentState = (GameStateGPXocDia)state.gameState;
        Utility.ShowDebugLog("Current state:" + currentState.ToString());
        switch (currentState)
        {
            case GameStateGPXocDia.NONE:
                HideAllButton();
                break;
            case GameStateGPXocDia.FINISH:
                StopCountDow();
                ShowTextState("Đang chuẩn bị ván mới!");
                foreach (var slot in lstSlost)
                {
                    slot.MoveAllCard(bankerView.transform);
                }
                break;
            case GameStateGPXocDia.EFFECT:
                StopCountDow();
                ShowTextState("Nhà cái bắt đầu xóc");
                // timeForAnimation is divided by 1000, and the result sets both the vibration and
                // the bowl-shake durations.
                StartCoroutine(Singleton<AudioManager>.Instance.PlayVibrate(state.timeForAnimation / 1000));
                SakeBowlDisk(state.timeForAnimation / 1000);
                HideAllButton();
                foreach (SlotInfor slot in lstSlost)
                {
                    slot.OnClear();
                }
                break;
            case GameStateGPXocDia.PLAYER_BETTING:
                // isMaster only changes the prompt text here; button visibility is decided below
                // from the seated banker's username.
                if (isMaster)
                    ShowTextState("Người chơi đang đặt cửa");
                else
                    ShowTextState("Hãy chọn cửa để đặt");
                Singleton<AudioManager>.Instance.PlaySound(AudioManager.SoundEfectCard.TURN_START);
                timer.SetActive(true);
                // Started by name so StopCountDow and CountDown can stop it; state.time is divided
                // by 1000 to give the number of one-second ticks.
                StartCoroutine("CountDown", state.time / 1000);
                // Bet buttons are shown to everyone except the seated banker, and to all players
                // when no banker is seated.
                if (bankerView.view.player != null)
                {
                    if (bankerView.view.player.playerInfo.username != Singleton<GameManager>.Instance.userInfo.username)
                    {
                        ShowAllButton();
                    }
                }
                else
                {
                    ShowAllButton();
                    
                }
                foreach (var slot in lstSlost)
                {
                    if (slot.btnCancelPot != null)
                        slot.btnCancelPot.gameObject.SetActive(false);
                }
                break;
            case GameStateGPXocDia.BANKER_BETTING:
                StopCountDow();
                ShowTextState("Nhà cái ngừng nhận cửa!");
                HideAllButton();
                timer.SetActive(true);
                StartCoroutine("CountDown", state.time / 1000);
                // Cancel-pot buttons appear only for the local user when they are the seated
                // banker.
                if (bankerView.view.player != null)
                {
                    if (bankerView.view.player.playerInfo.username == Singleton<GameManager>.Instance.userInfo.username)
                    {
                        foreach (var slot in lstSlost)
                        {
                            if (slot.btnCancelPot != null)
                                slot.btnCancelPot.gameObject.SetActive(true);
                        }
                    }
                }
                break;
            case GameStateGPXocDia.BANKER_STOP:
                HideAllButton();
                StopCountDow();
                ShowTextState("Nhà cái ngừng nhận cửa!");
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Reactivates the state panel if a previous step hid it, then sets its first child Text.
    /// </summary>
    protected void ShowTextState(string text)
    {
        if (!objGameState.activeSelf)
        {
            objGameState.SetActive(true);
        }
        objGameState.GetComponentInChildren<Text>().text = text;
    }
    /// <summary>
    /// Removes only the first waiting entry with the same username; nothing happens when none
    /// matches.
    /// </summary>
    public void OnRemovePlayerWaitting(IPlayer player)
    {
        IPlayer p = playerWaitting.Find(x => x.playerInfo.username == player.playerInfo.username);
        if (p != null)
        {
            playerWaitting.Remove(p);
        }
    }
    /// <summary>
    /// isMaster is set or cleared for the local user on every call. If the new banker currently has
    /// a seat, they move to the banker view, leave the seat and lose their bonus label.
    /// </summary>
    public void OnAddBanker(string userName)
    {
        if (Singleton<GameManager>.Instance.userInfo.username.Equals(userName))
        {
            isMaster = true;
        }
        else
        {
            isMaster = false;

        }
        PlayerViewXocDia _player = FindPlayerView(userName);
        if (_player != null)
        {
            bankerView.PlayerSit(_player.player);
            _player.PlayerUp();
            _player.txtBonusMoney.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Opens the waiting-player window, then sends the current waiting list with
    /// PLAYER_WAITTING_VIEW_ACTIVE.
    /// </summary>
    public void GetPlayerWaitting()
    {
        UIManager.Instance.openWindow("ui_player_waitting_view");
        Gate.instance.sendNotification(PLAYER_WAITTING_VIEW_ACTIVE, playerWaitting);
    }
    /// <summary>
    /// Ignored unless currency matches the manager's currency. The banker is matched by name or by
    /// player. Others are resolved from playersInRoom by name when no player object is given, and
    /// in that case money is parsed from the string with long.Parse, which throws on non-numeric
    /// text. Seat views are refreshed only for players not in the waiting list.
    /// </summary>
    public void UpdatePlayer(string name, string money, IPlayer player,string currency)
    {
        if (GamePlayXocDiaManager.Instance.currency.Equals(currency))
        {
            if (bankerView.view.player != null)
            {
                if (bankerView.view.player.playerInfo.username.Equals(name) || (player != null && bankerView.view.player.playerInfo.username.Equals(player.playerInfo.username)))
                {
                    if (player != null)
                    {
                        bankerView.view.SetData(player);
                    }
                    else
                    {
                        if (bankerView.view.player.playerInfo.username.Equals(name))
                        {
                            bankerView.view.player.playerInfo.money = long.Parse(money);
                            bankerView.view.txtMoney.text = Utility.Convert.ChipToK(bankerView.view.player.playerInfo.money);
                        }
                    }
                    // When the banker is the local user, both the on-screen money and
                    // GameManager's stored money take the banker's value.
                    if (bankerView.view.player.playerInfo.username.Equals(Singleton<GameManager>.Instance.userInfo.username)){
                        txtMoney.text = Utility.Convert.Chip(bankerView.view.player.playerInfo.money);
                        Singleton<GameManager>.Instance.userInfo.money = bankerView.view.player.playerInfo.money;
                    }
                    
                }
                else
                {
                    if (player == null && GamePlayXocDiaManager.Instance.playersInRoom.Count > 0)
                    {
                        player = GamePlayXocDiaManager.Instance.playersInRoom.Find(x => x.playerInfo.username == name);
                        if (player != null)
                        {
                            player.playerInfo.money = long.Parse(money);
                        }
                    }
                    if (player != null)
                    {
                        if (player.playerInfo.username == Singleton<GameManager>.Instance.userInfo.username)
                        {
                            txtMoney.text = Utility.Convert.Chip(player.playerInfo.money);
                        }
                        IPlayer p = playerWaitting.Find(x => x.playerInfo.username == player.playerInfo.username);
                        if (p == null)
                        {
                            PlayerViewXocDia pv = FindPlayerView(player.playerInfo.username);
                            if (pv != null)
                            {
                                pv.SetData(player);
                            }
                        }
                    }
                }
            }
            else
            {
                if (player == null && GamePlayXocDiaManager.Instance.playersInRoom.Count > 0)
                {
                    player = GamePlayXocDiaManager.Instance.playersInRoom.Find(x => x.playerInfo.username == name);
                    if (player != null)
                    {
                        player.playerInfo.money = long.Parse(money);
                    }
                }
                if (player != null)
                {
                    if (player.playerInfo.username == Singleton<GameManager>.Instance.userInfo.username)
                    {
                        txtMoney.text = Utility.Convert.Chip(player.playerInfo.money);
                    }
                    IPlayer p = playerWaitting.Find(x => x.playerInfo.username == player.playerInfo.username);
                    if (p == null)
                    {
                        PlayerViewXocDia pv = FindPlayerView(player.playerInfo.username);
                        if (pv != null)
                        {
                            pv.SetData(player);
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Spawns from the pool whose prefab name is the matching chip selector's name and stamps the
    /// value on it; returns null when no selector has this value.
    /// </summary>
    public Transform SpawnChip(long chipValue)
    {
        for (int i = 0; i < lstSlostChip.Count; i++)
        {
            if (lstSlostChip[i].chipValue == chipValue)
            {
                Transform tranform = PoolBoss.SpawnInPool(lstSlostChip[i].name, Vector3.zero, Quaternion.identity);
                tranform.GetComponent<ChipInfor>().SetMoney(chipValue);
                return tranform;
            }
        }
        return null;
    }
    /// <summary>
    /// Despawns every pooled instance of the given prefab, not just one object.
    /// </summary>
    public void DespawnObject(Transform despawnObject)
    {
        PoolBoss.DespawnAllOfPrefab(despawnObject);
    }
    public void UpdateDisplayFinish(bool isDisplay)
    {
        isDisplayFinish = isDisplay;
    }
    /// <summary>
    /// Hides cancel, double and re-bet together; ShowAllButton is the exact reverse.
    /// </summary>
    public void HideAllButton()
    {
        btnCancelBet.gameObject.SetActive(false);
        btnDoubleBet.gameObject.SetActive(false);
        btnReBet.gameObject.SetActive(false);
    }
    public void ShowAllButton()
    {
        btnCancelBet.gameObject.SetActive(true);
        btnDoubleBet.gameObject.SetActive(true);
        btnReBet.gameObject.SetActive(true);
    }
    /// <summary>
    /// Loads the chat prefab from Resources, hands it the single-chat label, seat views and banker
    /// view, and shows it straight away.
    /// </summary>
    void CreatChatUI()
    {
        var prefab = Resources.Load("UI/Chat/ui_chat") as GameObject;
        ui_chat = Instantiate(prefab);
        ui_chat.GetComponent<ChatView>().txtSingleChat = singleChat;
        ui_chat.GetComponent<ChatView>().player_views = playerView;
        ui_chat.GetComponent<ChatView>().banker = bankerView.view;
        OnShowChat();
    }
    public void OnShowChat()
    {
        ui_chat.SetActive(true);
    }
}
