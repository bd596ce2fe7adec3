/*
 * A betting slot on the table. A click on the slot posts USER_BET_OMI, and a click on its cancel
 * button posts CANCEL_POT, each through the gate with slotIndex. Chips placed in the slot are kept
 * in lstChipBetInSlost, together with two running sums: one for all players and one for the local
 * user. These sums feed txtTotal and txtCurrent. Chips leave the list per user in
 * OnPlayerCancelBet, or all at once in MoveAllCard. Both tween the chips to a target and then
 * return them to the pool through OnHideChip.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Đối tượng Prefab Cửa cược 
/// </summary>

public class SlotInfor : MonoBehaviour
{

    /// <summary>
    /// Sent as the notification argument, so receivers know which slot was clicked or cancelled.
    /// </summary>
    public int slotIndex;

	[HideInInspector]
	public byte ratio { get; private set;}

    public Text txtTotal;

    public Text txtCurrent;

    public Text txtRatio;

    /// <summary>
    /// Sum of chipValue over every chip in the slot; totalCurrentBet counts only the local user's
    /// chips.
    /// </summary>
    long totalPort;
    long totalCurrentBet;

    public Button btnCancelPot;

	[HideInInspector]
	public List<ChipInfor> lstChipBetInSlost { get; private set;}

    void Awake()
    {
        // The list is created in Awake, so it exists before any OnPlayerBet call.
        lstChipBetInSlost = new List<ChipInfor>();
        GetComponent<Button>().onClick.AddListener(() =>
        {
            ClickSlost();
        });
    }

    void Start()
    {
        if (btnCancelPot != null)
        {
            btnCancelPot.onClick.AddListener(() =>
            {
                MVC.entrance.gate.Gate.instance.sendNotification((uint)GlobalViewMediator.NotifyConst.CANCEL_POT, slotIndex);
            });
        }
    }

    void ClickSlost()
    {
        MVC.entrance.gate.Gate.instance.sendNotification((uint)GlobalViewMediator.NotifyConst.USER_BET_OMI, slotIndex);
    }

    public void OnPlayerBet(ChipInfor chip)
    {
        lstChipBetInSlost.Add(chip);

        // Example: user bets of 100 and 100 plus another player's 50 give a current of 200 and a
        // total of 250.
        if (chip.userBet == Singleton<GameManager>.Instance.userInfo.username)
        {
            totalCurrentBet += chip.chipValue;
        }

        totalPort += chip.chipValue;

        // The labels refresh only when both texts are assigned; the sums change either way.
        if (txtCurrent != null && txtTotal != null)
        {
            txtCurrent.text = Utility.Convert.ChipToK(totalCurrentBet.ToString());
            txtTotal.text = Utility.Convert.ChipToK(totalPort.ToString());
        }
    }

    public void OnPlayerCancelBet(string username, Transform parent)
    {

        // Matches are collected here and removed after the loop, because removing while indexing
        // forward would skip elements.
        List<ChipInfor> remove = new List<ChipInfor>();
        for (int i = 0; i < lstChipBetInSlost.Count; i++)
        {
            if (lstChipBetInSlost[i].userBet == username)
            {
                lstChipBetInSlost[i].transform.SetParent(parent);

                if (username == Singleton<GameManager>.Instance.userInfo.username)
                {
                    totalCurrentBet -= lstChipBetInSlost[i].chipValue;
                }

                totalPort -= lstChipBetInSlost[i].chipValue;

                if (txtCurrent != null && txtTotal != null)
                {
                    txtCurrent.text = Utility.Convert.ChipToK(totalCurrentBet.ToString());
                    txtTotal.text = Utility.Convert.ChipToK(totalPort.ToString());
                }

                // When the move ends, iTween calls OnHideChip on this object with the chip, which
                // returns it to the pool.
                iTween.MoveTo(lstChipBetInSlost[i].gameObject, iTween.Hash("position", parent.position, "time", 1.0f, "islocal", false
                , "oncomplete", "OnHideChip", "oncompletetarget", gameObject, "oncompleteparams", lstChipBetInSlost[i].gameObject));

                remove.Add(lstChipBetInSlost[i]);
                Singleton<AudioManager>.Instance.PlaySound(AudioManager.SoundEfectCard.CHIP_BAY);
            }
        }
        foreach (var item in remove)
        {
            lstChipBetInSlost.Remove(item);
        }
        remove.Clear();
    }

    public void SetRatio(byte _ratio)
    {
        ratio = _ratio;
        if (txtRatio != null)
        {
            // Example: ratio 3 is shown as "1:3".
            txtRatio.text = "1:" + ratio;
        }
    }

    public void MoveAllCard(Transform parent)
    {
        foreach (var item in lstChipBetInSlost)
        {
            Singleton<AudioManager>.Instance.PlaySound(AudioManager.SoundEfectCard.CHIP_BAY);
            iTween.MoveTo(item.gameObject, iTween.Hash("position", parent.position, "time", 1.0f, "islocal", false,
                "oncomplete", "OnHideChip", "oncompletetarget", gameObject, "oncompleteparams", item.gameObject));
        }

        // The list is cleared at once; despawning is left to each tween's OnHideChip callback,
        // which receives the chip as its parameter.
        lstChipBetInSlost.Clear();

        totalCurrentBet = totalPort = 0;

        if (txtCurrent != null && txtTotal != null)
        {
            txtCurrent.text = "0";
            txtTotal.text = "0";
        }

    }

    void OnHideChip(GameObject obj)
    {
        PoolBoss.Despawn(obj.transform);
    }

    /// <summary>
    /// Despawns the chips at once without a tween, and leaves the list and both sums unchanged.
    /// </summary>
    public void OnClear()
    {
        for (int i = 0; i < lstChipBetInSlost.Count; i++)
        {
            OnHideChip(lstChipBetInSlost[i].gameObject);
        }
    }

    public void SlotWin()
    {
        StartCoroutine(EfectWin());
    }

    public virtual IEnumerator EfectWin()
    {
        // Needs a child named EfectWin; it spins slowly for 3 seconds and is then hidden.
        var obj = gameObject.transform.FindChild("EfectWin").gameObject;
        obj.SetActive(true);
        iTween.RotateBy(obj, iTween.Hash("z", 5.0f, "time", 10f, "looptype", "loop", "easetype", "linear"));
        yield return new WaitForSeconds(3.0f);
        obj.SetActive(false);
    }
}
