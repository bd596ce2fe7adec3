using UnityEngine;
using UnityEngine.UI;

public class AmountMobileCardItem : MonoBehaviour
{
    public RawImage logo;
    public Text txtAmount;
    public Text txtAmountCard;
    public RawImage imgMoneyInGame;
    public string nametype;
    public string amount;
    public MobileCardModel mobileCardModel;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    void DoiThe()
    {
    }
}
