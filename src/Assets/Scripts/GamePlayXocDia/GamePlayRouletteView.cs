/*
 * Runs the client table for a roulette-style round on top of the GamePlayXocDiaView base. On Awake
 * it registers its mediator and publishes itself as the static instance that ResultRouletteView
 * reads. SetRoomState switches the buttons, status text and countdown as the server announces each
 * game state. OnFinishGame starts a timed coroutine that highlights the winning pots and sweeps
 * the losing chips to the banker. The same coroutine spawns the payout chips on the winners and
 * returns winning chips to the players. At the end it may open the result popup or finish a
 * pending room exit.
 */
using System;
using UnityEngine;
using System.Collections;
using MVC.entrance.gate;
using UnityEngine.UI;
using MVC;
using System.Collections.Generic;
using Sfs2X.Entities.Data;


public class GamePlayRouletteView : GamePlayXocDiaView
{
    /// <summary>
    /// This is the spinning board that animates the result in the EFFECT state and is hidden when
    /// the finish animation starts.
    /// </summary>
    public RoutletteTable banquay;

    /// <summary>
    /// timeCountDown is the full length of the countdown and currentCdTime is the seconds left;
    /// Update counts down only while currentCdTime is above zero.
    /// </summary>
    float timeCountDown;
    float currentCdTime;
    Image contentTimer;
    Text time;

    public Text lblTyle;
    public Text lblCuaDat;

    public static GamePlayRouletteView instance;

    protected override void Awake()
    {
        // The timer's "content" child Image and its Text are cached here, so the timer object must
        // have both before Awake runs.
        Utility.ChangeFrontInObject(this.gameObject);
        Gate.instance.registerMediator(new GamePlayRouletteMediator(this, (uint)eMediatorId.GP_ROULETTE));
        ManagerSingleton<EventDispatcher>.Instance.EventDialogConfirm += OnDialogConfirm;
        contentTimer = timer.transform.FindChild("content").GetComponent<Image>();
        time = timer.GetComponentInChildren<Text>();

        // ResultRouletteView.ShowData reads pot labels and ratios through this static instance, so
        // the popup needs a live table.
        instance = this;
    }

    /// <summary>
    /// The id indexes lstSlost directly, so it must be a valid pot index. The method shows that
    /// pot's label and ratio and the player's running total in ChipToK form.
    /// </summary>
    public void SetValueCuaDat(int id)
    {
        lblCuaDat.text = lstSlost[id].GetComponentInChildren<Text>().text;
        lblTyle.text = lstSlost[id].ratio.ToString();           
        lblTongDat.text = Utility.Convert.ChipToK(totalMoney);
    }

    public override void OnPlayerBet(PlayerBettingModel model)
    {
        base.OnPlayerBet(model);
        // Only the local user's bets add to totalMoney and refresh the "pot bet" labels; bets from
        // other players only go through the base handling.
        if (model.userName == Singleton<GameManager>.Instance.userInfo.username)
        {
            totalMoney += model.money;
            SetValueCuaDat(model.pot);
        }        
    }

    public void StopCountDown()
    {
        currentCdTime = 0;
    }

    /// <summary>
    /// A remainTime of 0 means the countdown starts full. For example, StartCountDown(20, 8) starts
    /// at 8 seconds against a total of 20, so the fill starts at 0.4.
    /// </summary>
    public void StartCountDown(int cdTime, int remainTime = 0)
    {
        timer.gameObject.SetActive(true);
        timeCountDown = cdTime;
        currentCdTime = remainTime == 0 ? timeCountDown : remainTime;
    }

    public override void Update()
    {
        base.Update();
        // Example: with timeCountDown 15 and 7.5 s left, the fill is 0.5 and the text is "7",
        // because the cast to int truncates.
        if (currentCdTime > 0)
        {
            currentCdTime -= Time.deltaTime;
            float value = currentCdTime / timeCountDown;
            time.text = ((int)currentCdTime).ToString();
            contentTimer.fillAmount = value;
        }
    }

