/*
 * Runs the exchange popup as three tab panels: ui[0] for cards, ui[1] for items and ui[2] for
 * history. A tab is brought to the front with SetAsLastSibling. Awake registers a GiftMediator.
 * The tab buttons send notifications 251, 255 and 257, and the mediator routes the replies back
 * into SetListMobileCard, SetListItemExchange and SetHistory. Choosing a card amount reaches
 * SetDetailDoiThe, which stores typeCard and amoutCard. The exchange button then asks for
 * confirmation, and OnConfirmMessage sends 253 with those two values.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using MVC.entrance.gate;
using MVC.interfaces;
using System;

public partial class GiftView : PopupBase
{
    public Button btnTheCao;
    public Button btnVatPham;

    public Button btnHistory;

    public GameObject giftItemPrefab;
    public GameObject itemExchangePrefab;
    public GameObject itemHistoryPrefab;
    public GameObject parentTheCao;
    public GameObject parentVatPham;
    public GameObject parentHistory;

    /// <summary>
    /// The code uses index 0 for the card panel, 1 for the item panel and 2 for the history panel.
    /// </summary>
    public GameObject[] ui;

    /// <summary>
    /// Keyed by card type name. Once it is non-empty, GetListMobileCard stops requesting the list.
    /// </summary>
    public Hashtable listMobileCard;
    /// <summary>
    /// Keyed by item name. Once it is non-empty, GetListGiftItem stops requesting the list.
    /// </summary>
    public Hashtable listItemExchange;

    public ScrollRect scrHistory;

    public RawImage imgTheCao;
    public RawImage imgVatPham;
    public Text txtNameGift;
    public Text txtPriceGift;
    public Text txtNameVatPham;

    public Button btnDoiThe;

    public GameObject objChonThe;

    [HideInInspector]
    public AmountMobileCardItem theDauTien;

    /// <summary>
    /// Set once a history reply is null or empty. After that, GetHistory sends no further requests.
    /// </summary>
    bool stopLoad;

    /// <summary>
    /// Colours are handed out in order to each distinct card type in the history. A seventh
    /// distinct type wraps back to yellow.
    /// </summary>
    private Color[] color = new Color[] { Color.yellow, Color.green, Color.red, Color.blue, Color.gray, Color.grey };

    #region Property

    /// <summary>
    /// The last chosen card's type and amount, which OnConfirmMessage sends with notification 253.
    /// </summary>
    public string typeCard { get; set; }
    public string amoutCard { get; set; }

    public override string uiName
    {
        get
        {
            return "ui_exchange";
        }
    }

    #endregion

    #region Override

    void Awake()
    {
        Utility.ChangeFrontInObject(this.gameObject);

        Gate.instance.registerMediator(new GiftMediator(this));
    }

    public override void Start()
    {
        base.Start();

        // The user's answer comes back through EventDialogConfirm into OnConfirmMessage.
        btnDoiThe.onClick.AddListener(() =>
        {
            UIManager.Instance.ShowConfirm(eDialogSureType.eDoiThe, "Bạn có muốn đổi thẻ " + typeCard + " " + amoutCard + " không?");
        });

        btnTheCao.onClick.AddListener(() =>
        {
            GetListMobileCard();
        });
        btnVatPham.onClick.AddListener(() =>
        {
            GetListGiftItem();
        });
        btnHistory.onClick.AddListener(() =>
        {
            ui[2].transform.SetAsLastSibling();
            GetHistory();
            btnTheCao.interactable = true;
            btnVatPham.interactable = true;
            btnHistory.interactable = false;
        });

        // The tables must exist before the GetListMobileCard call below, because it reads
        // listMobileCard.Count.
        listMobileCard = new Hashtable();
        listItemExchange = new Hashtable();

        // Removed again in OnDestroy, so the dispatcher does not call back into a destroyed view.
        ManagerSingleton<EventDispatcher>.Instance.EventDialogConfirm += OnConfirmMessage;
        GetListMobileCard();
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        // 29 is GiftMediator's default id.
        Gate.instance.removeMediator(29);
        ManagerSingleton<EventDispatcher>.Instance.EventDialogConfirm -= OnConfirmMessage;
    }

    #endregion

    #region Function

    public void GetHistory()
    {
        if (!stopLoad)
        {
            Gate.instance.sendNotification(257);
        }
    }

    public void ResetHistory()
    {
        // Walks the children from last to first. Destroy only takes effect at the end of the
        // frame, so childCount does not change during the loop.
        for (int i = parentHistory.transform.childCount - 1; i >= 0; i--)
        {
            GameObject child = parentHistory.transform.GetChild(i).gameObject;
            Destroy(child);
        }
    }

    /// <summary>
    /// Clears the old rows and shows ui[2]. It then adds one HistoryItem row per entry, coloured by
    /// card type.
    /// </summary>
    public void SetHistory(ArrayList listHistory)
    {
        ResetHistory();

        ui[2].SetActive(true);
        int i = 0;
        Hashtable hashType = new Hashtable();

        if (listHistory != null)
        {
            if (listHistory.Count == 0)
            {
                stopLoad = true;
            }
            else
            {
                foreach (Hashtable item in listHistory)
                {
                    GameObject obj = Instantiate(itemHistoryPrefab);
                    HistoryItem his = obj.GetComponent<HistoryItem>();
                    string nameType = item["card_type"].ToString();

                    his.SetData(item["created_time"].ToString(), nameType, item["card_pin"].ToString(), item["card_amount"].ToString(), item["card_serial"].ToString(), item["status"].ToString());

                    // Repeated types reuse their colour, and only a new type advances i. For
                    // example, types A, B, A, C get yellow, green, yellow and red.
                    if (hashType.ContainsKey(nameType))
                    {
                        his.txtType.color = (Color)hashType[nameType];
                    }
                    else
                    {
                        his.txtType.color = color[i % color.Length];
                        hashType.Add(nameType, color[i % color.Length]);
                        i++;
                    }

                    obj.transform.SetParent(parentHistory.transform);
                    obj.transform.localScale = new Vector3(1, 1, 1);
                }
            }
        }
        else
        {
            stopLoad = true;
        }

        // Scrolls the history list back to its top.
        scrHistory.normalizedPosition = new Vector2(0, 1);
    }

    private void GetListMobileCard()
    {
        // The request is sent only while the cache is empty. The mediator's ListCard reply fills
        // it.
        if (listMobileCard.Count == 0)
        {
            Gate.instance.sendNotification(251);
        }
        ui[0].transform.SetAsLastSibling();
        btnTheCao.interactable = false;
        btnVatPham.interactable = true;
        btnHistory.interactable = true;
    }

    private void GetListGiftItem()
    {
        if (listItemExchange.Count == 0)
        {
            Gate.instance.sendNotification(255);
        }
        ui[1].transform.SetAsLastSibling();

        btnTheCao.interactable = true;
        btnVatPham.interactable = false;
        btnHistory.interactable = true;
    }

    /// <summary>
    /// Activates only ui[show_ui] and deactivates every other panel.
    /// </summary>
    private void SetPanel(Button parent, int show_ui)
    {
        string text = parent.transform.FindChild("Text").GetComponent<Text>().text;
        for (int i = 0; i < ui.Length; i++)
        {
            if (i == show_ui)
            {
                ui[i].SetActive(true);
            }
            else
            {
                ui[i].SetActive(false);
            }
        }
    }

    public void SetListMobileCard(ArrayList listCard)
    {
        // Cards are built only on the first reply, while the table is still empty.
        if (listMobileCard != null && listMobileCard.Count == 0)
        {
            int i = 0;
            foreach (Hashtable item in listCard)
            {

                MobileCardModel model = new MobileCardModel();
                model.type = item["name"].ToString();
                model.url = item["url"].ToString();
                model.amounts = (ArrayList)item["amounts"];
                model.exchange_rate = Convert.ToDouble(item["exchange_rate"]);

                GameObject obj = Instantiate(giftItemPrefab);
                GiftItem giftItem = obj.GetComponent<GiftItem>();
                giftItem.view = this;
                giftItem.SetData(model, i, parentTheCao);

                listMobileCard.Add(model.type, giftItem);

                i++;
                // The instantiated prefab is destroyed after SetData has received the model, the
                // index and parentTheCao. Only its GiftItem reference is kept in listMobileCard.
                Destroy(obj);
            }
        }
    }

    /// <summary>
    /// There is no emptiness guard here, but GetListGiftItem only requests while listItemExchange
    /// is empty. A name that repeats within one reply would make Hashtable.Add throw.
    /// </summary>
    public void SetListItemExchange(ArrayList listItem)
    {
        foreach (Hashtable item in listItem)
        {
            HallRoomModel gameInfo = new HallRoomModel();
            gameInfo.logo = item["url"].ToString();
            gameInfo.name = item["name"].ToString();

            GameObject obj = Instantiate(itemExchangePrefab);
            HallItem hallItem = obj.GetComponent<HallItem>();
            hallItem.SetData(gameInfo, true, false);

            obj.transform.SetParent(parentVatPham.transform);
            obj.transform.localScale = new Vector3(1, 1, 1);
            listItemExchange.Add(gameInfo.name, hallItem);
            // hallItem is declared inside the loop, so each button's closure shows its own item.
            hallItem.GetComponent<Button>().onClick.AddListener(() =>
            {
                SetDetailItem(hallItem);
            });
        }
    }

    private void OnConfirmMessage(eDialogSureType type)
    {
        // Only the eDoiThe dialog starts an exchange. The payload order (type, then amount)
        // matches cardInfo[0] and cardInfo[1] in the mediator.
        if (type == eDialogSureType.eDoiThe)
        {
            Gate.instance.sendNotification(253, new string[] { typeCard, amoutCard });
        }
    }

    #endregion

    #region GUI Event

    /// <summary>
    /// Shows the chosen card's texture, its name and a price line that ends with GameManager's
    /// currentNameIP. It stores the card's type and amount for the exchange request, and moves the
    /// objChonThe marker onto the chosen item.
    /// </summary>
    public void SetDetailDoiThe(AmountMobileCardItem theItem)
    {
        imgTheCao.texture = theItem.mobileCardModel.texture;
        imgTheCao.SetNativeSize();
        imgTheCao.gameObject.SetActive(true);
        txtNameGift.text = theItem.nametype + " " + theItem.txtAmountCard.text;
        txtPriceGift.text = "Giá: " + theItem.txtAmount.text + " " + Singleton<GameManager>.Instance.stt.currentNameIP;
        typeCard = theItem.nametype;
        amoutCard = theItem.amount;

        // Reparenting moves the single marker to the newest choice, placed 36 units above the
        // item's origin.
        objChonThe.transform.SetParent(theItem.gameObject.transform);
        objChonThe.transform.localPosition = new Vector3(0, 36, 0);
        objChonThe.SetActive(true);
    }

    public void SetDetailItem(HallItem item)
    {
        imgVatPham.texture = item.image.texture;
        imgVatPham.gameObject.SetActive(true);
        txtNameVatPham.text = item.txtGameName.text;
    }

    #endregion
}
