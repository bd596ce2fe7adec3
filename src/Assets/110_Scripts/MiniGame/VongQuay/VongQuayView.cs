/*
 * Drives a prize-wheel popup. Awake registers a mediator under key 35 and OnDestroy leaves the
 * room and removes it. Start wires the buttons and hides the background unless free spins are
 * already known. A spin goes StartRotate, then a gate notification, then Quay when the result
 * comes back. The iTween completion callbacks then chain Quay to DungQuay to HideKetQua, which
 * runs the reward animation and clears isQuay. ShowFree and countDown share isStopCountDown, so
 * reporting free spins halts a running countdown.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using MVC.entrance.gate;
using UnityEngine;
using UnityEngine.UI;

public class VongQuayView : PopupBase
{
    public override string uiName
    {
        get
        {
            return "ui_MiniGame_VongQuay";
        }
    }

    public GameObject gobjBanQuay;
    public GameObject gobjNhapNhay;
    public GameObject gobjKetQua;
    public GameObject bgGame;
    public Button btnQuay;
    public Button btnLS;
    public Button btnHD;
    public Button btnNT;
    public PhanThuongItem[] lstPhanThuong;
    public GameObject gobjHoa;
    public Text txtNhanThuong;
    public Text txtBetting;
    public Text txtTime;
    public Text txtLabel;
    public Text txtListAwards;
    public Text txtMyMoney;
    public ScrollRect scr;

    /// <summary>
    /// True from Quay until DungQuay runs; while set, StartRotate sends no new spin request.
    /// </summary>
    bool isQuay = false;
    bool isFree = false;
    public Image myCurrenctMoney;
    /// <summary>
    /// Sent with each spin request; CheckCurrencies flips it between "IP" and "XU".
    /// </summary>
    string currency = "IP";
    /// <summary>
    /// Kept from UpdateData so HideKetQua can restore the bet text after a free spin.
    /// </summary>
    float betting;

    bool isStopCountDown = false;

    void Awake()
    {
        Utility.ChangeFrontInObject(this.gameObject);
        // Keeps the popup alive across scene loads, so it is only torn down by an explicit
        // destroy.
        DontDestroyOnLoad(this.gameObject);
        MVC.entrance.gate.Gate.instance.registerMediator(new VongQuayMediator(this, 35));
    }

    void Start()
    {
        base.Start();
        btnQuay.onClick.AddListener(() =>
        {
            StartRotate();
        });

        btnLS.onClick.AddListener(() =>
        {
            ShowHistory();
        });

        btnHD.onClick.AddListener(() =>
        {
            ShowHelp();
        });

        btnNT.onClick.AddListener(() =>
        {
            UIManager.Instance.openWindow("ui_recharge");
        });

        StartCoroutine(NhapNhay());

        gobjKetQua.transform.localScale = new Vector3(0, 0, 0);

        // With no free spins reported yet, OnClose scales the background to zero and the popup
        // stays hidden.
        if (!isFree)
        {
            OnClose();
        }
    }

    /// <summary>
    /// Toggles the currency and swaps the icons to match: the recharge button's child image and the
    /// money frame's own image show only for "IP", and the money frame's child image shows only for
    /// "XU".
    /// </summary>
    void CheckCurrencies()
    {
        if (currency.Equals("IP"))
        {
            currency = "XU";
            btnNT.transform.FindChild("Image").gameObject.SetActive(false);
            myCurrenctMoney.GetComponent<Image>().enabled = false;
            myCurrenctMoney.transform.FindChild("Image").gameObject.SetActive(true);
        }
        else
        {
            currency = "IP";
            btnNT.transform.FindChild("Image").gameObject.SetActive(true);
            myCurrenctMoney.GetComponent<Image>().enabled = true;
            myCurrenctMoney.transform.FindChild("Image").gameObject.SetActive(false);
        }
    }

    public void updateMoney(long money, string _currency, string username)
    {
        // Ignores updates for the other currency or for another user, so only the logged-in user's
        // balance in the active currency is shown.
        if (currency.Equals(_currency) && Singleton<GameManager>.Instance.userInfo.username.Equals(username))
        {
            txtMyMoney.text = Utility.Convert.Chip(money);
        }
    }

    void Update()
    {
    }

    void OnDestroy()
    {
        if (GamePlayBase<VongQuayManager>.Instance.room != null)
        {
            NetworkEngine.SendMessage(new Sfs2X.Requests.LeaveRoomRequest(GamePlayBase<VongQuayManager>.Instance.room));
            GamePlayBase<VongQuayManager>.Instance.room = null;
        }
        UIManager.Instance.closeWindow(uiName, true);
        MVC.entrance.gate.Gate.instance.removeMediator(35);
    }

    #region View

    public void ShowFree(int number_free, int time)
    {
        // Returns without doing anything unless game id 9 is among the open games.
        if (!Singleton<GameManager>.Instance.lstOpenGameID.Contains(9)) return;
        if (number_free > 0)
        {
            // Stopping the countdown here makes any running countdown coroutine break on its next
            // tick.
            isStopCountDown = true;
            txtTime.text = "Bạn có " + number_free + " lần quay miễn phí";
            txtBetting.text = "Free";
            isFree = true;

            if (Singleton<GameManager>.Instance.fromLogin)
            {
                bgGame.transform.localScale = new Vector3(1, 1, 1);
            }
            Gate.instance.sendNotification(296u, true);
        }
        else
        {
            isStopCountDown = false;
            isFree = false;
            // Without free spins, it counts down the given number of seconds until the next one.
            StartCoroutine(countDown(time));
        }
    }

    public void UpdateData(UpdateDataVongQuayModel model)
    {
        txtBetting.text = Utility.Convert.ChipToK(model.betting) + " " + Singleton<GameManager>.Instance.stt.currentNameIP;
        betting = model.betting;
        for (int i = 0; i < model.awards.Length; i++)
        {
            // Award ids are 1-based, so award id 1 fills lstPhanThuong[0].
            lstPhanThuong[model.awards[i].id - 1].SetData(model.awards[i]);
        }
    }

    public IEnumerator countDown(int count)
    {
        // A default DateTime is midnight, so AddSeconds(3725) formats as "01:02:05".
        DateTime dt = new DateTime();
        for (int i = count; i > 0; i--)
        {
            yield return new WaitForSeconds(1);
            if (!isStopCountDown)
            {
                txtTime.text = dt.AddSeconds(count--).ToString("HH:mm:ss");
                // Each displayed value is also broadcast through the gate.
                Gate.instance.sendNotification(297u, txtTime.text);
            }
            else
            {
                break;
            }
        }
    }

    void StartRotate()
    {
        Utility.ShowDebugLog("aaaa");
        if (!isQuay)
        {
            Gate.instance.sendNotification(292u, currency);
        }
    }

    public void Quay(FinishMiniPokerModel model)
    {
        isQuay = true;
        // Picks a random stop angle inside the result's slice; for id 2 this is Range(50, 88),
        // giving 50 to 87 degrees because the integer maximum is exclusive.
        int goc = UnityEngine.Random.Range((model.result.id - 1) * 45 + 5, (model.result.id - 1 + 1) * 44);
        txtNhanThuong.text = Utility.Convert.ChangeTextToCurrentMoney(model.result.description);
        if ("Chúc bạn may mắn lần sau".Equals(model.result.description))
        {
            txtLabel.gameObject.SetActive(false);
        }
        else
        {
            txtLabel.gameObject.SetActive(true);
        }
        txtNhanThuong.gameObject.SetActive(false);
        // Resetting to zero first makes the added rotation land at goc no matter where the last
        // spin stopped.
        gobjBanQuay.transform.eulerAngles = new Vector3(0, 0, 0);
        // Three full turns plus goc over 7 seconds; DungQuay is called on this object when it
        // finishes.
        iTween.RotateAdd(gobjBanQuay, iTween.Hash("z", 360 * 3 + goc, "time", 7, "islocal", true, "oncomplete", "DungQuay", "oncompletetarget", this.gameObject));

        Singleton<AudioManager>.Instance.PlaySound(AudioManager.SoundEfectCard.VONGQUAY, 2f);
    }

    /// <summary>
    /// Flashes the lights every 0.1 s by toggling and then starting a fresh copy of itself.
    /// </summary>
    public IEnumerator NhapNhay()
    {
        yield return new WaitForSeconds(0.1f);
        gobjNhapNhay.SetActive(!gobjNhapNhay.activeSelf);
        StartCoroutine(NhapNhay());
    }

    /// <summary>
    /// Clearing isQuay here re-enables StartRotate. The x scale then animates to zero, and when
    /// that finishes HideKetQua is called.
    /// </summary>
    public void DungQuay()
    {
        Singleton<AudioManager>.Instance.ResetConfig(Time.timeScale);
        Singleton<AudioManager>.Instance.StopSound();

        isQuay = false;
        gobjKetQua.SetActive(true);
        iTween.ScaleTo(gobjKetQua, iTween.Hash("x", 0, "y", 1, "z", 1, "time", 0.5f, "islocal", true, "oncomplete", "HideKetQua", "oncompletetarget", this.gameObject, "easetype", iTween.EaseType.easeOutCirc));

        Singleton<AudioManager>.Instance.PlaySound(AudioManager.SoundEfectCard.COIN_DROP);
    }

    public void HideKetQua()
    {
        txtNhanThuong.gameObject.SetActive(true);
        // Restores full size before shaking, and then shrinks to zero after a 3 s delay.
        gobjKetQua.transform.localScale = new Vector3(1, 1, 1);
        iTween.ShakeScale(gobjKetQua, iTween.Hash("x", 0.1f, "y", 0.1f, "z", 0.1f, "time", 1, "islocal", true));
        iTween.ScaleTo(gobjKetQua, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5f, "delay", 3f, "islocal", true, "easetype", iTween.EaseType.easeOutCirc));
        // A "Free" label means the last spin was free, so the paid bet text is put back.
        if (txtBetting.text.Equals("Free"))
        {
            txtBetting.text = Utility.Convert.ChipToK(betting) + " " + Singleton<GameManager>.Instance.stt.currentNameIP;
        }
    }

    public IEnumerator ShowUserAwards(UpdateUserAwardsModel updateUserAwardsModel)
    {
        // Delayed 5 s, probably so the winner line does not appear before the wheel animation
        // ends.
        yield return new WaitForSeconds(5);
        txtListAwards.text += "<color=#d4517c>" + updateUserAwardsModel.winner + "</color> trúng <color=#ee8e5a>" + Utility.Convert.ChangeTextToCurrentMoney(updateUserAwardsModel.description) + "</color>\n";
        // Scrolls to the bottom so the newly appended line is visible.
        scr.normalizedPosition = new Vector2(0, 0);
    }

    public void ShowHistory()
    {
        GameObject hoa = Instantiate(gobjHoa);
        hoa.transform.SetParent(txtNhanThuong.transform);
        hoa.transform.localPosition = new Vector3(0, 0, 0);
        iTween.MoveTo(hoa, iTween.Hash("x", -100, "y", -100, "islocal", true, "time", 3, "easetype", iTween.EaseType.easeOutCirc));
    }

    public void ShowHelp()
    {
    }

    public override void OnClose()
    {
        bgGame.transform.localScale = Vector3.zero;
    }

    #endregion View
}
