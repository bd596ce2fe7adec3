/*
 * Runs the client view of a Tai/Xiu dice mini game. It keeps per-round pot counts, pot totals and
 * the local player's own stakes separately for the "IP" and "XU" currencies, and the labels show
 * whichever currency is selected in `currency`. Public handlers take models (HandBet,
 * HandPlayerBet, HandChangeState, HandFinishGame, ShowTimeStart), update these counters, and drive
 * the dice animation, the countdown and the result effects. Bet amounts build up in moneySend
 * through the money buttons and are sent by HandSendBetting. The ShowTime coroutine counts down
 * and broadcasts each tick, while PingTaiXiu sends a request at a fixed interval for as long as
 * the view is open.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using MVC.interfaces;
using MVC.entrance.gate;
using Sfs2X.Requests;
using System;
public class MiniGameTaiXiuView : MonoBehaviour
{
    #region DECLARE
    public Transform bgGame;
    /// <summary>
    /// RotateDice indexes elements 0, 1 and 2 directly and reads result[i] for each element, so it
    /// needs at least three dice and a result array at least as long as this list.
    /// </summary>
    public List<GameObject> lstDice3D;
    public Button btnYes, btnNo, btnTop, btnHistory, btnHelp, btnInputTai, btnInputXiu,btnClose, btnNapThe, btnCloseHelp;
    public GameObject imgTai, imgXiu, inputField, objHelp, objGameState,btnInputTaiActive,btnInputXiuActive;
    public Text txtNumberHumanTai,txtMoneyTai,txtNumberHumanXiu, txtMoneyXiu, txtTime,txtMyMoneyTai,txtMyMoneyXiu,txtMoneyExchange;
    /// <summary>
    /// These are templates for the bet-amount buttons. The building loops step the index j through
    /// 1..7 and then back to 0, so all eight entries are used and the first button built comes from
    /// template 1.
    /// </summary>
    public List<Button> lstBtnMoney;
    List<BtnMoneyScripts> lstBtnScripMoney;
    public Image imgResultTai;
    public Image imgResultXiu;
    public Transform gridResult, gridBtnMoney;
    public ScrollRect scrResults;
    /// <summary>
    /// ShowResult appends every history marker it creates here. Nothing in this class removes
    /// entries from it.
    /// </summary>
    List<GameObject> lstResult = new List<GameObject>();
   
    /// <summary>
    /// This holds the last state number seen. ShowTimeStart acts only when a new state differs from
    /// it, and HandChangeState overwrites it unconditionally.
    /// </summary>
    byte currentGameState;

    /// <summary>
    /// IP counters for the current round: the player count and pot total for each side, and the
    /// local player's own stake on each side. moneySend is the pending bet and is measured in
    /// whichever currency is selected.
    /// </summary>
    long numberTai,numberXiu,moneyTai,moneyXiu, moneySend,myMoneyTai,myMoneyXiu;
    long numberTaiXu, numberXiuXu, moneyTaiXu, moneyXiuXu, myMoneyTaiXu, myMoneyXiuXu;
    /// <summary>
    /// SetBetTai sets this to true and SetBetXiu sets it to false. HandSendBetting turns false into
    /// pot byte 1 and true into pot byte 0.
    /// </summary>
    bool isTai = true;
    public Text txtmyMoney;
    public Image imgCurrency;
    /// <summary>
    /// This is "IP" or "XU", and OnCheckCurrency toggles it. It decides which counters the labels
    /// show and which currency a bet is sent in.
    /// </summary>
    string currency = "IP";
    public long timeId = 0;
    /// <summary>
    /// SetValueButtonMoney fills both arrays. OnCheckCurrency reads them, so that call must happen
    /// before the currency button is used.
    /// </summary>
    long[] bettingXu;
    long[] bettingIP;
    /// <summary>
    /// RotateDice plays this animation. CleaseWhenFinish stops it and hides its Image.
    /// </summary>
    public Animation aniDenNhapNhay;
    #endregion

    #region AWAKE/START
    /// <summary>
    /// The steps run in a fixed order. Fonts are adjusted first, then the object is kept across
    /// scene loads, then the labels are reset. CleaseWhenFinish therefore needs all the serialized
    /// fields already assigned. Last, the mediator is registered with this view under the
    /// MINI_GAME_TAI_XIU key.
    /// </summary>
    void Awake()
    {
        Utility.ChangeFrontInObject(this.gameObject);
        DontDestroyOnLoad(this.gameObject);
        CleaseWhenFinish();
        Gate.instance.registerMediator(new MiniGameTaiXiuMediator(this, (byte)EMediator.MINI_GAME_TAI_XIU));      
    }
   
    /// <summary>
    /// This leaves the room if the manager still holds one, closes the window, and unregisters the
    /// mediator under the same key Awake used.
    /// </summary>
    void OnDestroy()
    {
        if (GamePlayBase<MiniGameTaiXiuManager>.Instance.room != null)
        {
            NetworkEngine.SendMessage(new LeaveRoomRequest(GamePlayBase<MiniGameTaiXiuManager>.Instance.room));
        }
        UIManager.Instance.closeWindow("ui_MiniGame_TaiXiu", true);
        Gate.instance.removeMediator((byte)EMediator.MINI_GAME_TAI_XIU);
    }
    
    /// <summary>
    /// Each listener only forwards to a method in this class.
    /// </summary>
    void Start()
    {
        btnYes.onClick.AddListener(() => {
            HandSendBetting();
        });
        btnNo.onClick.AddListener(() => {
            inputField.SetActive(false);
        });
        btnInputTai.onClick.AddListener(() => {
            SetBetTai();
        });
        btnInputXiu.onClick.AddListener(() => {
            SetBetXiu();
        });
        btnClose.onClick.AddListener(() => {
            OnClose();
        });
        btnNapThe.onClick.AddListener(() => {
            OnCheckCurrency();
        });
        btnTop.onClick.AddListener(() => {
            // The top list is requested with a time one day before now.
            GamePlayBase<MiniGameTaiXiuManager>.Instance.GetTop(DateTime.Now.AddDays(-1));
        });
        btnHelp.onClick.AddListener(() => {
            ShowHelp(true);
        });
        btnHistory.onClick.AddListener(() => {
            ShowHistory();
        });
        btnCloseHelp.onClick.AddListener(() => {
            ShowHelp(false);
        });
        // The view starts hidden (scale 0) with no ping running. The balance shows the IP amount
        // because `currency` starts as "IP".
        OnClose();
        txtmyMoney.text = Utility.Convert.Chip(Singleton<GameManager>.Instance.userInfo.money);
    }
    /// <summary>
    /// This toggles between IP and XU. It clears the bet-amount grid, rebuilds the buttons from the
    /// other currency's amount list, swaps the balance text and the icons, refreshes the pot
    /// labels, and clears the pending bet.
    /// </summary>
    void OnCheckCurrency()
    {
        // Unity's Destroy takes effect at the end of the frame, so the old buttons stay in the
        // grid alongside the new ones until then.
        DestroyAllChirent(gridBtnMoney.gameObject);
        if (currency.Equals("IP"))
        {
            currency = "XU";
            txtmyMoney.text = Utility.Convert.Chip(Singleton<GameManager>.Instance.userInfo.xu);
            btnNapThe.transform.FindChild("Image").gameObject.SetActive(true);
            imgCurrency.GetComponent<Image>().enabled = false;
            imgCurrency.transform.FindChild("Image").gameObject.SetActive(true);
            // Trace of the template index: i=0 gives j=1, i=6 gives j=7, i=7 gives j=0, and i=8
            // gives j=1 again.
            int j = 0;
            for (int i = 0; i < bettingXu.Length; i++)
            {
                if (j < 7)
                {
                    j++;
                }
                else
                {
                    j = 0;
                }
                GameObject currentButtonMoney = Instantiate(lstBtnMoney[j].gameObject, Vector3.zero, Quaternion.identity);
                currentButtonMoney.SetActive(true);
                currentButtonMoney.transform.SetParent(gridBtnMoney);
                currentButtonMoney.transform.localScale=Vector3.one;
                currentButtonMoney.GetComponent<BtnMoneyScripts>().SetData(bettingXu[i]);
            }
        }
        else
        {
            currency = "IP";
            txtmyMoney.text = Utility.Convert.Chip(Singleton<GameManager>.Instance.userInfo.money);
            btnNapThe.transform.FindChild("Image").gameObject.SetActive(false);
            imgCurrency.GetComponent<Image>().enabled = true;
            imgCurrency.transform.FindChild("Image").gameObject.SetActive(false);
            int j = 0;
            for (int i = 0; i < bettingIP.Length; i++)
            {
                if (j < 7)
                {
                    j++;
                }
                else
                {
                    j = 0;
                }
                GameObject currentButtonMoney = Instantiate(lstBtnMoney[j].gameObject, Vector3.zero, Quaternion.identity);
                currentButtonMoney.SetActive(true);
                currentButtonMoney.transform.SetParent(gridBtnMoney);
                currentButtonMoney.transform.localScale = Vector3.one;
                currentButtonMoney.GetComponent<BtnMoneyScripts>().SetData(bettingIP[i]);
            }
        }
        // After the switch, the pot and own-stake labels are redrawn from the newly selected
        // currency's counters. moneySend is zeroed because it was counted in the previous
        // currency.
        ShowInforWhenMoveMoney();
        moneySend = 0;
        btnInputTai.GetComponentInChildren<Text>().text = Utility.Convert.Chip(moneySend);
        btnInputXiu.GetComponentInChildren<Text>().text = Utility.Convert.Chip(moneySend); 
    }
    /// <summary>
    /// Destroy is deferred, so childCount does not shrink while this loop runs, and stepping
    /// forward by index reaches every child.
    /// </summary>
    void DestroyAllChirent(GameObject obj)
    {
        for (int i = 0; i < obj.transform.childCount; i++)
        {
            Destroy(obj.transform.GetChild(i).gameObject);
        }
    }
    /// <summary>
    /// The balance label changes only when the update is for the currency on screen and for the
    /// local username. For example, an XU update while IP is shown is ignored.
    /// </summary>
    public void updateMoney(long money, string _currency,string username)
    {
        if (currency.Equals(_currency) && Singleton<GameManager>.Instance.userInfo.username.Equals(username))
        {
            txtmyMoney.text = Utility.Convert.Chip(money);
        }
    }
    /// <summary>
    /// The pot is sent as byte 0 for Tai and 1 for Xiu, together with moneySend and the current
    /// currency, to the manager's room. The bet input is then cleared.
    /// </summary>
    void HandSendBetting()
    {
        byte isTaiXiu = 0;
        if (!isTai)
        {
            isTaiXiu = 1;
        }
        NetworkEngine.SendMiniGameExtensionRequest(EGame.TaiXiu.ToString(), new PlayerBetTaiXiu(moneySend, isTaiXiu,currency),GamePlayBase<MiniGameTaiXiuManager>.Instance.room);
        ResetWhenBet();
    }
    #endregion

    #region RotateDice and ShowResult

    /// <summary>
    /// The flashing animation plays first. Each die then spins around x by a random 6–10 and around
    /// y and z by 2 over 1.6 s; iTween RotateBy counts these amounts in full turns. The dice spread
    /// outward in 0.5 s and, after a 1 s delay, gather into their final places over 1.5 s. They
    /// scale up to 20 and then back to 10.
    /// </summary>
    public void RotateDice(byte[] result)
    {
        aniDenNhapNhay.Play();
        for (int i = 0; i < lstDice3D.Count; i++)
        {
            iTween.RotateBy(lstDice3D[i].gameObject, iTween.Hash("x", UnityEngine.Random.Range(6f, 10f), "time", 1.6f, "easetype", "linear"));
            iTween.RotateBy(lstDice3D[i].gameObject, iTween.Hash("y", 2f, "time", 1.6f, "easetype", "linear"));
            iTween.RotateBy(lstDice3D[i].gameObject, iTween.Hash("z", 2f, "time", 1.6f, "easetype", "linear"));
            // These MoveTo calls target dice 0, 1 and 2 by fixed index, not by i, so every pass of
            // the loop issues them for all three dice.
            iTween.MoveTo(lstDice3D[0].gameObject, iTween.Hash("position", new Vector3(-90, 22, -90), "time", .5f, "islocal", true));
            iTween.MoveTo(lstDice3D[1].gameObject, iTween.Hash("position", new Vector3(-12, -80, -90), "time", .5f, "islocal", true));
            iTween.MoveTo(lstDice3D[2].gameObject, iTween.Hash("position", new Vector3(80, 22, -90), "time", .5f, "islocal", true));
            iTween.MoveTo(lstDice3D[0].gameObject, iTween.Hash("position", new Vector3(-35, 22, -90), "delay", 1f, "islocal", true, "time", 1.5f));
            iTween.MoveTo(lstDice3D[1].gameObject, iTween.Hash("position", new Vector3(1, -50, -90), "delay", 1f, "islocal", true, "time", 1.5f));
            iTween.MoveTo(lstDice3D[2].gameObject, iTween.Hash("position", new Vector3(42, 10, -90), "delay", 1f, "islocal", true, "time", 1.5f));
            iTween.ScaleTo(lstDice3D[i].gameObject, iTween.Hash("scale", new Vector3(20, 20, 20), "time", .8f));
            // When the second scale tween ends, iTween calls ShowResultDice by its string name on
            // this GameObject and passes the die's result byte and the die. Renaming that method
            // breaks the callback without any compile error.
            iTween.ScaleTo(lstDice3D[i].gameObject, iTween.Hash("scale", new Vector3(10, 10, 10), "time", .7f, "delay", 0.95f, "oncomplete", "ShowResultDice", "oncompletetarget",
                this.gameObject,
                "oncompleteparams",
                new object[] { result[i], lstDice3D[i].gameObject }));
        }
    }

    
    /// <summary>
    /// This clears the pending amount and both input labels, and hides the side highlights and the
    /// input panel.
    /// </summary>
    void ResetWhenBet()
    {
        btnInputTai.GetComponentInChildren<Text>().text = "0";
        btnInputXiu.GetComponentInChildren<Text>().text = "0";
        btnInputTaiActive.SetActive(false);
        btnInputXiuActive.SetActive(false);
        inputField.SetActive(false);
        moneySend = 0;
    }
    /// <summary>
    /// This resets every round counter for both currencies and sets the labels to zero. It also
    /// hides the win/loss label and stops the flashing light.
    /// </summary>
    void CleaseWhenFinish()
    {
        ResetWhenBet();
        numberTai = numberXiu = moneyTai = moneyXiu = moneySend = myMoneyTai = myMoneyXiu = 0;
        numberTaiXu = numberXiuXu = moneyTaiXu = moneyXiuXu = moneySend = myMoneyTaiXu = myMoneyXiuXu = 0;
        txtNumberHumanTai.text = "(0)";
        txtMoneyTai.text = "0";
        txtNumberHumanXiu.text = "(0)";
        txtMoneyXiu.text = "0";
        txtMyMoneyTai.text = "0";
        txtMyMoneyXiu.text = "0";
        txtMoneyExchange.gameObject.SetActive(false);
        aniDenNhapNhay.gameObject.GetComponent<Image>().enabled = false;
        aniDenNhapNhay.Stop();
    }
    
    /// <summary>
    /// This shows the view by setting scale 1. It starts the ping with 60, which gives a request
    /// every 30 seconds. The string form of StartCoroutine is what lets OnClose stop it by name.
    /// </summary>
    public void OpentMiniGameTaiXiu()
    {
        bgGame.localScale = new Vector3(1,1,1);
        StartCoroutine("PingTaiXiu", 60);
    }

    /// <summary>
    /// obj[0] is a die face index from 0 to 5, which maps to a fixed set of euler angles. Any other
    /// value leaves the die where the tween left it. The cast works because RotateDice boxes a
    /// byte, and unboxing needs the exact type.
    /// </summary>
    void ShowResultDice(object[] obj)
    {
        GameObject objRotate = (GameObject)obj[1];
        byte idx = (byte)obj[0];
        switch (idx)
        {
            case 0:
                objRotate.transform.eulerAngles = new Vector3(90, 10, 0);
                break;
            case 1:
                objRotate.transform.eulerAngles = new Vector3(0, 10, 20);
                break;
            case 2:
                objRotate.transform.eulerAngles = new Vector3(70, -90, 10);
                break;
            case 3:
                objRotate.transform.eulerAngles = new Vector3(-15, 90, 10);
                break;
            case 4:
                objRotate.transform.eulerAngles = new Vector3(10, 180, -5);
                break;
            case 5:
                objRotate.transform.eulerAngles = new Vector3(-90, 10, 0);
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// This builds the label from the IP change and the XU change, skipping any that are zero and
    /// adding "+" to positive ones. When both are nonzero, they are joined with no separator. The
    /// label rises to y=150 and the winning side's badge spins once every 6 s. After 9.6 s the
    /// label returns to y=75 and hides. One second later the badge hides and CleaseWhenFinish
    /// resets the round.
    /// </summary>
    IEnumerator ShowEfectResult(byte number,long moneyExchange,long moneyExchangeXu) // 0 tài , 1 xỉu
    {
        txtMoneyExchange.gameObject.SetActive(true);
        string lblShowFinish = string.Empty;
        if(moneyExchange!=0)
        {
            lblShowFinish = (moneyExchange > 0 ? "+" : string.Empty) + Utility.Convert.Chip(moneyExchange)+" "+Singleton<GameManager>.Instance.stt.currentNameIP;
        }
        if(moneyExchangeXu!=0)
        {
            lblShowFinish += (moneyExchangeXu > 0 ? "+" : string.Empty) + Utility.Convert.Chip(moneyExchangeXu) + " " + Singleton<GameManager>.Instance.stt.currentNameXu;
        }
        txtMoneyExchange.text = lblShowFinish;
        iTween.MoveTo(txtMoneyExchange.gameObject, iTween.Hash("y", 150f, "time", 1f, "islocal", true));
        // A number of 0 shows the Tai badge, and any other value shows Xiu.
        GameObject currentImageShow = imgXiu;
        if (number ==0)
        {
            currentImageShow = imgTai;
        }
        currentImageShow.SetActive(true);
        iTween.RotateAdd(currentImageShow, iTween.Hash("z", 360f, "time", 6f, "islocal", true, "easetype", iTween.EaseType.linear, "looptype", "loop"));
        yield return new WaitForSeconds(9.6f);
        txtMoneyExchange.transform.localPosition = new Vector3(0, 75, 0);
        txtMoneyExchange.gameObject.SetActive(false);
        yield return new WaitForSeconds(1);
        currentImageShow.SetActive(false);
        CleaseWhenFinish();
    }
    /// <summary>
    /// This is the newest history marker, whose first child is the highlight. ShowResult turns that
    /// highlight off before it creates the next marker.
    /// </summary>
    GameObject currentResult;
    /// <summary>
    /// A result of 1 picks the Xiu template, and any other value picks Tai. The copy is added to
    /// the history grid and becomes the highlighted marker.
    /// </summary>
    void ShowResult(byte result)
    {
        if (currentResult != null)
        {
            currentResult.transform.GetChild(0).gameObject.SetActive(false);
        }
        GameObject currentObject = imgResultTai.gameObject;
        if (result == 1)
        {
            currentObject = imgResultXiu.gameObject;
        }
        GameObject currentImageResult = Instantiate(currentObject, Vector3.zero, Quaternion.identity);
        currentImageResult.SetActive(true);
        currentImageResult.transform.SetParent(gridResult);
        currentImageResult.transform.localScale = Vector3.one;
        currentResult = currentImageResult;
        currentResult.transform.GetChild(0).gameObject.SetActive(true);
        lstResult.Add(currentImageResult.gameObject);
        // Normalized position (0,0) is the bottom-left end of the scroll range.
        scrResults.normalizedPosition = new Vector2(0f, 0f);
    }
    #endregion
    void Update()
    {

    }

    #region BETTING

    /// <summary>
    /// Each click adds to the pending amount and shows the new total on the selected side's button.
    /// For example, clicks of 1000 and then 5000 show 6000.
    /// </summary>
    public void HandOnclikButtonMoney(long money)
    {
        moneySend += money;
        if(isTai)
        {
            btnInputTai.GetComponentInChildren<Text>().text = Utility.Convert.Chip(moneySend);
        }
        else
        {
            btnInputXiu.GetComponentInChildren<Text>().text = Utility.Convert.Chip(moneySend);
        }
       
    }
    /// <summary>
    /// Pot 0 is Tai and pot 1 is Xiu, and items in any other currency are ignored. An entry with
    /// zero money leaves the previous count and total in place. Only the selected currency's totals
    /// are then written to the labels.
    /// </summary>
    public void HandBet(PotsTaiXiuModel[] model)
    {
        foreach (PotsTaiXiuModel item in model)
        {
            if (item.currency.Equals("IP"))
            {
                if (item.pot == 0 && item.money > 0)
                {
                    numberTai = item.size;
                    moneyTai = item.money;
                }
                if (item.pot == 1 && item.money > 0)
                {
                    numberXiu = item.size;
                    moneyXiu = item.money;
                }
            }
            else if (item.currency.Equals("XU"))
            {
                if (item.pot == 0 && item.money > 0)
                {
                    numberTaiXu = item.size;
                    moneyTaiXu = item.money;
                }
                if (item.pot == 1 && item.money > 0)
                {
                    numberXiuXu = item.size;
                    moneyXiuXu = item.money;
                }
            }
        }
        if (currency.Equals("IP"))
        {
            txtNumberHumanTai.text = "(" + numberTai + ")";
            txtMoneyTai.text = Utility.Convert.Chip(moneyTai);
            txtNumberHumanXiu.text = "(" + numberXiu + ")";
            txtMoneyXiu.text = Utility.Convert.Chip(moneyXiu);
        }
        else if (currency.Equals("XU"))
        {
            txtNumberHumanXiu.text = "(" + numberXiuXu + ")";
            txtMoneyXiu.text = Utility.Convert.Chip(moneyXiuXu);
            txtNumberHumanTai.text = "(" + numberTaiXu + ")";
            txtMoneyTai.text = Utility.Convert.Chip(moneyTaiXu); 
        }
    }
    /// <summary>
    /// This redraws the pot and own-stake labels from the stored counters for the selected
    /// currency, without changing any counter.
    /// </summary>
    public void ShowInforWhenMoveMoney()
    {
        if (currency.Equals("IP"))
        {
            txtNumberHumanTai.text = "(" + numberTai + ")";
            txtMoneyTai.text = Utility.Convert.Chip(moneyTai);
            txtNumberHumanXiu.text = "(" + numberXiu + ")";
            txtMoneyXiu.text = Utility.Convert.Chip(moneyXiu);
            txtMyMoneyTai.text = Utility.Convert.Chip(myMoneyTai);
            txtMyMoneyXiu.text = Utility.Convert.Chip(myMoneyXiu);
        }
        else if (currency.Equals("XU"))
        {
            txtNumberHumanXiu.text = "(" + numberXiuXu + ")";
            txtMoneyXiu.text = Utility.Convert.Chip(moneyXiuXu);
            txtNumberHumanTai.text = "(" + numberTaiXu + ")";
            txtMoneyTai.text = Utility.Convert.Chip(moneyTaiXu);
            txtMyMoneyXiu.text = Utility.Convert.Chip(myMoneyXiuXu);
            txtMyMoneyTai.text = Utility.Convert.Chip(myMoneyTaiXu);

        }
    }
    /// <summary>
    /// Choosing a side opens the input, highlights that side, and zeroes the pending amount, so an
    /// amount never carries over from the other side.
    /// </summary>
    public void SetBetTai()
    {
        inputField.SetActive(true);
        btnInputTaiActive.SetActive(true);
        btnInputXiuActive.SetActive(false);
        isTai = true;
        moneySend = 0;
        btnInputTai.GetComponentInChildren<Text>().text = Utility.Convert.Chip(moneySend);
        btnInputXiu.GetComponentInChildren<Text>().text = Utility.Convert.Chip(moneySend);
    }
    public void SetBetXiu()
    {
        inputField.SetActive(true);
        btnInputTaiActive.SetActive(false);
        btnInputXiuActive.SetActive(true);
        isTai = false;
        moneySend = 0;
        btnInputXiu.GetComponentInChildren<Text>().text = Utility.Convert.Chip(moneySend);
        btnInputTai.GetComponentInChildren<Text>().text = Utility.Convert.Chip(moneySend);
    }
    /// <summary>
    /// Only bets by the local username count. Pot 0 adds to the own Tai stake and any other pot
    /// adds to the own Xiu stake, as a running sum for the round.
    /// </summary>
    public void HandPlayerBet(PlayerBetTaiXiuModel model)
    {
        if (model.userName == Singleton<GameManager>.Instance.userInfo.username)
        {
            if(model.currency.Equals("IP"))
            {
                if (model.pot == 0)
                {
                    myMoneyTai += model.money;
                    txtMyMoneyTai.text = Utility.Convert.Chip(myMoneyTai);
                }
                else
                {
                    myMoneyXiu += model.money;
                    txtMyMoneyXiu.text = Utility.Convert.Chip(myMoneyXiu);
                }
            }
            else if(model.currency.Equals("XU"))
            {
                if (model.pot == 0)
                {
                    myMoneyTaiXu += model.money;
                    txtMyMoneyTai.text = Utility.Convert.Chip(myMoneyTaiXu);
                }
                else
                {
                    myMoneyXiuXu += model.money;
                    txtMyMoneyXiu.text = Utility.Convert.Chip(myMoneyXiuXu);
                }
            }
        }
    }
    /// <summary>
    /// An empty array from the model keeps the previous list. Only IP buttons are built here, which
    /// matches the initial "IP" currency.
    /// </summary>
    public void SetValueButtonMoney(BettingValue lstMoney)
    {
        if(lstMoney.IP.Length>0)
        {
            bettingIP = lstMoney.IP;
        }
        if(lstMoney.XU.Length>0)
        {
            bettingXu = lstMoney.XU;
        }
        int j = 0;
        for (int i = 0; i < bettingIP.Length; i++)
        {
            if (j < 7)
            {
                j++;
            }
            else
            {
                j = 0;
            }
            GameObject currentButtonMoney = Instantiate(lstBtnMoney[j].gameObject, Vector3.zero, Quaternion.identity);
            currentButtonMoney.SetActive(true);
            currentButtonMoney.transform.SetParent(gridBtnMoney);
            currentButtonMoney.transform.localScale = Vector3.one;
            currentButtonMoney.GetComponent<BtnMoneyScripts>().SetData(bettingIP[i]);
        }
    }
    /// <summary>
    /// This zeroes the IP pot counts at once and records the result marker. It takes each exchange
    /// amount only when that entry belongs to the local user. The remaining counters are cleared by
    /// CleaseWhenFinish at the end of ShowEfectResult.
    /// </summary>
    public void HandFinishGame(FinishTaiXiuModel model)
    {
        numberTai = numberXiu = moneyXiu = moneyTai = 0;
        ShowResult(model.potWin.Bytes[0]);
        long moneyExchange = 0;
        long moneyExchangeXu = 0;
        if (model.player != null)
        {
            if(model.player.IP!=null && model.player.IP.userName.Equals(Singleton<GameManager>.Instance.userInfo.username))
            {
                moneyExchange = model.player.IP.moneyExchange;
            }
            if (model.player.XU != null&&model.player.XU.userName.Equals(Singleton<GameManager>.Instance.userInfo.username))
            {
                moneyExchangeXu = model.player.XU.moneyExchange;
            }
        }
        // For each currency with an own stake, one history row is added. It holds a running
        // number, the time, the two side names, the winning side, the own stakes for both sides,
        // and the exchange.
        if (myMoneyTai > 0 || myMoneyXiu > 0)
        {
            string[] value = { (GamePlayBase<MiniGameTaiXiuManager>.Instance.results.Count + 1) + string.Empty, Utility.Convert.TimeToStringShort(DateTime.Now), "Tài\nXỉu", model.potWin.Bytes[0]==0?"Tài":"Xỉu",
            myMoneyTai+" "+Singleton<GameManager>.Instance.stt.currentNameIP+"\n"+myMoneyXiu+" "+Singleton<GameManager>.Instance.stt.currentNameIP,Utility.Convert.Chip(moneyExchange)+" "+Singleton<GameManager>.Instance.stt.currentNameIP };
            GamePlayBase<MiniGameTaiXiuManager>.Instance.results.Add(value);
        }
        if (myMoneyTaiXu > 0 || myMoneyXiuXu > 0)
        {
            string[] value = { (GamePlayBase<MiniGameTaiXiuManager>.Instance.results.Count + 1) + string.Empty, Utility.Convert.TimeToStringShort(DateTime.Now), "Tài\nXỉu", model.potWin.Bytes[0]==0?"Tài":"Xỉu",
            myMoneyTaiXu+" "+Singleton<GameManager>.Instance.stt.currentNameXu+"\n"+myMoneyXiuXu+" "+Singleton<GameManager>.Instance.stt.currentNameXu,Utility.Convert.Chip(moneyExchangeXu)+" "+Singleton<GameManager>.Instance.stt.currentNameXu };
            GamePlayBase<MiniGameTaiXiuManager>.Instance.results.Add(value);
        }
        // The list is capped at 215 rows, with the oldest removed from index 0. Numbers already
        // stored in rows are not renumbered.
        while (GamePlayBase<MiniGameTaiXiuManager>.Instance.results.Count > 215)
        {
            GamePlayBase<MiniGameTaiXiuManager>.Instance.results.RemoveAt(0);
        }

        StartCoroutine(ShowEfectResult(model.potWin.Bytes[0],moneyExchange,moneyExchangeXu));
        StopCoroutine("ShowTime");
        // TimeSpan.Seconds is the seconds component, so 9000 ms gives a 9-tick countdown.
        StartCoroutine("ShowTime", TimeSpan.FromMilliseconds(9000).Seconds);
    }
    #endregion
    #region START GAME
    /// <summary>
    /// The first value shown is time-1 and the last is 0, one second apart, with one-digit values
    /// padded. For example, time 3 shows "02", "01", "00". Each value is also sent as a
    /// MINI_GAME_TAI_XIU_TIME notification. A time of 0 or less shows nothing.
    /// </summary>
    public IEnumerator ShowTime(long time)
    {
        long timer = time;
        int i = 0;
        while (i < time)
        {
            timer--;
            txtTime.text = (timer > 9 ? timer.ToString() : "0" + timer);
            Gate.instance.sendNotification((uint)EMediator.MINI_GAME_TAI_XIU_TIME, txtTime.text );
            yield return new WaitForSeconds(1f);
            i++;
        }
    }
    /// <summary>
    /// A repeated state number does nothing, so repeated messages do not restart the countdown. A
    /// new state restarts it from the truncated total seconds; for example, 25500 ms gives 25.
    /// States 2 and 4 also show their text.
    /// </summary>
    public void ShowTimeStart(long time, byte state)
    {
        if (currentGameState != state)
        {
            switch (state)
            {
                case 1:
                    break;
                case 2:
                    objGameState.SetActive(true);
                    ShowTextState("Người chơi đặt cửa!");
                    break;
                case 3:
                    break;
                case 4:
                    objGameState.SetActive(true);
                    ShowTextState("Tính tiền!");
                    break;
                case 5:
                    break;
                case 6:
                    break;
                default:
                    break;
            }
            currentGameState = state;
            StopCoroutine("ShowTime");
            StartCoroutine("ShowTime", (int)TimeSpan.FromMilliseconds(time).TotalSeconds);
        }
    }
    /// <summary>
    /// State 1 shows the text, rolls the dice from model.dices and disables the Button components
    /// so their clicks stop. State 2 restarts the countdown from time-1 ms and enables them again;
    /// for example, 30000 gives 29999 ms, which truncates to 29.
    /// </summary>
    public void HandChangeState(GameStateModel model)
    {
        currentGameState = model.gameState;
        switch (model.gameState)
        {
            case 1:
                ShowTextState("Tính tiền!");
                RotateDice(model.dices.Bytes);
                btnInputTai.enabled = false;
                btnInputXiu.enabled = false;
                break;
            case 2:
                ShowTextState("Người chơi đặt cửa!");
                StopCoroutine("ShowTime");
                StartCoroutine("ShowTime", (int)TimeSpan.FromMilliseconds(model.time-1).TotalSeconds);
                btnInputTai.enabled = true;
                btnInputXiu.enabled = true;
                break;
            case 3:
                break;
            case 4:
                ShowTextState("Tính tiền!");
                break;
            case 5:
                break;
            case 6:
                break;
            default:
                break;
        }
    }
    #endregion
    public void ShowHelp(bool isShow)
    {
        objHelp.SetActive(isShow);
    }
    public void ShowHistory()
    {
        UIManager.Instance.openWindow("ui_history_taixiu");
    }
    /// <summary>
    /// This activates the state panel if it is hidden and writes into its first Text child.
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
    /// The interval uses integer division, so 60 or 61 both give 30 seconds. The loop runs until
    /// StopCoroutine("PingTaiXiu") or until the object is destroyed.
    /// </summary>
    public IEnumerator PingTaiXiu(long _time)
    {
        while (true)
        {
            Utility.ShowDebugLog("ping tai xiu----------------------------");
            NetworkEngine.SendMiniGameExtensionRequest(EGame.TaiXiu.ToString(), new ActionBase() { command = 20, action = 10 },GamePlayBase<MiniGameTaiXiuManager>.Instance.room);
            yield return new WaitForSeconds(_time / 2);
        }
    }
    TopTaiXiuView topView;
    /// <summary>
    /// The window is opened once, and its TopTaiXiuView is found by object name and cached. Every
    /// call passes the current currency.
    /// </summary>
    public void ShowTop()
    {
        if (topView == null)
        {
            UIManager.Instance.openWindow("ui_top_taixiu");
            var obj = GameObject.Find("ui_top_taixiu");
            if (obj != null)
            {
                topView = obj.GetComponent<TopTaiXiuView>();
            }
        }
        topView.ShowTop(currency);
    }
    /// <summary>
    /// Scaling to zero hides the view while the object stays active. Its other coroutines, such as
    /// ShowTime and ShowEfectResult, keep running, and only the ping is stopped.
    /// </summary>
    public void OnClose()
    {
        bgGame.localScale = new Vector3(0, 0, 0);
        StopCoroutine("PingTaiXiu");
    }
}
