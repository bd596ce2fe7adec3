/*
 * Each bet button records its slot in the view's lstBtnTienCuoc and switches the view's current
 * selection when it is chosen.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonTienCuoc : MonoBehaviour
{

    public long money;

    private int index;

    public Image imgChon;

    public Text txtBettingMoney;

    public MiniPokerView view;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Nothing happens while view.dangQuay is true. Otherwise the button stored at currentTienCuoc
    /// is unmarked before this one is marked, so only one image shows at a time.
    /// </summary>
    public void ShowImgChon()
    {
        if (!view.dangQuay)
        {
            view.lstBtnTienCuoc[view.currentTienCuoc].imgChon.gameObject.SetActive(false);
            imgChon.gameObject.SetActive(true);
            view.currentTienCuoc = index;
            view.ShowJar();
        }
    }

    /// <summary>
    /// The index must equal this button's position in view.lstBtnTienCuoc.
    /// </summary>
    public void SetData(int index,long money)
    {
        this.index = index;
        this.money = money;
        txtBettingMoney.text = Utility.Convert.ChipToK(money);
    }
}
