using System;
using System.Collections.Generic;
using MVC.entrance.gate;
using MVC.interfaces;

/// <summary>
/// Cửa sổ mua tiền vào bàn (Poker, Xì Tố): nhận {minMoney, maxMoney[, totalMoney]}. Xì Tố không gửi totalMoney:
/// khi đó là tiền của người chơi theo đơn vị của bàn.
/// </summary>
public class BuyMoneyJoindMediator : ViewMediator
{
    public BuyMoneyJoindMediator(BuyMoneyJoindView view, uint id) : base(id, view) { }

    public override IList<uint> listReferNotification()
    {
        return new List<uint> { MessageConstant.NOTIFY_POKER_MONEY_JOIN_TABLE };
    }

    public override void handleNotification(INotification notification)
    {
        BuyMoneyJoindView view = _viewComponent as BuyMoneyJoindView;
        object[] data = notification.body as object[];
        if (view != null && data != null)
        {
            UserInfo user = GameManager.Instance.userInfo;
            long total = data.Length > 2 ? Convert.ToInt64(data[2])
                : GamePlayTLMNManager.Instance.currency.Equals("IP") ? user.money : user.xu;
            view.SetData(Convert.ToInt64(data[0]), Convert.ToInt64(data[1]), total);
        }
    }
}
