/*
 * Drives the lottery mini-game popup: Start wires every button and asks the XoSoManager singleton
 * for bet types, the bet list and today's results, and ShowXoSoType, SetBetList and OnShowResult
 * later render the manager's data onto the view. The player picks a type with SelectType, adds
 * chip amounts with Betting, fills the number inputs and submits with OnDatCuoc, which sends the
 * comma-joined numbers, total, type id and chosen currency through the manager. currentType,
 * totalMoney, currentDate and currency are the state these handlers share and reset.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using MVC.entrance.gate;

public class XoSoView : PopupBase
{
    public override string uiName
    {
        get
        {
            return "ui_MiniGame_XoSo";
        }
    }

    public GameObject btnPrefab;
    public GameObject btnTienCuoc;
    public GameObject resultView;
    public GameObject gobjHelp;
    public GameObject myMoney;

    public Transform listType;
    public Transform listTienCuoc;
    public Text txtDate;
    public Text txtTime;
    public Text txtType;
    public Text txtMoney;
    public Text txtBetList;
    public Text txtDateResult;
    public Text txtmyMoney;

    public Button btnCuoc;
    public Button btnHuyCuoc;
    public Button btnHistory;
    public Button btnHelp;
    public Button btnShowResult;
    public Button btnNext;
    public Button btnPre;
    public Button btnCloseHelp;
    public Button btnCurrency;

    public Text[] txtResults;
    public InputField[] inputNumbers;
    public GridLayoutGroup gridInputs;

    /// <summary>
    /// Type button currently highlighted; null until SelectType runs, and while null Betting
    /// ignores chip clicks and OnDatCuoc sends nothing.
    /// </summary>
    private ButtonXoSo currentType;

    /// <summary>
    /// Chip amounts offered as bet buttons; Start builds one BtnMoneyXoSo per entry in this order.
    /// </summary>
    public long[] bettings = new long[] { 100, 1000, 10000, 100000, 200000, 500000};

    private long totalMoney = 0;

    private LSXoSoView historyView;

    /// <summary>
    /// Day whose results are shown; starts as DateTime.Now including its time of day, and NextDate
    /// and PreDate move it one day at a time.
    /// </summary>
    private DateTime currentDate;

    /// <summary>
    /// Currency code sent with each bet and compared in updateMoney; OnhandlerCurrency toggles it
    /// between "IP" and "XU".
    /// </summary>
    private String currency = "IP";

    void Awake()
    {
        Utility.ChangeFrontInObject(this.gameObject);
        // The id 36 given here is the one OnDestroy removes, so the two must stay in step.
        Gate.instance.registerMediator(new XoSoMediator(this, 36));
    }


    protected new void Start()
    {
        base.Start();
        btnCurrency.onClick.AddListener(delegate ()
        {
            OnhandlerCurrency();
        });

        btnCuoc.onClick.AddListener(delegate ()
        {
            OnDatCuoc();
        });

        btnHuyCuoc.onClick.AddListener(delegate ()
        {
            OnResetCuoc();
        });

        btnHistory.onClick.AddListener(delegate ()
        {
            OnShowHistory();
        });

        btnHelp.onClick.AddListener(delegate ()
        {
            OnShowHelp();
        });

        btnCloseHelp.onClick.AddListener(delegate ()
        {
            CloseHelp();
        });

        btnNext.onClick.AddListener(delegate ()
        {
            NextDate();
        });

        btnPre.onClick.AddListener(delegate ()
        {
            PreDate();
        });

        btnShowResult.onClick.AddListener(delegate ()
        {
            ShowResult();
        });

        // These calls return nothing here; the view reads the manager's xoso_types, time and
        // results later in ShowXoSoType and OnShowResult.
        ManagerSingleton<XoSoManager>.Instance.GetXoSoType();
        ManagerSingleton<XoSoManager>.Instance.GetBetList();
        txtDate.text = "Ngày " + System.DateTime.Now.ToString("dd/MM/yyyy");
        txtDateResult.text = "Ngày " + System.DateTime.Now.ToString("dd/MM/yyyy");
        currentDate = DateTime.Now;

        ManagerSingleton<XoSoManager>.Instance.GetResult(currentDate);
        // Scale is reset to 1 after SetParent because reparenting keeps world scale and can leave
        // a different local scale under a scaled canvas.
        for (int i = 0; i < bettings.Length; i++)
        {
            GameObject btn = Instantiate(btnTienCuoc);

            BtnMoneyXoSo button = btn.GetComponent<BtnMoneyXoSo>();
            button.SetData(bettings[i]);
            button.transform.SetParent(listTienCuoc);
            button.gameObject.SetActive(true);
            button.transform.localScale = new Vector3(1, 1, 1);
        }
        txtmyMoney.text = Utility.Convert.Chip(Singleton<GameManager>.Instance.userInfo.money);

        btnCurrency.transform.FindChild("Image").gameObject.SetActive(false);
    }


    /// <summary>
    /// Flips between IP and XU, showing the matching balance from userInfo and swapping which
    /// images are visible on the toggle and the balance panel; later bets carry the new currency.
    /// </summary>
    private void OnhandlerCurrency()
    {
        
        if (currency.Equals("IP"))
        {
            currency = "XU";
            txtmyMoney.text = Utility.Convert.Chip(Singleton<GameManager>.Instance.userInfo.xu);
            btnCurrency.transform.FindChild("Image").gameObject.SetActive(true);
            myMoney.GetComponent<Image>().enabled = false;
            myMoney.transform.FindChild("Image").gameObject.SetActive(true);
            
        }
        else
        {
            currency = "IP";
            txtmyMoney.text = Utility.Convert.Chip(Singleton<GameManager>.Instance.userInfo.money);
            btnCurrency.transform.FindChild("Image").gameObject.SetActive(false);
            myMoney.GetComponent<Image>().enabled = true;
            myMoney.transform.FindChild("Image").gameObject.SetActive(false);
        }

    }
    void Update()
    {

    }

    /// <summary>
    /// Closes the window by its name and removes the mediator id 36 registered in Awake.
    /// </summary>
    public override void OnDestroy()
    {
        base.OnDestroy();
        UIManager.Instance.closeWindow(uiName, true);
        Gate.instance.removeMediator(36);
    }

    /// <summary>
    /// Builds one ButtonXoSo per type and selects the first, so a type is current whenever any
    /// exist; with an empty list nothing is selected, yet the countdown still starts from the
    /// manager's time.
    /// </summary>
    public void ShowXoSoType()
    {
        if (ManagerSingleton<XoSoManager>.Instance.xoso_types.Count > 0)
        {
            for (int i = 0; i < ManagerSingleton<XoSoManager>.Instance.xoso_types.Count; i++)
            {
                GameObject btn = Instantiate(btnPrefab);

                ButtonXoSo button = btn.GetComponent<ButtonXoSo>();
                button.type = ManagerSingleton<XoSoManager>.Instance.xoso_types[i];
                button.txtRatio.text = ManagerSingleton<XoSoManager>.Instance.xoso_types[i].ratio.ToString();
                button.txtType.text = ManagerSingleton<XoSoManager>.Instance.xoso_types[i].name;

                button.gameObject.transform.SetParent(listType);
                button.gameObject.SetActive(true);
                button.transform.localScale = new Vector3(1, 1, 1);
                if (i == 0)
                {
                    SelectType(button);
                }
            }
        }
        StartCoroutine(countDown(ManagerSingleton<XoSoManager>.Instance.time));
    }

    /// <summary>
    /// Ticks once per second, decrementing both the manager's time and a local copy shown as
    /// HH:mm:ss from a zero DateTime; count 3 shows 00:00:02, 00:00:01, then 00:00:00. The loop
    /// bound is fixed at start, so decrementing count inside does not shorten it.
    /// </summary>
    public IEnumerator countDown(int count)
    {
        DateTime dt = new DateTime();
        for (int i = count; i > 0; i--)
        {
            yield return new WaitForSeconds(1f);
            ManagerSingleton<XoSoManager>.Instance.time--;
            txtTime.text = dt.AddSeconds(--count).ToString("HH:mm:ss");
        }
        
    }

    /// <summary>
    /// Accumulates chip clicks only when a type is selected; clicking 1000 then 10000 shows 11000
    /// formatted by Utility.Convert.Chip.
    /// </summary>
    public void Betting(long money)
    {
        if (currentType != null)
        {
            totalMoney += money;
            txtMoney.text = Utility.Convert.Chip(totalMoney);
        }
    }

    /// <summary>
    /// Moves the highlight, shows exactly quantity_number inputs, each cleared and limited to
    /// char_number characters, and clears the stake so an amount chosen under the previous type is
    /// discarded.
    /// </summary>
    public void SelectType(ButtonXoSo xoSoType)
    {

        if (currentType != null)
        {
            currentType.bgChon.SetActive(false);
        }

        xoSoType.bgChon.SetActive(true);

        currentType = xoSoType;

        for (int i = 0; i < inputNumbers.Length; i++)
        {
            inputNumbers[i].text = string.Empty;
            inputNumbers[i].characterLimit = xoSoType.type.char_number;

            if (i < currentType.type.quantity_number)
            {
                inputNumbers[i].gameObject.SetActive(true);
            }
            else
            {
                inputNumbers[i].gameObject.SetActive(false);
            }
        }

        // One or two inputs get 80-wide cells, three or more get 40; the cell height is kept.
        if (currentType.type.quantity_number < 3)
        {
            gridInputs.cellSize = new Vector2(80, gridInputs.cellSize.y);
        }
        else
        {
            gridInputs.cellSize = new Vector2(40, gridInputs.cellSize.y);
        }

        txtType.text = xoSoType.type.name.ToUpper() + " (Đặt 1 ăn " + xoSoType.type.ratio + ")";
        txtMoney.text = string.Empty;
        totalMoney = 0;

    }

    /// <summary>
    /// Builds one rich-text line per bet: bold username, pink amount with currency name, orange bet
    /// name, then cyan space-separated numbers. A currency of "IP" is swapped for the display name
    /// from settings; a null list leaves the text unchanged.
    /// </summary>
    public void SetBetList(ArrayList betList)
    {
        if (betList != null)
        {
            string text = string.Empty;

            for (int i = 0; i < betList.Count; i++)
            {
                Hashtable response = betList[i] as Hashtable;
                text += "<b>" + response["username"].ToString() + "</b> ";
                String cCurrency = response["currency"].ToString().Equals("IP")
                    ? Singleton<GameManager>.Instance.stt.currentNameIP
                    : response["currency"].ToString();
                text += "<color=#d4517c><b>" + Utility.Convert.ChipToK(response["amount"].ToString()) + " " +  Utility.Convert.ChangeTextToCurrentMoney(cCurrency)+ "</b></color> ";
                text += "<color=#ee8e5a><b>" + response["bet_name"].ToString() + "</b></color> <color=#36c7e3><b>";

                ArrayList numbers = response["numbers"] as ArrayList;
                if (numbers != null)
                {
                    for (int j = 0; j < numbers.Count; j++)
                    {
                        text += numbers[j].ToString() + " ";
                    }
                }

                text += "</b></color>\n";

            }
            txtBetList.text = text;

        }
    }

    private void OnDatCuoc()
    {
        // txtMoney's text serves as the sign that an amount was chosen, since Betting only writes
        // it while a type is set.
        if (string.IsNullOrEmpty(txtMoney.text))
        {
            UIManager.Instance.ShowMessage("Bạn chưa chọn mức tiền cược!");
            return;
        }

        string data = string.Empty;

        // Without a current type the method returns silently and nothing is sent.
        if (currentType != null)
        {
            // Each visible input must hold at least char_number characters, which with its
            // character limit means exactly that many; values are comma-joined, so 12 and 34
            // become "12,34".
            for (int i = 0; i < currentType.type.quantity_number; i++)
            {
                if (string.IsNullOrEmpty(inputNumbers[i].text) || inputNumbers[i].text.Length < currentType.type.char_number)
                {
                    UIManager.Instance.ShowMessage("Bạn chưa nhập số phù hợp!");
                    return;
                }

                if (i == 0)
                {
                    data += inputNumbers[i].text;
                }
                else
                {
                    data += "," + inputNumbers[i].text;
                }

            }

            ManagerSingleton<XoSoManager>.Instance.BetXoSo(data, totalMoney, currentType.type.id, currency);
        }

    }


    /// <summary>
    /// Clears the stake and every input, hidden ones included, but keeps the selected type.
    /// </summary>
    public void OnResetCuoc()
    {
        txtMoney.text = string.Empty;
        totalMoney = 0;

        for (int i = 0; i < inputNumbers.Length; i++)
        {
            inputNumbers[i].text = string.Empty;
        }
    }

    public void OnShowHistory()
    {
        DateTime date = DateTime.Now;

        ManagerSingleton<XoSoManager>.Instance.GetHistory(date);

    }

    /// <summary>
    /// Opens the history window on first use and caches its LSXoSoView, found by object name; later
    /// calls reuse the cached view.
    /// </summary>
    public void ShowHistory()
    {
        if (historyView == null)
        {
            UIManager.Instance.openWindow("ui_history_xoso");
            GameObject gobjView = GameObject.Find("ui_history_xoso");
            if (gobjView != null)
            {
                historyView = gobjView.GetComponent<LSXoSoView>();
            }
        }

        historyView.ShowHistory();

    }

    public void OnShowHelp()
    {
        gobjHelp.SetActive(true);
    }

    public void CloseHelp()
    {
        gobjHelp.SetActive(false);
    }

    public void ShowResult()
    {
        resultView.SetActive(!resultView.activeSelf);
        btnShowResult.transform.GetComponentInChildren<Text>().text = resultView.activeSelf ? "Ẩn kết quả" : "Kết quả";
    }

    /// <summary>
    /// Re-enables the date buttons that NextDate and PreDate disable, clears every result line,
    /// then refills them from manager results keyed by the string index "0", "1" and so on, joining
    /// each row with " - ". txtResults needs at least as many entries as results holds.
    /// </summary>
    public void OnShowResult()
    {
        btnNext.interactable = true;
        btnPre.interactable = true;

        for (int i = 0; i < txtResults.Length; i++)
        {
            txtResults[i].text = string.Empty;
        }

        if (ManagerSingleton<XoSoManager>.Instance.results.Count > 0)
        {
            for (int i = 0; i < ManagerSingleton<XoSoManager>.Instance.results.Count; i++)
            {
                string text = string.Empty;

                ArrayList results = (ArrayList)ManagerSingleton<XoSoManager>.Instance.results[i.ToString()];

                if (results != null)
                {
                    for (int j = 0; j < results.Count; j++)
                    {
                        if (j == 0)
                        {
                            text += results[j];
                        }
                        else
                        {
                            text += " - " + results[j];
                        }
                    }
                }

                txtResults[i].text = text;

            }
        }

    }

    /// <summary>
    /// Updates the shown balance only when the bet's currency is the one on display and the
    /// username is the local player's.
    /// </summary>
    public void updateMoney(long money, String _currency, String username)
    {
        //Set money neu ng da cuoc la ban
        if (currency.Equals(_currency) && Singleton<GameManager>.Instance.userInfo.username.Equals(username))
        {
            txtmyMoney.text = Utility.Convert.Chip(money);
        }
    }

    /// <summary>
    /// Moves forward only if the new date is still before now; since currentDate carries the time
    /// of day, stepping forward from today lands after now and is ignored. btnNext stays disabled
    /// until OnShowResult runs.
    /// </summary>
    public void NextDate()
    {
        DateTime dateTime = currentDate.AddDays(1);
        if (dateTime.CompareTo(System.DateTime.Now) < 0)
        {
            txtDateResult.text = "Ngày " + dateTime.ToString("dd-MM-yyyy");
            currentDate = dateTime;
            ManagerSingleton<XoSoManager>.Instance.GetResult(dateTime);
            btnNext.interactable = false;
        }

    }

    /// <summary>
    /// Same as NextDate but one day back, so the check passes for every earlier date.
    /// </summary>
    public void PreDate()
    {
        DateTime dateTime = currentDate.AddDays(-1);
        if (dateTime.CompareTo(System.DateTime.Now) < 0)
        {
            txtDateResult.text = "Ngày " + dateTime.ToString("dd-MM-yyyy");
            currentDate = dateTime;
            ManagerSingleton<XoSoManager>.Instance.GetResult(dateTime);
            btnPre.interactable = false;
        }
    }

}
