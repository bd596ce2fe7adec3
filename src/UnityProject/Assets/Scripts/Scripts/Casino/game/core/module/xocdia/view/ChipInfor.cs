using MVC.entrance.gate;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Phỉnh: mức tiền của nó; bấm để chọn mức cược (thông báo 109 kèm mức tiền), sáng lên khi được chọn.
/// Phỉnh đã đặt vào một cửa nhớ người đặt (userBet).
/// </summary>
public class ChipInfor : MonoBehaviour
{
    // nhãn mức tiền trên phỉnh (nếu có)
    public Text txtValue;
    // viền sáng khi phỉnh đang được chọn
    public GameObject objSelected;

    [HideInInspector]
    public string userBet;

    public long chipValue { get; private set; }

    void Start()
    {
        Button button = GetComponent<Button>();
        if (button != null)
        {
            button.onClick.AddListener(OnClick);
        }
    }

    public void SetMoney(long money)
    {
        chipValue = money;
        if (txtValue != null)
        {
            txtValue.text = Utility.Convert.ChipToK(money);
        }
    }

    public void SelectedChip(bool isSelected)
    {
        if (objSelected != null)
        {
            objSelected.SetActive(isSelected);
        }
    }

    public void OnClick()
    {
        Gate.instance.sendNotification(GamePlayXocDiaNotify.RESPONSE_SELECT_CHIP_VALUE, chipValue);
    }
}
