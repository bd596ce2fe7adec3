/*
 * Drives the Xì Tố table screen on top of the Poker view. Awake registers the mediator with the
 * Gate and wires the buttons: skip and discard go out as Gate notifications, while the three
 * bet-fraction buttons send BettingActionRequestXiTo straight to the server. During a hand, the
 * handlers update seats, buttons and totals from server data: HandChangeTurn starts the countdown
 * and shows the local player's allowed actions, OnPlayerBet hides them again and labels the
 * action, HandChangeState clears per-round labels, and ShowEfectWin reveals hands and money at the
 * end.
 */
using System.Collections;
using MVC.entrance.gate;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Bàn Xì Tố (5 ghế): bàn Poker không có bài chung; mỗi người có lá tẩy úp (mã 100 với người khác) và các lá ngửa,
/// cược theo vòng. GamePlayXitoMediator chuyển cho nó các thông báo của GamePlayXitoManager.
/// </summary>
public class GamePlayXitoView : GamePlayPokerView
{
    /// <summary>
    /// Tổng tiền cược trên bàn và mức phải theo
    /// </summary>
    public Text txtTotalBetting;
    public Text txtCallBetting;
    /// <summary>
    /// Tố 1/2, Tố 1/4, Tố gấp đôi: chỉ gửi hành động (BettingActionRequestXiTo), server tính tiền
    /// </summary>
    public Button btnBet1_2, btnBet1_4, btnBetX2;

    protected override void Awake()
    {
        // The mediator is registered before the listeners are wired, so the view can receive
        // notifications from the moment it wakes.
        Gate.instance.registerMediator(new GamePlayXitoMediator(this));
        ManagerSingleton<EventDispatcher>.Instance.EventDialogConfirm += OnDialogConfirm;
        btnSkip.onClick.AddListener(() => Gate.instance.sendNotification((uint)Notify.SKIP_TURN));
        btnDiscard.onClick.AddListener(() => Gate.instance.sendNotification((uint)Notify.ACTION_DISCARD));
        btnBet1_2.onClick.AddListener(() => NetworkEngine.SendGamePlayExtensionRequest(new BettingActionRequestXiTo((byte)ActionGameXiTo.BET_1_2)));
        btnBet1_4.onClick.AddListener(() => NetworkEngine.SendGamePlayExtensionRequest(new BettingActionRequestXiTo((byte)ActionGameXiTo.BET_1_4)));
        btnBetX2.onClick.AddListener(() => NetworkEngine.SendGamePlayExtensionRequest(new BettingActionRequestXiTo((byte)ActionGameXiTo.BET_X2)));
    }

    public override void CheckShowButton(byte[] arr)
    {
        base.CheckShowButton(arr);
        // Each extra button is visible only when its action byte is in arr. For example, arr {1,
        // 4, 14} shows btnBet1_2 and hides the other two; an empty array hides all three, which is
        // how other players' turns clear them.
        btnBet1_2.gameObject.SetActive(System.Array.IndexOf(arr, (byte)ActionGameXiTo.BET_1_2) >= 0);
        btnBet1_4.gameObject.SetActive(System.Array.IndexOf(arr, (byte)ActionGameXiTo.BET_1_4) >= 0);
        btnBetX2.gameObject.SetActive(System.Array.IndexOf(arr, (byte)ActionGameXiTo.BET_X2) >= 0);
    }

    public void HandUpdateGame(UpdateDataXiToModel model)
    {
        lblBetRoom.text = "Mức cược " + Utility.Convert.Chip(GameManager.Instance.betRoom);
        // alldata can be null; the total and call labels then keep their previous values.
        if (model.alldata != null)
        {
            UpdateAllBetting(model.alldata.totalBetting, model.alldata.callBetting);
        }
    }

    public void AddSlot(IPlayer player, PlayerModel model, UpdateDataXiToModel update)
    {
        base.AddSlot(player);
    }

    /// <summary>
    /// Chia bài: các lá chưa có trên bàn của mỗi người (của mình ngửa, lá tẩy người khác úp) bay về ghế
    /// </summary>
    public void DrawCard(int count, int oldCount, byte[] myCards, byte[] publicCards)
    {
        // A deal cancels the pre-start countdown and hides the start button.
        isDelayStartGame = false;
        StopTimeStart();
        btnStart.gameObject.SetActive(false);
        foreach (PlayerViewTLMN seat in GetPlayerActive())
        {
            for (int j = 0; j < seat.player.playerCards.Count; j++)
            {
                ICard card = seat.player.playerCards[j];
                // Only cards without a gameObj are spawned, so later deals add just the new cards.
                // For example, with 3 cards of which 2 are already shown, only j = 2 is spawned;
                // it moves to the seat position plus 2 × KHOANG_CACH (90 at 45) after a 0.2 s
                // delay.
                if (card.gameObj == null)
                {
                    // Each new card starts at the table centre at half scale, rotated 180° on Y so
                    // its back faces up.
                    card.OnInstanceCard(cardPrefab, seat.transform, centerPort.transform.position, new Vector3(.5f, .5f, .5f), Quaternion.Euler(0f, 180f, 0f));
                    card.OnMoveCard(seat.transform, seat.transform.position + new Vector3(j * XiToCard.KHOANG_CACH, 0, 0), .5f, .1f * j, j);
                }
            }
        }
        Singleton<AudioManager>.Instance.PlaySound(AudioManager.SoundEfectCard.BAI_CHIA);
    }

