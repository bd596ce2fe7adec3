/*
 * Shows one mobile-card type as a collapsible row. SetData fills in the name, creates one
 * AmountMobileCardItem per denomination under the given grid, and loads the card logo for each.
 * Clicking the row toggles the denomination panel through ShowDetail. Clicking a denomination
 * sends CHOOSE_MOBILE_CARD and records its type and amount on the shared GiftView.
 */
using MVC.entrance.gate;
using MVC.interfaces;
using System;
using UnityEngine;
using UnityEngine.UI;

public class GiftItem : MonoBehaviour
{

    public GameObject arrow;
    public GameObject parent;
    public GameObject uiMenhGia;
    public GameObject itemPrefab;
    public Text txtCardName;
    public Sprite sprNormal;
    public Sprite sprShowDetail;
    private MobileCardModel model;
    public GiftView view;
    // Use this for initialization
    void Start()
    {
        GetComponent<Button>().onClick.AddListener(() => { ShowDetail(); });
    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// Hiển thị chi tiet
    /// </summary>
    public void ShowDetail()
    {
        // When the panel is open it closes, with the normal sprite and the arrow at 0°. When it is
        // closed it opens, with the detail sprite and the arrow turned -90° about z.
        if (uiMenhGia.activeSelf)
        {
            uiMenhGia.SetActive(false);
            GetComponent<Image>().sprite = sprNormal;
            arrow.transform.eulerAngles = Vector3.zero;
        }
        else
        {
            uiMenhGia.SetActive(true);
            GetComponent<Image>().sprite = sprShowDetail;
            arrow.transform.eulerAngles = new Vector3(0, 0, -90);
        }
    }

    public void SetData(MobileCardModel model, int index, GameObject grid)
    {
        this.model = model;
        txtCardName.text = model.type;
        for (int i = 0; i < model.amounts.Count; i++)
        {
            GameObject amount = Instantiate(itemPrefab);
            AmountMobileCardItem amountItem = amount.GetComponent<AmountMobileCardItem>();
            // The in-game price is the card amount times exchange_rate. For example, amount 10000
            // with rate 2 gives 20000, which is passed to Utility.Convert.Chip.
            amountItem.txtAmount.text = Utility.Convert.Chip(Convert.ToInt32(model.amounts[i]) * model.exchange_rate);
            amountItem.txtAmountCard.text = Utility.Convert.Chip(model.amounts[i].ToString());
            amountItem.nametype = model.type;
            amountItem.amount = model.amounts[i].ToString();
            amountItem.mobileCardModel = model;
            // The logo loads asynchronously, so the callback first checks the logo was not
            // destroyed meanwhile. Each denomination's callback overwrites the same model.texture.
            ServerWeb.GetImageFromUrl(model.url, null, delegate (Texture texture)
            {
                if (!amountItem.logo.IsDestroyed())
                {
                    amountItem.logo.texture = texture;
                    model.texture = texture;
                    amountItem.logo.SetNativeSize();
                    // Only the first callback to run while theDauTien is still null sets the
                    // view's default choice, so which denomination wins depends on load order.
                    if (view.theDauTien == null)
                    {
                        view.theDauTien = amountItem;
                        view.SetDetailDoiThe(view.theDauTien);
                    }

                }
            });

            amount.transform.SetParent(grid.transform);
            amount.transform.localScale = new Vector3(1, 1, 1);
            amountItem.GetComponent<Button>().onClick.AddListener(() => {

                Gate.instance.sendNotification(NotifyConst.CHOOSE_MOBILE_CARD,amountItem);
                view.typeCard = amountItem.nametype;
                view.amoutCard = amountItem.amount;

                
            });

        }
        // Only the row at index 0 starts expanded.
        if (index == 0)
        {
            ShowDetail();
        }
    }
}
