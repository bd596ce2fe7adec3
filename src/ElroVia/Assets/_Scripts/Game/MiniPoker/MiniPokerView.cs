/*
 * Drives the mini poker popup, a five-column card slot with a pull lever. Awake registers a
 * mediator under id 34, which OnDestroy removes. Start wires the buttons, builds the card grid and
 * asks the manager for jar data. A spin starts in OnClickStart, which posts notification 282 with
 * the chosen bet and currency. InitNewCard then sets the card faces and starts the lever and
 * column animations, and ShowFinishGame and the ShowText coroutine show the winnings and the hand
 * label and append a history row. The active currency ("IP" or "XU") decides which betting list,
 * jar table, balance and labels are shown. The selected bet index currentTienCuoc and the dangQuay
 * flag are shared by every step.
 */
using MVC.entrance.gate;
using MVC.interfaces;
using Sfs2X.Requests;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class MiniPokerView : PopupBase
{
    public GameObject[] cac_cot_bai;
    public IList<ICard> lst_cards;
    public GameObject cardObj;

    public GameObject objCanGat, objThanCanGat, objAuto, objAllBtnTienCuoc, objHelp, objBanChoi, objBg;

    public Text txtKetQua, txtMoney, txtQuy, txtMyMoney;

    public Button btnGatCan, napTien, btnAuto, btnXepHang, btnHuongDan, btnLichSu, btnCloseHelp;
    public ButtonTienCuoc[] lstBtnTienCuoc, lstBtnTienCuocXu;
    public ButtonTienCuoc objBtnTienCuoc;
    public int currentTienCuoc;
    public bool dangQuay, isAuto;
    public Hashtable jars, jarsXu;
    public Animation aniDenNhapNhay;

    public List<Image> lstImgCurrency = new List<Image>();

    private byte potWin;

    private long[] bettingXu;
    private long[] bettingIP;
    private long[] currentBettingList;
    private int type_win;
    /// <summary>
    /// 5 * 20 gives 100 card objects, 20 rows in each of the five columns.
    /// </summary>
    private int numCards = 5 * 20, numColumns = 5, numCardTypes = 13;
    private string currency = "IP";

    public override string uiName
    {
        get { return "ui_MiniGame_MiniPoker"; }
    }

   void Awake()
   {
        Utility.ChangeFrontInObject(this.gameObject);

       Gate.instance.registerMediator(new MiniPokerMediator(this, 34u));
   }

    void Start()
    {
        base.Start();

        lst_cards = new List<ICard>();
        btnGatCan.onClick.AddListener(() => { OnClickStart(); });

        btnXepHang.onClick.AddListener(() => { GamePlayBase<MiniPokerManager>.Instance.GetTop(); });
        btnHuongDan.onClick.AddListener(() => { ShowHelp(true); });
        btnLichSu.onClick.AddListener(() => { ShowHistory(); });
        btnCloseHelp.onClick.AddListener(() => { ShowHelp(false); });
        btnAuto.onClick.AddListener(() => { SetAuto(); });
        napTien.onClick.AddListener(() => { CheckCurrencies(); });

        initDefault();

        GamePlayBase<MiniPokerManager>.Instance.GetJar();

        txtMyMoney.text = Utility.Convert.Chip(Singleton<GameManager>.Instance.userInfo.money);

        napTien.transform.FindChild("Image").gameObject.SetActive(false);
    }

    /// <summary>
    /// Flips between "IP" and "XU". Each switch rebuilds the bet buttons from that currency's list,
    /// shows that balance and toggles the currency icons. For "IP" the icon images are enabled and
    /// their child "Image" is hidden; for "XU" it is the other way round. The jar is refreshed last
    /// so it reads the rebuilt buttons.
    /// </summary>
    void CheckCurrencies()
    {
        if(currency.Equals("IP"))
        {
            currency = "XU";

            currentBettingList = bettingXu;
            ShowBetting();

            napTien.transform.FindChild("Image").gameObject.SetActive(true);

            txtMyMoney.text = Utility.Convert.Chip(Singleton<GameManager>.Instance.userInfo.xu);

            foreach(var _img in lstImgCurrency)
            {
                _img.GetComponent<Image>().enabled = false;
                _img.transform.FindChild("Image").gameObject.SetActive(true);
            }
        }
        else if(currency.Equals("XU"))
        {
            currency = "IP";

            currentBettingList = bettingIP;
            ShowBetting();

            napTien.transform.FindChild("Image").gameObject.SetActive(false);

            txtMyMoney.text = Utility.Convert.Chip(Singleton<GameManager>.Instance.userInfo.money);

            foreach (var _img in lstImgCurrency)
            {
                _img.GetComponent<Image>().enabled = true;
                _img.transform.FindChild("Image").gameObject.SetActive(false);
            }
        }

        ShowJar();
    }

    /// <summary>
    /// Updates the balance text only when the change is in the currency on screen and belongs to
    /// the logged-in user; other changes are ignored.
    /// </summary>
    public void updateMoney(long money, string _currency, string username)
    {
        if (currency.Equals(_currency) && Singleton<GameManager>.Instance.userInfo.username.Equals(username))
        {
            txtMyMoney.text = Utility.Convert.Chip(money);
        }
    }

    void Update()
    {

    }

    private void OnDestroy()
    {
        // Leaves the room only if one is still stored, because OnClose may already have left it
        // and cleared it.
        if (GamePlayBase<MiniPokerManager>.Instance.room != null)
        {
            NetworkEngine.SendMessage(new LeaveRoomRequest(GamePlayBase<MiniPokerManager>.Instance.room));
        }
        UIManager.Instance.closeWindow(uiName, true);

        MVC.entrance.gate.Gate.instance.removeMediator(34u);
    }

    /// <summary>
    /// Builds the grid only once. Card i goes into column i % 5 and row i / 5, at local y = -(row *
    /// 100). For example, card 12 lands in column 2, row 2, at y = -200. Each card starts with a
    /// random face from 0 to 51.
    /// </summary>
    private void initDefault()
    {
        if (lst_cards.Count <= 0)
        {
            float yOffset = 0;    // khoảng cách các dòng
            float kc = 100;    // khoảng cách các cột

            for (int i = 0; i < numCards; i++)
            {
                TLMNCard cardInit = new TLMNCard();
                cardInit.OnInstanceCard(cardObj, cac_cot_bai[i % numColumns].transform, new Vector3(0, -(i / 5) * kc + yOffset, 1), new Vector3(0.5f, 0.4f, 0.3f), Quaternion.identity);
                int idCard = UnityEngine.Random.Range(0, 52);
                cardInit.OnShowCard(new Vector3(0, -(i / 5) * kc + yOffset, 1), Vector3.zero, 0f, 0f, idCard);
                lst_cards.Add(cardInit);
            }
        }
    }

    /// <summary>
    /// Replaces the whole jar table for each currency key that is present. Each value is the
    /// "balance" of the nested Hashtable and is keyed by bet amount, so every nested value must be
    /// a Hashtable or the cast throws.
    /// </summary>
    public void ShowJar(Hashtable _jars)
    {
        if(_jars.ContainsKey("IP"))
        {
            jars = new Hashtable();
            Hashtable jarIp = _jars["IP"] as Hashtable;

            foreach (DictionaryEntry item in jarIp)
            {
                jars[item.Key] = ((Hashtable)item.Value)["balance"];
            }

            ShowJar();
        }

        if (_jars.ContainsKey("XU"))
        {
            jarsXu = new Hashtable();
            Hashtable jarsIp = _jars["XU"] as Hashtable;

            foreach (DictionaryEntry item in jarsIp)
            {
                jarsXu[item.Key] = ((Hashtable)item.Value)["balance"];
            }

            ShowJar();
        }
    }

    /// <summary>
    /// Changes only bets that are already in the table, so unknown bet amounts are dropped. Any
    /// currency other than "IP" goes to the XU table.
    /// </summary>
    public void ShowJar(long betting, long jar, string currency)
    {
        if(currency.Equals("IP"))
        {
            if (jars != null)
                if (jars.ContainsKey(betting.ToString()))
                    jars[betting.ToString()] = jar;
        }
        else
        {
            if (jarsXu != null)
                if (jarsXu.ContainsKey(betting.ToString()))
                    jarsXu[betting.ToString()] = jar;
        }
       
        ShowJar();
    }

    /// <summary>
    /// Looks up the jar using the selected button's amount as a string key and shows "0" when that
    /// key is missing. It relies on ShowBetting having built lstBtnTienCuoc, and it does nothing
    /// while the table for the current currency is still null.
    /// </summary>
    public void ShowJar()
    {
        if(currency.Equals("IP"))
        {
            if (jars != null)
            {
                string betting = lstBtnTienCuoc[currentTienCuoc].money + string.Empty;
                string jar = "0";
                if (jars.ContainsKey(betting))
                {
                    jar = jars[betting].ToString();
                }
                txtQuy.text = Utility.Convert.Chip(jar);
            }
        }
        else
        {
            if (jarsXu != null)
            {
                string betting = lstBtnTienCuoc[currentTienCuoc].money + string.Empty;
                string jar = "0";
                if (jarsXu.ContainsKey(betting))
                {
                    jar = jarsXu[betting].ToString();
                }
                txtQuy.text = Utility.Convert.Chip(jar);
            }
        }   
    }

    public void ShowBetting(BettingList bettings)
    {
        bettingIP = bettings.IP;
        bettingXu = bettings.XU;

        if (currency.Equals("IP"))
            currentBettingList = bettingIP;
        else
            currentBettingList = bettingXu;
        ShowBetting();
    }
    public void ShowBetting()
    {
        // Clears the old buttons from last to first, so removing a child never shifts the indices
        // still to be visited.
        for (int i = objAllBtnTienCuoc.transform.childCount - 1; i >= 0; i--)
        {
            GameObject clone = objAllBtnTienCuoc.transform.GetChild(i).gameObject;
            Destroy(clone);
        }
        lstBtnTienCuoc = new ButtonTienCuoc[currentBettingList.Length];
        for (int i = 0; i < currentBettingList.Length; i++)
        {
            ButtonTienCuoc _btn = Instantiate(objBtnTienCuoc);
            _btn.transform.SetParent(objAllBtnTienCuoc.transform);
            _btn.gameObject.SetActive(true);
            lstBtnTienCuoc[i] = _btn;
            _btn.SetData(i, currentBettingList[i]);
            _btn.gameObject.transform.localScale = new Vector3(1f,1f,1f);
        }
        // The selection always resets to the first bet, so the list needs at least one amount.
        currentTienCuoc = 0;
        lstBtnTienCuoc[0].ShowImgChon();
    }

    public void SetAuto()
    {
        if (isAuto)
        {
            isAuto = false;
            objAuto.SetActive(false);
        }
        else
        {
            isAuto = true;
            objAuto.SetActive(true);
        }
    }
    public void OnClickStart()
    {
        // Posts the selected bet amount and the currency; the spin itself starts later, when
        // InitNewCard receives the cards.
        Gate.instance.sendNotification(282, new object[] { lstBtnTienCuoc[currentTienCuoc].money, currency });
    }

    /// <summary>
    /// Stores the winning hand code that ShowText reads later. Card i is given face array[i],
    /// keeping its current y, so the array must not be longer than the 100 cards.
    /// </summary>
    public void InitNewCard(byte[] array, byte potWin)
    {
        this.potWin = potWin;
        for (int i = 0; i < array.Length; i++)
        {
            lst_cards[i].OnShowCard(new Vector3(0, lst_cards[i].gameObj.transform.localPosition.y, 1), Vector3.zero, 0f, 0f,array[i]);
        }
        GatCan(true);
    }

    public void GatCan(bool active)
    {
        if (active)
        {
            // A second call while the columns are spinning starts no new animation, but it still
            // plays the sound.
            if(!dangQuay)
            {
                // Moves the lever down to y 25. Its oncomplete calls GatCan(false), which returns
                // the lever to 60 and its body to 40.
                iTween.MoveTo(objCanGat, iTween.Hash("y", 25, "time", 0.5f, "islocal", true, "oncomplete", "GatCan", "oncompletetarget", this.gameObject, "oncompleteparams", false));
                iTween.MoveTo(objThanCanGat, iTween.Hash("y", 25, "time", 0.5f, "islocal", true));
                for (int i = 0; i < cac_cot_bai.Length; i++)
                {
                    cac_cot_bai[i].GetComponent<PokerColumn>().index = i;
                    // Each column is given arguments that grow with its index: column 0 gets 0 and
                    // 1.0, and column 4 gets 400 and 3.4.
                    cac_cot_bai[i].GetComponent<PokerColumn>().Quay(this, (100 * i), (1.0f + 0.6f * i), 0f);
                }
                dangQuay = true;
                aniDenNhapNhay.Play();
            }
            Singleton<AudioManager>.Instance.PlaySound(AudioManager.SoundEfectCard.VONGQUAY, 2f);
        }
        else
        {
            iTween.MoveTo(objCanGat, iTween.Hash("y", 60, "time", 0.5f, "islocal", true));
            iTween.MoveTo(objThanCanGat, iTween.Hash("y", 40, "time", 0.5f, "islocal", true));
        }
    }

    public void ShowFinishGame(PlayerMiniPokerModel model)
    {
        Singleton<AudioManager>.Instance.ResetConfig(Time.timeScale);
        Singleton<AudioManager>.Instance.StopSound();
        Singleton<AudioManager>.Instance.PlaySound(AudioManager.SoundEfectCard.COIN_DROP);

        // A "+" is added when the change is zero or positive; negative values carry their own
        // sign. In IP the amount is followed by the current IP name, and in XU by the current Xu
        // name.
        if(currency.Equals("IP"))
            txtMoney.text = (model.moneyExchange<0 ? string.Empty : "+") + Utility.Convert.Chip(model.moneyExchange) + Singleton<GameManager>.Instance.stt.currentNameIP;
        else
            txtMoney.text = (model.moneyExchange < 0 ? string.Empty : "+") + Utility.Convert.Chip(model.moneyExchange) + Singleton<GameManager>.Instance.stt.currentNameXu;

        aniDenNhapNhay.gameObject.GetComponent<Image>().enabled = false;
        aniDenNhapNhay.Stop();

        StartCoroutine(ShowText());
    }

    /// <summary>
    /// After half a second, sets the hand label from potWin: 0 clears it, and 1 to 9 each pick a
    /// fixed label. Any other value leaves the previous text.
    /// </summary>
    public IEnumerator ShowText()
    {
        yield return new WaitForSeconds(0.5f);

        switch (potWin)
        {
            case 0:
                txtKetQua.text = string.Empty; break;
            case 1:
                txtKetQua.text = "Đôi J+"; break;
            case 2:
                txtKetQua.text = "Hai đôi"; break;
            case 3:
                txtKetQua.text = "Sám"; break;
            case 4:
                txtKetQua.text = "Sảnh"; break;
            case 5:
                txtKetQua.text = "Thùng"; break;
            case 6:
                txtKetQua.text = "Cù lũ"; break;
            case 7:
                txtKetQua.text = "Tứ quý"; break;
            case 8:
                txtKetQua.text = "Thùng phá sảnh"; break;
            case 9:
                txtKetQua.text = "Thùng phá sảnh Át"; break;
        }

        // A history row holds: its number (count + 1), the time, the bet with its currency label,
        // the hand label and the money text.
        string[] result = new string[5];
        result[0] = (GamePlayBase<MiniPokerManager>.Instance.results.Count + 1) + string.Empty;
        result[1] = Utility.Convert.TimeToStringShort(DateTime.Now);
        if (currency.Equals("IP"))
            result[2] = Utility.Convert.Chip(lstBtnTienCuoc[currentTienCuoc].money) + " " + Singleton<GameManager>.Instance.stt.currentNameIP;
        else
            result[2] = Utility.Convert.Chip(lstBtnTienCuoc[currentTienCuoc].money) + " " + currency;
        result[3] = txtKetQua.text;
        result[4] = txtMoney.text;

        GamePlayBase<MiniPokerManager>.Instance.results.Add(result);
        // The row is added first and the oldest is then removed, so the list never holds more than
        // 215 rows.
        if (GamePlayBase<MiniPokerManager>.Instance.results.Count > 215)
        {
            GamePlayBase<MiniPokerManager>.Instance.results.RemoveAt(0);
        }

        txtKetQua.gameObject.SetActive(true);
        // Each text floats up over two seconds, then a hide callback resets its position and font
        // size to 32, undoing the size increase made here.
        iTween.MoveTo(txtKetQua.gameObject, iTween.Hash("y", 150, "time", 2, "islocal", true, "oncomplete", "hideTxtKetQua", "oncompletetarget", this.gameObject));
        txtKetQua.fontSize += type_win;

        yield return new WaitForSeconds(0.5f);

        txtMoney.gameObject.SetActive(true);
        iTween.MoveTo(txtMoney.gameObject, iTween.Hash("y", 120, "time", 2, "islocal", true, "oncomplete", "hideTxtMoney", "oncompletetarget", this.gameObject));
        txtMoney.fontSize += type_win;

        // Spinning ends only after both texts have been shown. In auto mode the next spin is sent
        // two seconds later, through the same path as a button press.
        dangQuay = false;

        if(isAuto)
        {
            yield return new WaitForSeconds(2);
            OnClickStart();
        }
    }

    public void hideTxtKetQua()
    {
        txtKetQua.gameObject.SetActive(false);
        txtKetQua.gameObject.transform.localPosition = new Vector3(0,0,0);
        txtKetQua.fontSize = 32;
    }

    public void hideTxtMoney()
    {
        txtMoney.gameObject.SetActive(false);
        txtMoney.gameObject.transform.localPosition = new Vector3(0, 0, 0);
        txtMoney.fontSize = 32;
    }

    public void ShowHistory()
    {
        UIManager.Instance.openWindow("ui_history_minipoker");
    }

    public void ShowHelp(bool isShow)
    {
        objHelp.SetActive(isShow);
    }

    public void ShowTop()
    {
        UIManager.Instance.openWindow("ui_top_minipoker");
    }

    /// <summary>
    /// While the columns spin, the popup is not closed. The background and play area are only
    /// scaled to zero, so the room and the running animations stay alive. Otherwise it leaves the
    /// room and clears the stored room, which stops OnDestroy from leaving it again.
    /// </summary>
    public override void OnClose()
    {
        if (!dangQuay)
        {
            NetworkEngine.SendMessage(new LeaveRoomRequest(GamePlayBase<MiniPokerManager>.Instance.room));
            GamePlayBase<MiniPokerManager>.Instance.room = null;

            base.OnClose();
        }
        else
        {
            objBg.transform.localScale = Vector3.zero;
            objBanChoi.transform.localScale = Vector3.zero;
        }
    }
}