    /// <summary>
    /// Lá bài người chơi chọn ngửa: lá của mình nhô lên, của người khác lật mặt (lá úp mã 100) trên ghế họ
    /// </summary>
    public void ShowCardOpen(string userName, byte card)
    {
        PlayerViewTLMN seat = FindPlayerView(userName);
        if (seat == null)
        {
            return;
        }
        // The lookup first tries the exact card id, as for the player's own cards. It then falls
        // back to the first face-down card (id 100) on an opponent's seat, and only if neither
        // exists is a new card added.
        ICard open = seat.player.playerCards.Find(x => x.cardId == card) ?? seat.player.playerCards.Find(x => x.cardId == 100);
        if (open == null)
        {
            open = new XiToCard();
            seat.player.playerCards.Add(open);
        }
        ((XiToCard)open).SetID(card);
        if (open.gameObj == null)
        {
            open.OnInstanceCard(cardPrefab, seat.transform, seat.transform.position, new Vector3(.5f, .5f, .5f), Quaternion.identity);
        }
        // The texture is set to the revealed id, and OnPickCard(true) raises it.
        open.gameObj.GetComponent<CardTexture>().SetCard(card);
        open.gameObj.GetComponent<CardTexture>().OnPickCard(true);
    }

    public void UpdateMoneyXiTo(string userName, long money)
    {
        UpdateMoneyPoker(userName, money);
    }

    public void UpdateAllBetting(long total, long call)
    {
        txtTotalBetting.text = Utility.Convert.Chip(total);
        txtCallBetting.text = Utility.Convert.Chip(call);
    }

    /// <summary>
    /// Vòng cược mới: nhãn cược của vòng trước được xoá (trừ tất tay, bỏ bài)
    /// </summary>
    public void HandChangeState(ActionGameXiToModel model)
    {
        foreach (PlayerViewTLMN seat in GetPlayerActive())
        {
            // Seats flagged isDisableAction keep their result image; every other seat's image is
            // hidden for the new round.
            seat.DisAbleBetPoker();
            if (!seat.isDisableAction)
            {
                seat.imgResult.gameObject.SetActive(false);
            }
        }
    }

    public void HandChangeTurn(string userName, long time, byte[] allowedActions, long minBet, long maxBet)
    {
        foreach (PlayerViewTLMN seat in GetPlayerActive())
        {
            seat.StopCountDown();
        }
        PlayerViewTLMN player = FindPlayerView(userName);
        if (player != null)
        {
            // time is in milliseconds and the cast truncates to whole seconds: 15500 becomes 15.
            player.StartCountDown((int)System.TimeSpan.FromMilliseconds(time).TotalSeconds, 0);
        }
        // Only the local player's turn sets the allowed buttons and the min/max bet; otherwise
        // those limits keep the values from the player's last turn.
        if (GameManager.Instance.userInfo.username.Equals(userName))
        {
            CheckShowButton(allowedActions);
            minMoneyBet = minBet;
            maxMoneyBet = maxBet;
        }
        else
        {
            CheckShowButton(new byte[0]);
        }
    }

    public IEnumerator OnPlayerBet(string userName, long money, byte action, long totalBetting)
    {
        PlayerViewTLMN player = FindPlayerView(userName);
        if (player != null)
        {
            player.StopCountDown();
            if (userName.Equals(GameManager.Instance.userInfo.username))
            {
                CheckShowButton(new byte[0]);
            }
            // Any action byte not listed here, including BET, BET_1_2, BET_1_4 and BET_X2, shows
            // "TỐ".
            switch ((ActionGameXiTo)action)
            {
                case ActionGameXiTo.ALL_IN:
                    player.ShowStatePoker("TẤT TAY", "#54e600", true);
                    break;
                case ActionGameXiTo.CALL:
                    player.ShowStatePoker("THEO", "#0096ba", false);
                    break;
                case ActionGameXiTo.CHECK:
                    player.ShowStatePoker("XEM BÀI", "#9900cc", false);
                    break;
                case ActionGameXiTo.FOLD:
                    player.ShowStatePoker("BỎ BÀI", "#9900cc", true);
                    break;
                default:
                    player.ShowStatePoker("TỐ", "#e90b00", false);
                    break;
            }
            // A chip is drawn only for a positive amount, so a check or a zero-money action shows
            // just its label.
            if (money > 0)
            {
                player.ShowBetPoker(GamePlayXitoManager.Instance.currency, money);
            }
        }
        // The table total updates even when the acting seat is not found.
        txtTotalBetting.text = Utility.Convert.Chip(totalBetting);
        yield return null;
    }

    /// <summary>
    /// Kết thúc ván: bài của từng người lật ra, tên bộ bài (thắng), tiền được / thua
    /// </summary>
    public IEnumerator ShowEfectWin(ActionGameXiToModel model)
    {
        CheckShowButton(new byte[0]);
        if (model.data != null && model.data.players != null)
        {
            foreach (PlayerWinPoker win in model.data.players)
            {
                PlayerViewTLMN player = FindPlayerView(win.userName);
                if (player == null)
                {
                    continue;
                }
                player.StopCountDown();
                // The local seat (playerView[0]) is skipped because the player's own cards are
                // already face up.
                if (win.cards != null && player != playerView[0])
                {
                    player.SetCardPoker(win.cards.Bytes);
                }
                // A positive moneyExchange passes 9 to ShowTextResultPoker. Otherwise the hand
                // name comes from ChiMauBinh, but only when bestCards has more than 4 bytes. The
                // money change is shown in every case.
                if (win.moneyExchange > 0)
                {
                    player.ShowTextResultPoker(9);
                }
                else if (win.bestCards != null && win.bestCards.Bytes.Length > 4)
                {
                    player.ShowTextResultPoker((byte)new ChiMauBinh(win.bestCards.Bytes).GetResult());
                }
                player.ShowMoneyExchange(win.moneyExchange);
            }
        }
        yield return null;
    }
}
