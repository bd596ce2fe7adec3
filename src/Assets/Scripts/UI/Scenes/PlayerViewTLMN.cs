using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Ghế của các bàn bài (TLMN, Sâm, Poker, Liêng, Xì Tố, Mậu Binh, Ba Cây): đếm giờ lượt, số bài còn lại,
/// thắng / thua, tiền được thua, và phần cược / bài úp / kết quả của Poker, Liêng.
/// </summary>
public class PlayerViewTLMN : PlayerViewBase
{
    #region Kết quả
    /// <summary>
    /// Biểu tượng kết quả: 0 thua, 1 thắng, 2 thắng trắng
    /// </summary>
    public Image[] iconResult;
    /// <summary>
    /// Tiền được / thua khi kết thúc (nền và số tiền)
    /// </summary>
    public Image imgFinishMoney;
    public Text resultFinish;
    /// <summary>
    /// Nhãn kết quả (tên bộ bài, điểm) và độ cao ban đầu của nó
    /// </summary>
    public Text lblResult;
    public float posyLblResult;
    #endregion

    #region Bài
    /// <summary>
    /// Quân bài úp tượng trưng cho bài trên tay người khác, kèm số quân còn lại
    /// </summary>
    public Image imgCardBlack;
    public Text txtNumberCard;
    /// <summary>
    /// Nơi đặt bài của ghế
    /// </summary>
    public GameObject portCard;
    /// <summary>
    /// Nơi lật bài khi kết thúc ván
    /// </summary>
    public Transform PotFinish;
    /// <summary>
    /// Các quân bài của ghế trên bàn Poker / Liêng (úp, lật khi kết thúc)
    /// </summary>
    public CardTexture[] playerCard;
    #endregion

    #region Đếm giờ lượt
    /// <summary>
    /// Tổng số giây của lượt (0: không đếm)
    /// </summary>
    public float timeCountDown;
    /// <summary>
    /// Số giây còn lại của lượt
    /// </summary>
    public float currentCdTime;
    #endregion

    #region Poker
    /// <summary>
    /// Nhãn trạng thái (TỐ, THEO, BỎ BÀI...)
    /// </summary>
    public Image imgResult;
    public Text txtStatePoker;
    /// <summary>
    /// Trạng thái giữ đến hết ván (tất tay, bỏ bài): không ẩn khi hết vòng cược
    /// </summary>
    public bool isDisableAction;
    /// <summary>
    /// Tiền cược của vòng
    /// </summary>
    public Image imgBet;
    public Text txtBet;
    public Sprite sprChipXu, sprChipIP;
    public Image imgDealer;
    /// <summary>
    /// Tên bộ bài / thắng khi kết thúc
    /// </summary>
    public Image imgTextResult;
    public Text txtTextResult;
    public Image imgBorderWin;
    /// <summary>
    /// Hiệu ứng thắng / thua của chính mình
    /// </summary>
    public GameObject efectWin;
    public Image imgMyFinish;
    #endregion

    #region Sâm
    public GameObject objOneCard;
    public GameObject objBaoSam;
    public GameObject objChanSam;
    public GameObject objDenLang;
    public GameObject objDenTrang;
    #endregion

    #region Mậu Binh
    public Image imgHoa;
    public GameObject objMauThau;
    public GameObject objBinhLung;
    public GameObject objSapHam;
    public GameObject objAddMoney;
    public GameObject objSubMoney;
    public GameObject objXepXong;
    #endregion

    /// <summary>
    /// Tên các bộ bài Poker theo Chi (0..8), 9: thắng
    /// </summary>
    static readonly string[] POKER_RESULT_NAME =
    {
        "Mậu thầu", "Đôi", "Thú", "Sám cô", "Sảnh", "Thùng", "Cù lũ", "Tứ quý", "Thùng phá sảnh", "Thắng"
    };

    public override void Awake()
    {
        base.Awake();
        if (lblResult != null)
        {
            posyLblResult = lblResult.transform.localPosition.y;
        }
    }

    protected override void Update()
    {
        if (timeCountDown > 0 && currentCdTime > 0)
        {
            currentCdTime -= Time.deltaTime;
            if (currentCdTime < 0)
            {
                currentCdTime = 0;
            }
            if (imgCountDown != null)
            {
                imgCountDown.fillAmount = currentCdTime / timeCountDown;
            }
        }
    }

    public override void SetData(IPlayer data)
    {
        base.SetData(data);
        ShowNumberCard(0);
    }

    public override void PlayerUp()
    {
        StopCountDown();
        ShowNumberCard(0);
        base.PlayerUp();
    }

    /// <summary>
    /// Bắt đầu đếm giờ lượt
    /// </summary>
    /// <param name="cdTime">Số giây của lượt</param>
    /// <param name="remainTime">Số giây còn lại (0: cả lượt)</param>
    public void StartCountDown(int cdTime, int remainTime = 0)
    {
        timeCountDown = cdTime;
        currentCdTime = remainTime == 0 ? cdTime : remainTime;
        if (imgCountDown != null)
        {
            imgCountDown.gameObject.SetActive(true);
            imgCountDown.fillAmount = timeCountDown > 0 ? currentCdTime / timeCountDown : 0;
        }
    }

