/*
 * Connects a GiftView to the GiftManager singleton. The numeric requests 251, 255, 253 and 257
 * start GiftManager calls. The replies ListCard, ListItem, 254 and ExchangeHistory, plus
 * CHOOSE_MOBILE_CARD, pass their body to the matching GiftView setter. Nothing is handled unless
 * the stored view component is a GiftView.
 */
using System.Collections;
using System.Collections.Generic;
using MVC.entrance.gate;
using MVC.interfaces;
using UnityEngine;

public class GiftMediator : ViewMediator
{
    /// <summary>
    /// The default id 29 is the same id that GiftView passes to removeMediator in OnDestroy.
    /// </summary>
    public GiftMediator(GiftView view, uint id = 29) : base(id, view)
    {
    }

    /// <summary>
    /// Each id in this list has a matching case in handleNotification.
    /// </summary>
    public override IList<uint> listReferNotification()
    {
        return new List<uint>()
        {
            251,
            NotifyConst.ListCard,
            255,
            NotifyConst.ListItem,
            253,
            254,
            257,
            NotifyConst.ExchangeHistory,
            NotifyConst.CHOOSE_MOBILE_CARD
        };
    }

    public override void handleNotification(INotification notification)
    {
        GiftView view = _viewComponent as GiftView;
        // The as-cast gives null when the component is not a GiftView, and the notification is
        // then dropped.
        if (view != null)
        {
            switch (notification.notifyId)
            {
                case 251:
                    ManagerSingleton<GiftManager>.Instance.GetListCard();
                    break;

                case NotifyConst.ListCard:
                    view.SetListMobileCard((ArrayList)notification.body);
                    break;

                case 255:
                    ManagerSingleton<GiftManager>.Instance.GetListItem();
                    break;

                case NotifyConst.ListItem:
                    view.SetListItemExchange((ArrayList)notification.body);
                    break;

                case 253:
                    // GiftView.OnConfirmMessage sends this body as a string array holding the card
                    // type, then the amount. An array with fewer than two elements would throw.
                    var cardInfo = (string[])notification.body;
                    ManagerSingleton<GiftManager>.Instance.GetMobileCard(cardInfo[0], cardInfo[1]);
                    break;

                case 254:
                    view.ShowCard((MobileCardModel)notification.body);
                    break;


                case 257:
                    ManagerSingleton<GiftManager>.Instance.GetExchangeHistory();
                    break;

                case NotifyConst.ExchangeHistory:
                    view.SetHistory((ArrayList)notification.body);
                    break;
                case NotifyConst.CHOOSE_MOBILE_CARD:
                    view.SetDetailDoiThe((AmountMobileCardItem)notification.body);
                    break;
            }
        }
    }
}