    public override void SetRoomState(GameStateModel state)
    {
        currentState = (GameStateGPXocDia)state.gameState;

        switch (currentState)
        {
            case GameStateGPXocDia.NONE:
                HideAllButton();                
                break;

            case GameStateGPXocDia.FINISH:
                // When a new round is being prepared, the cards left on every pot are moved to the
                // banker.
                ShowTextState("Đang chuẩn bị ván mới!");

                foreach (var pot in lstSlost)
                {
                    pot.MoveAllCard(bankerView.transform);
                }

                break;

            case GameStateGPXocDia.EFFECT:
                objGameState.SetActive(false);
                // The status panel is hidden while the board spins to state.result, and no bet
                // buttons are available during the spin.
                banquay.XoayBan(state.result);

                HideAllButton();                
                break;

            case GameStateGPXocDia.PLAYER_BETTING:
                // The running total and the labels are reset before betting opens, so the previous
                // round's amounts do not carry over.
                SetStartValue();
                if (isMaster)
                {
                    ShowTextState("Người chơi đang đặt cửa");
                }
                else
                {
                    ShowTextState("Hãy chọn cửa để đặt");
                }

                Singleton<AudioManager>.Instance.PlaySound(AudioManager.SoundEfectCard.TURN_START);
                // state.time is in milliseconds; for example, 15000 gives a 15-second countdown.
                StartCountDown((int)TimeSpan.FromMilliseconds(state.time).TotalSeconds);    
                // Bet buttons are shown to everyone except the local user when they are the
                // banker; with no banker seated, everyone gets them.
                if (bankerView.view.player != null)
                {
                    if (bankerView.view.player.playerInfo.username !=
                        Singleton<GameManager>.Instance.userInfo.username)
                    {
                        ShowAllButton();
                    }
                }
                else
                {
                    ShowAllButton();
                }
                break;

            case GameStateGPXocDia.BANKER_BETTING:
                
                ShowTextState("Nhà cái ngừng nhận cửa!");
                HideAllButton();

                StartCoroutine(CountDown(state.time / 1000));

                // Only a local user who is the banker gets the per-pot cancel buttons, and only on
                // pots that have one.
                if (bankerView.view.player != null)
                {
                    if (bankerView.view.player.playerInfo.username ==
                    Singleton<GameManager>.Instance.userInfo.username)
                    {
                        foreach (var pot in lstSlost)
                        {
                            if (pot.btnCancelPot != null)
                            {
                                pot.btnCancelPot.gameObject.SetActive(true);
                            }
                        }
                    }
                }                
                break;
            default:
                break;
        }
    }

