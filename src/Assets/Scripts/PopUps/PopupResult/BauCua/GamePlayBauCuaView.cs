/*
 * Drives the Bau Cua table on top of the Xoc Dia table view: the bowl animation, seat changes with
 * sounds, and the end-of-round sequence. The view registers its own mediator, which feeds it state
 * changes and the finish model. The FinishAnimation coroutine runs in fixed timed steps: open the
 * bowl, take losing bets to the banker, pay winning slots, return winnings to players, close the
 * bowl, then record the dice history and clear the slots.
 */
using System;
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using MVC.entrance.gate;
using System.Collections.Generic;
public class GamePlayBauCuaView : GamePlayXocDiaView
{
    public HistoryDiceItem[] historyDices;
    public Transform bowlPort;
    /// <summary>
    /// Registers the Bau Cua mediator under the Xoc Dia mediator id and subscribes to dialog
    /// confirmations.
    /// </summary>
    protected override void Awake()
    {
        Utility.ChangeFrontInObject(gameObject);

        Gate.instance.registerMediator(new GamePlayBauCuaMediator(this, ViewMediatorID.GamePlayXDMediatorID));
        EventDispatcher.Instance.EventDialogConfirm += new Action<eDialogSureType>(OnDialogConfirm);
    }
    /// <summary>
    /// The disk grows to twice its size over one second; after a further one-second delay the Bowl
    /// child slides to local x 135, and when that tween ends iTween calls CloseBowl on this object
    /// by name.
    /// </summary>
    protected override void OpenBowl(float time)
    {
        timer.SetActive(false);
        iTween.ScaleTo(bowlDisk, iTween.Hash("scale", new Vector3(2f, 2f, 2f), "time", 1.0f, "islocal", true));
        iTween.MoveTo(bowlDisk.transform.FindChild("Bowl").gameObject, iTween.Hash("x", 135f, "time", 1.0f, "islocal", true, "delay", 1.0f, "oncomplete", "CloseBowl", "oncompletetarget", gameObject));
    }
    public void CloseBowl()
    {
        // The disk shrinks back to 0.9 scale only after a three-second delay, which leaves the
        // dice in view for a moment.
        iTween.ScaleTo(bowlDisk, iTween.Hash("scale", new Vector3(0.9f, 0.9f, 0.9f), "time", 1.0f, "islocal", true, "delay", 3.0f));
    }
    public override void SetRoomState(GameStateModel state)
    {
        base.SetRoomState(state);
    }

