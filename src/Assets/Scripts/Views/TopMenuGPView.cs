/*
 * Drives the in-game top bar: a live clock, battery and connection indicators, a spinning
 * decoration, and buttons that quit, open the settings, help or recharge windows, or toggle
 * registering to leave. Start wires the listeners, hides the leave toggle for some games and sets
 * the game title. Update refreshes battery and signal every TIME_REFRESH seconds and the clock
 * every frame. Game-dependent choices read GameManager.Instance.GAME.
 */
using System;
using MVC.entrance.gate;
using UnityEngine;
using UnityEngine.UI;

public class TopMenuGPView : MonoBehaviour {

    private const float TIME_REFRESH = 5f;
    public Text txtTime;
    public Text txtSlide;
    public Image imgWifi;
    public Image imgBattery;
    public Button btnQuit;
    public Button btnSettting;
    public Button btnStandUp;
    public Button btnHelp;
    public Button btnExchange;
    public GameObject vongQuay;
    public Toggle cbRegisOut;
    public Text txtNameGame;
    public Sprite[] sprs_wifi;
    /// <summary>
    /// Countdown in seconds to the next battery and signal refresh; it starts full, so the first
    /// refresh comes about five seconds after start.
    /// </summary>
    private float timeRefresh = TIME_REFRESH;
    private Color colorNormal = Color.white;
    private Color colorRed = Color.red;

    void Awake()
    {
        Utility.ChangeFrontInAllObject();
        Utility.ChangeFrontInObject(this.gameObject);
    }

    // Use this for initialization
    void Start () {
        CheckDisableRegisOut();
        // Forces both battery tint colors to full opacity before ShowBattery applies them.
        this.colorNormal.a = this.colorRed.a = 1;
        ShowBattery();

        // Spins the decoration a full turn on the z axis at speed 10 and loops indefinitely.
        iTween.RotateBy(this.vongQuay.gameObject, iTween.Hash("z", 360.0f, "speed", 10.0f, "looptype", "loop"));

        this.btnQuit.onClick.AddListener(delegate () {
            // Quitting is not handled here; it is raised as notification 13 through Gate for a
            // mediator to act on.
            Gate.instance.sendNotification(13u);
        });

        this.btnSettting.onClick.AddListener(delegate () {
            UIManager.Instance.openWindow("ui_setting");
        });

        this.btnHelp.onClick.AddListener(delegate () {
            UIManager.Instance.openWindow("ui_help");
        });

        this.btnExchange.onClick.AddListener(delegate () {
            UIManager.Instance.openWindow("ui_recharge");
        });

        cbRegisOut.onValueChanged.AddListener(delegate (bool value) {
            RegisOut(value);
        });


        txtNameGame.text = GetNameGame();
    }

    string GetNameGame()
    {
        switch (GameManager.Instance.GAME)
        {
            case EGame.TLMN:
                return "TLMN";
            case EGame.XocDia:
                return "Xóc Đĩa";
            case EGame.BauCua:
                return "Bầu Cua";
            case EGame.Roulette:
                return "Roulette";
            case EGame.BaCay:
                return "Ba Cây";
            case EGame.ChickenFeed:
                return "Săn Thưởng";
            case EGame.Phom:
                return "Phỏm";
            case EGame.Sam:
                return "Sâm";
            case EGame.MauBinh:
                return "Mậu Binh";
            case EGame.XiTo:
                return "Xì tố";
            case EGame.Lieng:
                return "Liêng";
            default:
                // Games without a display name fall back to the enum member name.
                return GameManager.Instance.GAME.ToString();
        }
    }

    // Update is called once per frame
    void Update () {
        // When the countdown runs out it asks GameManager to read the battery level before drawing
        // it, then resets the countdown; otherwise it subtracts the frame time.
        if (this.timeRefresh <= 0) {
            GameManager.Instance.GetBatteryLevel();
            this.timeRefresh = TIME_REFRESH;
            this.ShowBattery();
            this.ShowWifi(GameManager.Instance.lagValue);
        } else{
            this.timeRefresh -= Time.deltaTime;
        }
        this.txtTime.text = System.DateTime.Now.ToString("HH:mm:ss");
    }

    void CheckDisableRegisOut()
    {
        // The EGame value is cast by number to ESceneName, so a case matches only where the two
        // enums share that numeric value.
        switch ((ESceneName)GameManager.Instance.GAME)
        {
            case ESceneName.GameplayXocDia:
            case ESceneName.GameplayBauCua:
            case ESceneName.GameplayRoulette:
            case ESceneName.GameplayChickenFeed:
                cbRegisOut.gameObject.SetActive(false);
                break;
            default:
                break;
        }
    }

    public void RegisOut(bool check)
    {
        switch ((ESceneName)GameManager.Instance.GAME)
        {
            case ESceneName.GameplaySam:
            case ESceneName.GameplayMauBinh:
            case ESceneName.GameplayPoker:
            case ESceneName.GameplayPhom:
            case ESceneName.GameplayLieng:
            case ESceneName.GameplayXiTo:
            case ESceneName.GameplayBaCay:
            case ESceneName.GameplayChan:
            case ESceneName.GameplayTLMN:
                // The flag is stored only for the listed games; a server request is sent as
                // command 38 to register leaving and 39 to cancel it.
                GameManager.Instance.isRegisOut = check;
                if (check)
                {
                    ActionBase action = new ActionBase()
                    {
                        command = 38
                    };
                    NetworkEngine.SendGamePlayExtensionRequest(action);
                }
                else
                {
                    ActionBase action = new ActionBase()
                    {
                        command = 39
                    };
                    NetworkEngine.SendGamePlayExtensionRequest(action);
                }

                break;
            default:
                break;
        }
       
      
    }

    public void ShowBattery() {
        Image image = this.imgBattery.transform.GetChild(0).gameObject.GetComponent<Image>();
        // The battery level is read as a percentage, e.g. 40 fills the bar to 0.4; below 15 the
        // bar turns red.
        image.fillAmount = GameManager.Instance.battaryLevel/100f;
        if (GameManager.Instance.battaryLevel < 15){
            image.color = this.colorRed;
        }else{
            image.color = this.colorNormal;
        }
    }

    public void ShowWifi(int ping) {
        // Each 90 ms of ping moves one sprite step, e.g. 200 gives index 2; 540 or more clamps to
        // 5, so sprs_wifi is indexed 0 to 5.
        this.imgWifi.sprite = sprs_wifi[ping >= 540 ? 5 : ping / 90];
    }
}