    public void StopCountDown()
    {
        timeCountDown = 0;
        currentCdTime = 0;
        if (imgCountDown != null)
        {
            imgCountDown.fillAmount = 1;
            imgCountDown.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Số bài còn trên tay người khác (bài của mình thì đã hiện từng quân)
    /// </summary>
    public void ShowNumberCard(int count)
    {
        bool show = count > 0 && player != null && player.mSide != ESide.Side_0;
        if (imgCardBlack != null)
        {
            imgCardBlack.gameObject.SetActive(show);
        }
        if (txtNumberCard != null)
        {
            txtNumberCard.text = show ? count.ToString() : string.Empty;
        }
    }

    /// <summary>
    /// Biểu tượng kết quả: 0 thua, 1 thắng, 2 thắng trắng; số khác (3) xoá kết quả ván trước
    /// </summary>
    public void ShowWin(int type)
    {
        for (int i = 0; i < iconResult.Length; i++)
        {
            if (iconResult[i] != null)
            {
                iconResult[i].gameObject.SetActive(i == type);
            }
        }
        if (type < 0 || type >= 3)
        {
            if (imgFinishMoney != null)
            {
                imgFinishMoney.gameObject.SetActive(false);
            }
            if (resultFinish != null)
            {
                resultFinish.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Tiền được (+) / mất (-) của người chơi
    /// </summary>
    public void ShowMoneyExchange(long money)
    {
        if (imgFinishMoney != null)
        {
            imgFinishMoney.gameObject.SetActive(true);
        }
        if (resultFinish != null)
        {
            resultFinish.text = (money >= 0 ? "+" : "-") + Utility.Convert.Chip(System.Math.Abs(money));
            resultFinish.color = money >= 0 ? Color.yellow : Color.white;
            resultFinish.gameObject.SetActive(true);
        }
    }

    #region Poker
    /// <summary>
    /// Nhãn trạng thái của người chơi (TỐ, THEO...) với màu dạng "#rrggbb"
    /// </summary>
    /// <param name="isDisable">Trạng thái giữ đến hết ván (tất tay, bỏ bài)</param>
    public void ShowStatePoker(string state, string color, bool isDisable)
    {
        isDisableAction = isDisable;
        if (imgResult != null)
        {
            imgResult.gameObject.SetActive(true);
        }
        if (txtStatePoker != null)
        {
            txtStatePoker.text = state;
            Color c;
            if (ColorUtility.TryParseHtmlString(color, out c))
            {
                txtStatePoker.color = c;
            }
        }
    }

    /// <summary>
    /// Tiền người chơi đã cược trong vòng, phỉnh theo loại tiền của phòng
    /// </summary>
    public void ShowBetPoker(string currency, long money)
    {
        if (imgBet != null)
        {
            Sprite chip = "XU".Equals(currency) ? sprChipXu : sprChipIP;
            if (chip != null)
            {
                imgBet.sprite = chip;
            }
            imgBet.gameObject.SetActive(money > 0);
        }
        if (txtBet != null)
        {
            txtBet.text = Utility.Convert.ChipToK(money);
        }
    }

    /// <summary>
    /// Hết vòng cược: tiền cược đã vào hũ
    /// </summary>
    public void DisAbleBetPoker()
    {
        if (imgBet != null)
        {
            imgBet.gameObject.SetActive(false);
        }
        if (txtBet != null)
        {
            txtBet.text = string.Empty;
        }
    }

    /// <summary>
    /// Hiện / ẩn các quân bài của ghế
    /// </summary>
    public void EnablePlayerCard(bool enable)
    {
        foreach (CardTexture card in playerCard)
        {
            if (card != null)
            {
                card.gameObject.SetActive(enable);
            }
        }
    }

    /// <summary>
    /// Gán bài của người chơi vào các quân bài của ghế (lật bài khi kết thúc)
    /// </summary>
    public void SetCardPoker(byte[] cards)
    {
        for (int i = 0; i < playerCard.Length; i++)
        {
            if (playerCard[i] == null)
            {
                continue;
            }
            if (i < cards.Length)
            {
                playerCard[i].gameObject.SetActive(true);
                playerCard[i].SetCard(cards[i]);
            }
            else
            {
                playerCard[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Tên bộ bài (theo Chi: 0 mậu thầu .. 8 thùng phá sảnh) hoặc 9: thắng
    /// </summary>
    public void ShowTextResultPoker(byte type)
    {
        if (imgTextResult != null)
        {
            imgTextResult.gameObject.SetActive(true);
        }
        if (txtTextResult != null)
        {
            txtTextResult.text = type < POKER_RESULT_NAME.Length ? POKER_RESULT_NAME[type] : string.Empty;
        }
    }

    /// <summary>
    /// Viền sáng ghế thắng ván
    /// </summary>
    public void SetShowEfectFinish(long moneyExchange)
    {
        if (imgBorderWin != null)
        {
            imgBorderWin.gameObject.SetActive(moneyExchange > 0);
        }
    }

    /// <summary>
    /// Hiệu ứng thắng / thua của chính mình
    /// </summary>
    public void SetEfectFinishMy(bool isWin)
    {
        if (efectWin != null)
        {
            efectWin.SetActive(isWin);
        }
        if (imgMyFinish != null)
        {
            imgMyFinish.gameObject.SetActive(true);
        }
    }
    #endregion
}