    /// <summary>
    /// The player is found by username among seats whose info button is active, and only the first
    /// match is cleared before the loop stops.
    /// </summary>
    public override void OnRemovePlayer(IPlayer player)
    {
        for (int i = 0; i < playerView.Length; i++)
        {
            if (playerView[i].btnInfo.isActiveAndEnabled && playerView[i].player != null && playerView[i].player.playerInfo.username == player.playerInfo.username)
            {
                var item = playerView[i];
                item.txtName.text = string.Empty;
                item.txtMoney.text = string.Empty;
                item.btnInvite.gameObject.SetActive(true);
                item.btnInfo.gameObject.SetActive(false);
                // The sit button is shown again only when the local user is in the waiting list,
                // so only a waiting user is offered the freed seat.
                IPlayer waitPlayer = FindPlayerWaiting(Singleton<GameManager>.Instance.userInfo.username);
                if (waitPlayer != null)
                {
                    item.btnSit.gameObject.SetActive(true);
                }
                Singleton<AudioManager>.Instance.PlaySound(AudioManager.SoundEfectCard.PLAYER_LEAVE_ROOM);
                break;
            }
        }
    }
    public override void OnAddPlayerSit(IPlayer player)
    {
        base.OnAddPlayerSit(player);
        Singleton<AudioManager>.Instance.PlaySound(AudioManager.SoundEfectCard.PLAYER_JOIN_ROOM);
    }
    protected override IEnumerator FinishAnimation(float time, FinishXocDiaModel model)
    {
        // Cancel buttons are hidden first so that no bet can be withdrawn while the result plays.
        foreach (var item in lstSlost)
        {
            if (item.btnCancelPot != null)
                item.btnCancelPot.gameObject.SetActive(false);

        }

        this.OpenBowl(1.0f);
        yield return new WaitForSeconds(1.0f);
        foreach (var item in lstSlost)
        {
            // A slot wins if its index appears anywhere in the winning pot bytes; chips on every
            // other slot are moved to the banker.
            if (Array.Exists(model.potWin.Bytes, x => x == item.slotIndex))
            {
                item.SlotWin();
            }
            else
            {
                item.MoveAllCard(bankerView.transform);
            }
        }

        objGameState.SetActive(false);
        yield return new WaitForSeconds(1.1f);

        // Show Bonus
        this.ShowTextState("Tính tiền");
        this.ShowBonusMoney(true, model);

        foreach (var item in lstSlost)
        {
            if (Array.Exists(model.potWin.Bytes, x => x == item.slotIndex))
            {
                List<ChipInfor> betting = new List<ChipInfor>();
                // A slot can appear more than once in the winning bytes; if it appears twice,
                // count is 2 and every chip bet on it is spawned twice from the banker as its
                // payout.
                var count = Array.FindAll(model.potWin.Bytes, x => x == item.slotIndex).Length;
                for (int i = 0; i < count; i++)
                {
                    foreach (var chip in item.lstChipBetInSlost)
                    {
                        Transform _bet = this.SpawnChip(chip.chipValue);
                        _bet.transform.SetParent(bankerView.transform);
                        _bet.transform.localPosition = Vector3.zero;
                        // Each payout chip lands at a random point within a third of the slot
                        // width and a fifth of its height around the centre, so the chips do not
                        // stack on one spot.
                        float _dropWidth = UnityEngine.Random.Range(item.GetComponent<RectTransform>().rect.width / 3, -(item.GetComponent<RectTransform>().rect.width / 3));
                        float _dropHeight = UnityEngine.Random.Range(item.GetComponent<RectTransform>().rect.height / 5, -(item.GetComponent<RectTransform>().rect.height / 5));
                        iTween.MoveTo(_bet.gameObject, iTween.Hash("x", _dropWidth, "y", _dropHeight, "time", 1.0f, "islocal", true));
                        _bet.GetComponent<ChipInfor>().userBet = chip.userBet;
                        _bet.transform.SetParent(item.transform);
                        _bet.GetComponent<Button>().enabled = false;
                        betting.Add(_bet.GetComponent<ChipInfor>());
                    }
                }
                foreach (var chip in betting)
                {
                    item.OnPlayerBet(chip);
                }
            }
        }
        yield return new WaitForSeconds(1.5f);

        foreach (var item in lstSlost)
        {
            if (Array.Exists(model.potWin.Bytes, x => x == item.slotIndex))
            {
                // Each waiting player and each seated player takes back their chips from every
                // winning slot.
                foreach (var banker in playerWaitting)
                {
                    item.OnPlayerCancelBet(banker.playerInfo.username, this.postionUserView);
                }
                foreach (var playerView in this.playerView)
                {
                    if (playerView.player != null)
                        item.OnPlayerCancelBet(playerView.player.playerInfo.username, playerView.transform);
                }
            }
        }
        yield return new WaitForSeconds(1.0f);
        this.CloseBowl(1.0f);
        yield return new WaitForSeconds(1.0f);

        // Save Dices
        for (int i = 0; i < model.dices.Bytes.Length; i++)
        {
            HistoryDiceItem item = Array.Find(historyDices, x => x.slotIndex == model.dices.Bytes[i]);
            if (item != null)
            {
                item.SetWin();
            }
        }


        if (isDisplayFinish)
        {
            UIManager.Instance.openWindow("ui_result_baucua");
        }

        // A quit the user registered during the round is carried out only now, after the result
        // has been shown, and the flag is reset so it runs just once.
        if (Singleton<GameManager>.Instance.isRegisOut)
        {
            Singleton<GameManager>.Instance.isRegisOut = false;
            Gate.instance.sendNotification(NotificationEvent.ReqQuitRoom);
        }

        foreach (var item in lstSlost)
        {
            item.OnClear();
        }

        this.ShowBonusMoney(false, model);
    }
}
