/*
 * Builds a popup grid of 24 gift boxes and registers each one in the shared GamePlayNuoiGaView
 * instance's lstCoffer. It then plays the opening animations and counts down the remaining time
 * read from that instance. Start runs InitHopQua before ShowData, so the boxes exist before the
 * countdown begins. Both the countdown's end and Close send QUIT_ROOM first when isRegisOut is
 * set, clearing that flag.
 */
using System;
using System.Collections;
using MVC.entrance.gate;
using UnityEngine;
using UnityEngine.UI;

public class GamePlayDapHopView : PopupBase {

    public int so_lan_mo_hop = 0;
    public GameObject hopqua_prefab;
    public GameObject bg;
    public Text txt_time;
    public Text txt_chuc_mung;
    public Image vong_tron_xoay;
    private int numberOpent;
    private long time;

    #region MonoBehaviour

    private void Start() {
        InitHopQua(24);
        bg.SetActive(true);
        iTween.ScaleFrom(bg, iTween.Hash("x", 0.5f, "y", 0.5f, "time", 1f));
        iTween.ScaleFrom(gameObject, iTween.Hash("x", 0.1f, "y", 0.1f, "time", 2));
        iTween.MoveFrom(gameObject, iTween.Hash("x", 150, "y", 150, "time", 1, "islocal", true));
        iTween.RotateBy(vong_tron_xoay.gameObject, iTween.Hash("z", 360, "speed", 20, "looptype", iTween.LoopType.loop));
        ShowData();
    }
    /// <summary>
    /// Counts from time down to 0, one second per step, so an input of 3 shows 3, 2, 1, 0 over four
    /// seconds. It then waits five more seconds before closing the window.
    /// </summary>
    public IEnumerator ShowTime(int time) {
        int i = time;
        while (i >= 0) {
            // Reread every second, so the message follows changes to countCoffer made while the
            // popup is open.
            txt_chuc_mung.text = "Bạn còn " + GamePlayNuoiGaView.instance.countCoffer + " hộp quà!";
            txt_time.text = time.ToString();
            yield return new WaitForSeconds(1);
            time--;
            i--;
        }
        if (time <= 0) {
            yield return new WaitForSeconds(5);
            if (GameManager.Instance.isRegisOut) {
                GameManager.Instance.isRegisOut = false;
                Gate.instance.sendNotification((uint)ENotifyProxy.QUIT_ROOM);
            }
            Gate.instance.sendNotification((uint)ENotifyProxy.CLOSED_WINDOW);
            UIManager.Instance.closeWindow("ui_dap_hop");
        }

    }
    public void ShowData() {
        numberOpent = GamePlayNuoiGaView.instance.countCoffer;
        so_lan_mo_hop = numberOpent;
        time = GamePlayNuoiGaView.instance.timeCoffer;
        // timeCoffer is in milliseconds, and the cast truncates: 30500 ms gives 30 seconds.
        StartCoroutine(ShowTime((int)TimeSpan.FromMilliseconds(time).TotalSeconds));
    }

    public void InitHopQua(int number) {
        // Clearing first keeps boxes from an earlier opening out of the shared list.
        GamePlayNuoiGaView.instance.lstCoffer.Clear();
        for (int i = 0; i < number; i++) {
            GameObject obj = Instantiate(hopqua_prefab);
            HopQua hopqua = obj.GetComponent<HopQua>();
            hopqua.game = this;
            hopqua.so_luong = i + 1;
            // Gift type alternates 0, 1, 0, … by index.
            hopqua.loai_qua = i % 2;
            hopqua.id = (byte)i;
            GamePlayNuoiGaView.instance.lstCoffer.Add(hopqua);
            obj.transform.SetParent(transform);
            obj.transform.localScale = new Vector3(1, 1, 1);
            // Five columns 160 apart and rows 130 apart downward: i = 7 lands at column 2, row 1,
            // giving (320, -130).
            obj.transform.localPosition = new Vector3(i % 5 * 160, -(i / 5) * 130, 1);
        }
    }

    public void Close() {
        if (GameManager.Instance.isRegisOut) {
            GameManager.Instance.isRegisOut = false;
            Gate.instance.sendNotification((uint)ENotifyProxy.QUIT_ROOM);
        }
        UIManager.Instance.closeWindow("ui_dap_hop");
    }
    #endregion

    public override string uiName {
        get {
            return "ui_dap_hop";
        }
    }

    private void Update() {
    }
}