    protected override IEnumerator FinishAnimation(float time, FinishXocDiaModel model)
    {
        // Cancel buttons are hidden first, so the banker cannot cancel pots once the results are
        // being shown.
        foreach (var slot in lstSlost)
        {
            if (slot.btnCancelPot != null)
            {
                slot.btnCancelPot.gameObject.SetActive(false);
            }
        }

        banquay.Hide();

        foreach (var slot in lstSlost)
        {
            if (Array.Exists(model.potWin.Bytes, x => x == slot.slotIndex))
            {
                slot.SlotWin();
            }
        }
        // The waits in this coroutine add up to 6.6 seconds, and they set the pacing between the
        // result highlight, the sweep of losing chips, the payout and the chip return.
        yield return new WaitForSeconds(2);
        yield return new WaitForSeconds(1);

        objGameState.SetActive(false);

        yield return new WaitForSeconds(1.1f);

        // Only losing pots are swept to the banker here; the chips on winning pots stay for the
        // payout.
        foreach (var slot in lstSlost)
        {
            if (!Array.Exists(model.potWin.Bytes, x => x == slot.slotIndex))
            {
                slot.MoveAllCard(bankerView.transform);
            }
        }

        ShowTextState("Tính tiền");

        ShowBonusMoney(true, model);

        foreach (var slot in lstSlost)
        {
            if (Array.Exists(model.potWin.Bytes, x => x == slot.slotIndex))
            {
                List<ChipInfor> listBack = new List<ChipInfor>();

                // The payout spawns the slot's bet chips ratio times. For example, ratio 3 with
                // two chips on the slot creates six chips, each keeping the userBet of its source
                // chip.
                for (int i = 0; i < slot.ratio; i++)
                {
                    foreach (var chip in slot.lstChipBetInSlost)
                    {
                        Transform chipBet = SpawnChip(chip.chipValue);
                        // The chip starts at the banker and is then reparented to the slot while
                        // keeping its world position. The local tween then carries it to a random
                        // spot within a third of the slot's width and a fifth of its height around
                        // its centre.
                        chipBet.transform.SetParent(bankerView.transform);
                        chipBet.transform.localPosition = Vector3.zero;
                        chipBet.transform.localScale = new Vector3(0.35f, 0.35f, 0.35f);

                        float randomX = UnityEngine.Random.Range(slot.GetComponent<RectTransform>().rect.width/ 3, -slot.GetComponent<RectTransform>().rect.width / 3);
                        float randomY = UnityEngine.Random.Range(slot.GetComponent<RectTransform>().rect.height / 5, -slot.GetComponent<RectTransform>().rect.height / 5);

                        iTween.MoveTo(chipBet.gameObject, iTween.Hash("x", randomX, "y", randomY, "time", 1f, "islocal", true));
                        chipBet.GetComponent<ChipInfor>().userBet = chip.userBet;
                        
                        chipBet.transform.SetParent(slot.transform);
                        // The payout chips have their Button disabled so they cannot be clicked.
                        chipBet.GetComponent<Button>().enabled = false;
                        listBack.Add(chipBet.GetComponent<ChipInfor>());
                    }
                }

                // The new chips are registered with the slot only after both loops have finished.
                foreach (var chip in listBack)
                {
                    slot.OnPlayerBet(chip);
                }
            }
        }

        yield return new WaitForSeconds(1.5f);

        foreach (var slot in lstSlost)
        {
            if (Array.Exists(model.potWin.Bytes, x => x == slot.slotIndex))
            {
                // On each winning slot, every player's chips are handed back by username. Waiting
                // users get postionUserView as the target, and seated players get their own seat
                // transform.
                foreach (var user in playerWaitting)
                {
                    slot.OnPlayerCancelBet(user.playerInfo.username,postionUserView);
                }

                PlayerViewXocDia[] playerView = this.playerView;
                for (int i = 0; i < playerView.Length; ++i)
                {
                    PlayerViewXocDia gPPlayerView = playerView[i];
                    if (gPPlayerView.player != null)
                    {
                        slot.OnPlayerCancelBet(gPPlayerView.player.playerInfo.username, gPPlayerView.transform);
                    }
                }
            }
        }
        yield return new WaitForSeconds(1);
        if (isDisplayFinish)
        {
            UIManager.Instance.openWindow(UIName.RESULT_ROULETTE);
        }
        // If the player asked to leave mid-round, the flag is cleared and the exit is confirmed
        // through the Gate, which the mediator forwards to the manager's OnQuitRoom.
        if (Singleton<GameManager>.Instance.isRegisOut)
        {
            Singleton<GameManager>.Instance.isRegisOut = false;
            Gate.instance.sendNotification(GamePlayNotify.END_GAME_CONFIRM_OUT_ROOM);
        }
        // The pots are cleared and the bonus money is hidden last, after the popup and the exit
        // check.
        foreach (var pot in lstSlost)
        {
            pot.OnClear();
        }

        ShowBonusMoney(false, model);
    }

    public override void OnFinishGame(FinishXocDiaModel model)
    {
        // The timer is stopped so the betting countdown no longer runs during the finish
        // animation.
        StopCountDown();
        
        StartCoroutine(FinishAnimation(15f, model));
    }

    public void SetStartValue()
    {
        lblCuaDat.text = string.Empty;
        lblTyle.text = string.Empty;
        lblTongDat.text = "0";
        totalMoney = 0;
    }
}
