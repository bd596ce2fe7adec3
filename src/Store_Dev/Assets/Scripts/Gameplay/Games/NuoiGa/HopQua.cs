/*
 * Handles one clickable gift box. Until it is opened it shakes at random intervals, and clicking
 * it broadcasts its id so the mediator can ask the server to open it. When the server's answer
 * arrives, Show plays the opening animation and shows the reward text for the award type. It then
 * counts down the parent window's remaining openings, and once none are left it shrinks the window
 * and broadcasts CLOSED_WINDOW.
 */
using System;
using MVC.entrance.gate;
using UnityEngine;
using UnityEngine.UI;

public class HopQua : MonoBehaviour {
    #region Property
    private const int MA_DU_THUONG = 0;
    private const int MUC_CUOC = 1;
    public Text txtQua;
    public Image toa_sang;
    public Image hop_qua;
    public Image nap_ho;
    public Sprite hop_qua_mo;
    // Phan Thuong khi mo hop qua
    public int so_luong = 0;
    public int loai_qua = 0;
    public GamePlayDapHopView game;
    public byte id;
    /// <summary>
    /// Set once by Show; it stops further shaking for the rest of this object's life.
    /// </summary>
    private bool da_mo = false;
    /// <summary>
    /// Countdown until the next shake, decreased by Time.timeScale every frame.
    /// </summary>
    private float time = 0;
    #endregion
    #region MonoBehaviour

    void Start() {
        gameObject.GetComponent<Button>().onClick.AddListener(() => { OnClick(); });
        // Integer Random.Range excludes its maximum, so the delay is 100 to 399. At a time scale
        // of 1 that means 100 to 399 frames.
        time = UnityEngine.Random.Range(100, 400);
    }

    void Update() {
        // With timeScale 0 the countdown never moves, so boxes stop shaking while the game is
        // paused.
        time -= Time.timeScale;
        if (time <= 0 && !da_mo) {
            time = UnityEngine.Random.Range(100, 400);
            iTween.ShakePosition(gameObject, iTween.Hash("x", 4, "y", 4, "time", .5f, "islocal", false));
        }
    }

    public void OnClick() {
        Gate.instance.sendNotification((uint)ENotifyProxy.I_OPENT_COFFER, id);
    }

    #endregion

    public void Show(AwadsModel model, int countResult = 0) {
        // Disabling the Button stops repeat clicks, so the same id is not sent again.
        gameObject.GetComponent<Button>().enabled = false;
        da_mo = true;
        toa_sang.gameObject.SetActive(true);
        iTween.RotateBy(toa_sang.gameObject, iTween.Hash("z", 360, "time", 3, "looptype", iTween.LoopType.loop));
        hop_qua.sprite = hop_qua_mo;
        nap_ho.gameObject.SetActive(true);
        iTween.MoveAdd(nap_ho.gameObject, iTween.Hash("y", 20, "time", 3));

         TypeFinishNuoiGa type = (TypeFinishNuoiGa)model.awardType;
        switch (type) {
            case TypeFinishNuoiGa.MONEY:
                so_luong = model.ratio;
                txtQua.text = "<color=#FF0000FF>X " + so_luong + " </color><color=#1258FFFF> MỨC CƯỢC </color>";
                txtQua.gameObject.SetActive(true);
                iTween.MoveAdd(txtQua.gameObject, iTween.Hash("y", 35, "time", 1f));
                iTween.ScaleFrom(txtQua.gameObject, iTween.Hash("x", 0, "y", 0, "time", 3));
                break;

            case TypeFinishNuoiGa.LOTTERY:
                // With countResult 0 the text stays hidden and so_luong keeps its old value, yet
                // the move and scale tweens below still run on the hidden text.
                if (countResult > 0) {
                    so_luong = model.ratio;
                    txtQua.text = "<color=#FF0000FF>+ " + so_luong + " </color><color=#1258FFFF> MÃ DỰ THƯỞNG </color>";
                    txtQua.gameObject.SetActive(true);
                }
                iTween.MoveAdd(txtQua.gameObject, iTween.Hash("y", 35, "time", 1f));
                iTween.ScaleFrom(txtQua.gameObject, iTween.Hash("x", 0, "y", 0, "time", 3));
                break;

            case TypeFinishNuoiGa.NONE:
                txtQua.gameObject.SetActive(false);
                break;
            default:
                break;
        }
        // So lan mo hop
        game.so_lan_mo_hop -= 1;
        // Each box opening reduces the shared counter by one; for example, a counter of 1 reaches
        // 0 here and closes the window.
        if (game.so_lan_mo_hop <= 0) {
            // Both scale-downs wait 5 seconds so the reward stays visible, while CLOSED_WINDOW is
            // sent at once.
            iTween.ScaleTo(game.gameObject, iTween.Hash("x", 0, "y", 0, "time", 1, "delay", 5));
            iTween.ScaleTo(game.bg, iTween.Hash("x", 0, "y", 0, "time", .1f, "delay", 5));
            Gate.instance.sendNotification((uint)ENotifyProxy.CLOSED_WINDOW);
        }
    }
}
