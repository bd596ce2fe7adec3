/*
 * Renders one player's seat in a Phom table view from server player data and animates that seat's
 * events during a round. Card objects are cloned from a prefab into four child containers:
 * portCard, portDanh for the trash cards, portShow for the groups in phomList, and portAn for
 * taken cards. Each clone carries its byte id in CardPhomTexture, so a later refresh can compare
 * what is on screen with the model and redraw only the ports whose ids changed. DrawGaming draws a
 * seat from a full model, OnRefreshGame keeps it in sync, OnSetStateFinish shows the round result
 * and the money change, and OnClearState or OnRemovePlayer take it down. The turn timer is state
 * shared by StartCountDown, StopCountDown and Update: the first two set timeCountDown and
 * currentCdTime, and Update drains imgCountDown from them each frame while the player is in turn.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Sfs2X.Entities;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Runtime;
using Sfs2X.Util;

/// <summary>
/// Builds on PlayerViewBase and uses its inherited player, imgCountDown, master, avatar and button
/// members together with the fields declared below.
/// </summary>
public class PlayerViewPhom : PlayerViewBase
{
    /// <summary>
    /// Contains player cards while playing
    /// </summary>
    public GameObject portCard;
    /// <summary>
    /// Display players discard cards while playing
    /// </summary>
    public GameObject portDanh;
    /// <summary>
    /// Display cards are hanging players
    /// </summary>
    public GameObject portShow;
    /// <summary>
    /// Display cards from opponents are eating
    /// </summary>
    public GameObject portAn;

    /// <summary>
    /// Display effect score
    /// </summary>
    public GameObject effectScore;

    /// <summary>
    /// button down for player
    /// </summary>
    public GameObject arrowGui;

    /// <summary>
    /// Template that SetButtonGui clones for each send button; the clones are named after a card id
    /// and parented to portShow.
    /// </summary>
    public Button btnGui;
    /// <summary>
    /// Text inside the effectScore panel, written by OnEffectShowScore.
    /// </summary>
    public Text lbEffectScore;
    /// <summary>
    /// Display the status of that player
    /// </summary>
    public Text lbHang;
    /// <summary>
    /// Display the state of the game of player
    /// </summary>
    public Text lbState;
    /// <summary>
    /// Displays the amount of money that player when the game ended
    /// </summary>
    public Text lbMoney;
    /// <summary>
    /// Display the effect when calling tai luot
    /// </summary>
    public Text lbTaiLuot;

    /// <summary>
    /// Exhibition on the vertical seat
    /// </summary>
    public bool isVertical;
    /// <summary>
    /// Exchange image when money transaction between 2 players
    /// </summary>
    public Image imgExchange;

    /// <summary>
    /// PlayerUp assigns this image to imgAvatar when the seat is cleared.
    /// </summary>
    public RawImage avaDefault;

    /// <summary>
    /// Full turn length in seconds and the denominator of the fill ratio; -1 while no countdown is
    /// set.
    /// </summary>
    private float timeCountDown;
    /// <summary>
    /// Seconds left in the turn; Update only drains while this is above 0, so the values -1 and 0
    /// both halt the ring.
    /// </summary>
    private float currentCdTime;

    bool _inGame;
    bool _isCurPlayer;

    public bool isCurPlayer
    {
        get { return this._isCurPlayer; }
        set { this._isCurPlayer = value; }
    }
    /// <summary>
    /// Gets or sets a value indicating whether a player in game
    /// </summary>
    /// <value><c>true</c> if in game; otherwise, <c>false</c>.</value>
    public bool inGame
    {
        get { return this._inGame; }
        set { this._inGame = value; }
    }

    public override void Awake()
    {
        base.Awake();

        // Result labels start hidden. Yellow is lbMoney's resting colour, and OnClearState
        // restores it after OnEffectMoneyExchange turns the label white.
        lbState.gameObject.SetActive(false);
        lbMoney.gameObject.SetActive(false);
        lbMoney.gameObject.GetComponent<Text>().color = Color.yellow;
    }

    // Use this for initialization
    protected virtual void Start()
    {
        // Both timer values start at -1 so Update does nothing until StartCountDown runs.
        timeCountDown = -1;
        currentCdTime = -1;

        lbTaiLuot.gameObject.SetActive(false);
        isWP.SetActive(false);
        // Enables the Mask on the avatar's parent so the avatar image is clipped to the mask's
        // shape.
        imgAvatar.transform.parent.GetComponent<Mask>().enabled = true;

        isElse.SetActive(true);
    }

    /// <summary>
    /// Update countdown time of turn
    /// </summary>
    protected override void Update()
    {
        // The ring only moves while a player is bound, in turn and has time left; when
        // currentCdTime drops to 0 or below, the ring simply stops at its last fill.
        if (player != null && player.inTurn && currentCdTime > 0)
        {
            this.currentCdTime -= Time.deltaTime;
            // Fill is the remaining share of the turn: with timeCountDown 20 and currentCdTime 5
            // the ring shows 0.25.
            float val = currentCdTime / timeCountDown;
            this.imgCountDown.fillAmount = val;
        }
    }

    /// <summary>
    /// After the base binding, name and money are shown and the rank label, score panel and arrow
    /// are hidden so a newly bound player starts without leftovers.
    /// </summary>
    public override void SetData(IPlayer value)
    {
        base.SetData(value);

        txtName.gameObject.SetActive(true);
        txtMoney.gameObject.SetActive(true);

        this.lbHang.gameObject.SetActive(false);
        this.effectScore.SetActive(false);

        this.arrowGui.SetActive(false);
    }

    /// <summary>
    /// Shows the score effect.
    /// </summary>
    /// <param name="IsAdd">If set to <c>true</c> the score is added.</param>
    /// <param name="Score">Score.</param>
    public void OnEffectShowScore(bool IsAdd, long Score)
    {
        // The panel and its label are both reactivated because OnClearState hides them separately;
        // the text is forced white while the panel's Image takes the add or subtract colour.
        this.effectScore.SetActive(true);

        lbEffectScore.gameObject.SetActive(true);
        lbEffectScore.color = Color.white;

        if (IsAdd)
        {
            lbEffectScore.text = "+ " + Score;
            effectScore.GetComponent<Image>().color = PhomUtils.COLOR_ADD_MONEY;
        }
        else
        {
            lbEffectScore.text = "- " + Score;
            effectScore.GetComponent<Image>().color = PhomUtils.COLOR_SUB_MONEY;
        }

        // The panel is squeezed horizontally by 0.4 and then tweened back, so it appears to
        // stretch open: a width scale of 1 jumps to 0.6 and returns to 1 over 1.3 times
        // TIME_MOVE_CARD. The target is computed after the squeeze, which is why adding 0.4 lands
        // back on the starting width.
        effectScore.transform.localScale = new Vector3(effectScore.transform.localScale.x - 0.4f, effectScore.transform.localScale.y, effectScore.transform.localScale.z);
        iTween.ScaleTo(effectScore, new Vector3(effectScore.transform.localScale.x + 0.4f, effectScore.transform.localScale.y, effectScore.transform.localScale.z), PhomUtils.TIME_MOVE_CARD * 1.3f);
        // Hidden after twice TIME_MOVE_CARD, a little after the stretch ends; the coroutine runs
        // on this view, so deactivating this object first stops it from firing.
        StartCoroutine(DelayToHandle(PhomUtils.TIME_MOVE_CARD * 2, () =>
               {
                   effectScore.SetActive(false);
               }));
    }

    /// <summary>
    /// Delaies to handle.
    /// </summary>
    /// <param name="dt">Dt.</param>
    /// <param name="onComplete">On complete.</param>
    public IEnumerator DelayToHandle(float dt, System.Action onComplete)
    {
        // Generic delayed callback used by the effect methods; WaitForSeconds uses scaled time, so
        // the delay follows Time.timeScale.
        yield return new WaitForSeconds(dt);
        onComplete();
    }

    /// <summary>
    /// Delaies the to handle with object.
    /// </summary>
    /// <returns>The to handle with object.</returns>
    /// <param name="dt">Dt.</param>
    /// <param name="ob">Ob.</param>
    /// <param name="onComplete">On complete.</param>
    public IEnumerator DelayToHandleWithObject(float dt, GameObject ob, System.Action<GameObject> onComplete)
    {
        // Same delay as DelayToHandle, but the given object is passed to the callback so one
        // callback can serve several objects.
        yield return new WaitForSeconds(dt);
        onComplete(ob);
    }

    /// <summary>
    /// Starts the count down.
    /// </summary>
    /// <param name="cdTime">Countdown time.</param>
    /// <param name="remainTime">Remain time.</param>
    public void StartCountDown(int cdTime, int remainTime = 0)
    {
        // Turns the ring on if it is hidden; the fill itself is driven by Update, which only moves
        // it while player.inTurn is true.
        if (!imgCountDown.IsActive())
        {
            this.imgCountDown.gameObject.SetActive(true);
        }

        this.timeCountDown = cdTime;
        // A remainTime of 0 means a full turn. StartCountDown(20) gives 20 of 20 and a full ring,
        // while StartCountDown(20, 5) starts at 5 of 20, so the first Update shows a fill of about
        // 0.25.
        this.currentCdTime = remainTime == 0 ? timeCountDown : remainTime;
    }

    /// <summary>
    /// Stops the count down.
    /// </summary>
    public void StopCountDown()
    {
        // Setting currentCdTime to 0 is enough to halt Update, which needs a value above 0; the
        // fill is left as it was, hidden along with its object.
        this.imgCountDown.gameObject.SetActive(false);
        this.currentCdTime = 0;
    }

    /// <summary>
    /// Sets the text state.
    /// </summary>
    /// <param name="mess">Mess.</param>
    /// <param name="isOff">If set to <c>true</c> is off.</param>
    public void SetTextState(string mess, bool isOff)
    {
        // Off mode ignores mess. It stops only the coroutines started on lbState, which is where
        // EffectTextState runs, and then blanks and hides the label.
        if (isOff)
        {
            this.lbState.StopAllCoroutines();
            this.lbState.text = string.Empty;

            this.lbState.gameObject.SetActive(false);
        }
        else
        {
            // lbTaiLuot is hidden so the two labels are not shown together, and any running dot
            // animation is stopped before the new text is set.
            this.lbTaiLuot.gameObject.SetActive(false);
            this.lbState.StopAllCoroutines();

            this.lbState.gameObject.SetActive(true);
            this.lbState.text = mess;

            // Only this exact string, leading space included, gets the animated dots; every other
            // message is shown as static text.
            if (mess == " ĐANG ĐỢI")
            {
                this.lbState.StartCoroutine(EffectTextState(mess, 0.8f));
            }
        }
    }

    /// <summary>
    /// OnEffect the text state.
    /// </summary>
    /// <returns>The text state.</returns>
    /// <param name="mess">Mess.</param>
    /// <param name="dt">Dt.</param>
    IEnumerator EffectTextState(string mess, float dt)
    {
        // Animates trailing dots and reruns itself until lbState is hidden or its coroutines are
        // stopped. The pauses grow: with dt 0.8 the bare text shows for 0.8 s, one dot for 1.6 s
        // and two dots for 2.4 s, a 4.8 s cycle. The activeSelf check after each wait ends the
        // loop if another method hid the label in the meantime.
        if (!this.lbState.gameObject.activeSelf)
            yield break;

        this.lbState.text = mess;

        yield return new WaitForSeconds(dt);

        if (!this.lbState.gameObject.activeSelf)
            yield break;

        this.lbState.text = mess + ".";

        yield return new WaitForSeconds(dt * 2);

        if (!this.lbState.gameObject.activeSelf)
            yield break;

        this.lbState.text = mess + "..";

        yield return new WaitForSeconds(dt * 3);

        if (!this.lbState.gameObject.activeSelf)
            yield break;

        // Instead of looping inline, the current run is stopped and a fresh one is started on
        // lbState, so a single StopAllCoroutines call on lbState still ends the whole chain.
        this.lbState.StopAllCoroutines();
        this.lbState.text = mess;

        this.lbState.StartCoroutine(EffectTextState(mess, dt));
    }

    /// <summary>
    /// Tints each direct child of port that has an Image either to a uniform gray or back to white,
    /// and gives a card child's bigJQKTexture image the same colour. Children without an Image are
    /// skipped, and deeper descendants are not visited.
    /// </summary>
    public void SetFaded(GameObject port, bool isFaded)
    {
        foreach (Transform child in port.transform)
        {
            if (child.GetComponent<Image>())
            {
                if (isFaded)
                {
                    child.GetComponent<Image>().color = new Color(0.7058824f, 0.7058824f, 0.7058824f);
                    if (child.GetComponent<CardPhomTexture>())
                    {
                        child.GetComponent<CardPhomTexture>().bigJQKTexture.GetComponent<Image>().color = new Color(0.7058824f, 0.7058824f, 0.7058824f);
                    }
                }
                else
                {
                    child.GetComponent<Image>().color = Color.white;
                    if (child.GetComponent<CardPhomTexture>())
                    {
                        child.GetComponent<CardPhomTexture>().bigJQKTexture.GetComponent<Image>().color = Color.white;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Single-card form of SetFaded; a null or destroyed card returns at once through Unity's
    /// object truth test.
    /// </summary>
    public void SetFadedCard(GameObject card, bool isFaded)
    {
        if (!card) return;

        if (isFaded)
        {
            card.GetComponent<Image>().color = new Color(0.7058824f, 0.7058824f, 0.7058824f);
            if (card.GetComponent<CardPhomTexture>())
            {
                card.GetComponent<CardPhomTexture>().bigJQKTexture.GetComponent<Image>().color = new Color(0.7058824f, 0.7058824f, 0.7058824f);
            }
        }
        else
        {
            card.GetComponent<Image>().color = Color.white;
            if (card.GetComponent<CardPhomTexture>())
            {
                card.GetComponent<CardPhomTexture>().bigJQKTexture.GetComponent<Image>().color = Color.white;
            }
        }
    }

    /// <summary>
    /// Called when exchange money happen between 2 players
    /// </summary>
    public void OnEffectMoneyExchange(bool isSub, long money)
    {
        // Shows this seat's money change. The label starts at half size and in white, overriding
        // the yellow that Awake and OnClearState give it.
        imgExchange.gameObject.SetActive(true);
        lbMoney.gameObject.SetActive(true);

        lbMoney.gameObject.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        lbMoney.gameObject.GetComponent<Text>().color = Color.white;

        if (isSub)
        {
            lbMoney.text = " - " + money;
            imgExchange.color = PhomUtils.COLOR_SUB_MONEY;
        }
        else
        {
            lbMoney.text = " + " + money;
            imgExchange.color = PhomUtils.COLOR_ADD_MONEY;
        }

        // A zero amount drops the sign and shows 0, but imgExchange still takes the add or
        // subtract colour chosen above.
        if (money == 0)
        {
            lbMoney.text = " 0 ";
        }

        // The label grows from 0.5 to 1.2 over 2 s and then settles to 1 over 1 s; label and image
        // stay visible until OnClearState or OnRemovePlayer hides them.
        iTween.ScaleTo(lbMoney.gameObject, new Vector3(1.2f, 1.2f, 1.2f), 2);
        StartCoroutine(DelayToHandle(2, () =>
        {
            iTween.ScaleTo(lbMoney.gameObject, Vector3.one, 1);
        }));
    }

    /// <summary>
    /// Shows the card in port card.
    /// </summary>
    /// <param name="Cards">Cards.</param>
    /// <param name="Prefab">Prefab.</param>
    public void OnShowCardInPortCard(byte[] Cards, GameObject Prefab)
    {
        // Replaces all of portCard with face values from Cards; an arrowGui child survives the
        // clear because DeleteAllChild skips it.
        DeleteAllChild(portCard);
        for (int i = 0; i < Cards.Length; i++)
        {
            GameObject ob = Instantiate(Prefab);
            ob.transform.parent = portCard.transform;
            if (isVertical)
            {
                // Vertical seats stack cards downward, centred on the port through integer
                // division. For 9 cards the offset index runs from -4 to 4, so the first card sits
                // 4 steps above the port and the last 4 below; for 10 cards it runs from -5 to 4.
                ob.transform.position = new Vector3(portCard.transform.position.x, portCard.transform.position.y - PhomUtils.DELTA_Y_CARD_FINISH * (i - Cards.Length / 2), 0);
            }
            else
            {
                // Horizontal seats grow rightward, with card i at i steps of DELTA_Y_CARD_FINISH,
                // so the first card sits on the port's position.
                ob.transform.position = new Vector3(portCard.transform.position.x + PhomUtils.DELTA_Y_CARD_FINISH * i,  portCard.transform.position.y, 0);
            }
            ob.transform.localScale = new Vector3(PhomUtils.SCALE_CUR_OPPOSITE, PhomUtils.SCALE_CUR_OPPOSITE, 0);
            // idCard is set alongside SetCard because CheckDrawing and OnSentCardReponse find
            // cards by idCard, not by their image.
            ob.GetComponent<CardPhomTexture>().idCard = Cards[i];
            ob.GetComponent<CardPhomTexture>().SetCard(Cards[i]);
            ob.GetComponent<CardPhomTexture>().inDeactive = true;
        }
    }

    /// <summary>
    /// Called when the game finishes for this player
    /// </summary>
    /// <param name="money">Money.</param>
    /// <param name="action">Finish action.</param>
    /// <param name="didU">If set to <c>true</c> the player went out.</param>
    /// <param name="Utype">Type of going out.</param>
    public virtual void OnSetStateFinish(long money, ActionFinishPhom action, bool didU, string Utype)
    {
        // Ends this seat's round: taken cards are cleared, the rank label is shown, the timer is
        // parked at -1 so Update stops, and the player leaves the turn.
        DeleteAllChild(portAn);
        lbHang.gameObject.SetActive(true);

        this.inGame = false;

        this.lbState.text = string.Empty;
        this.lbState.gameObject.SetActive(false);

        arrowGui.gameObject.SetActive(false);

        this.timeCountDown = -1;
        this.currentCdTime = -1;

        this.player.inTurn = false;

        // Removes the send buttons SetButtonGui added. Instantiated cards carry longer names
        // ending in (Clone), so a name of at most two characters matches only those buttons.
        foreach (Transform child in portShow.transform)
        {
            if (child.name.Length <= 2)
            {
                Destroy(child.gameObject);
            }
        }

        // Every result except AFP_VeNhat is shown as a loss of money. Several actions below set no
        // text, which leaves lbHang showing whatever it held before.
        bool isSub = true;

        switch (action)
        {
            case ActionFinishPhom.AFP_An1Cay:
                {
                    break;
                }
            case ActionFinishPhom.AFP_An2Cay:
                {
                    break;
                }
            case ActionFinishPhom.AFP_An3Cay:
                {
                    break;
                }
            case ActionFinishPhom.AFP_AnChot:
                {
                    break;
                }
            case ActionFinishPhom.AFP_Mom:
                {
                    SetLabelHang(false, " MÓM ");
                    break;
                }
            case ActionFinishPhom.AFP_ThuaTinhDiem:
                {
                    break;
                }
            case ActionFinishPhom.AFP_U:
                {
                    SetLabelHang(false, " THUA ");
                    break;
                }
            case ActionFinishPhom.AFP_VeBa:
                {
                    SetLabelHang(false, " BA ");
                    break;
                }
            case ActionFinishPhom.AFP_VeNhi:
                {
                    SetLabelHang(false, " NHÌ ");
                    break;
                }
            case ActionFinishPhom.AFP_VeBet:
                {
                    SetLabelHang(false, " BÉT ");
                    break;
                }
            // First place is the only case that switches the money effect to an addition and uses
            // the first-place colour, with a grow-and-settle pulse on the label.
            case ActionFinishPhom.AFP_VeNhat:
                {
                    SetLabelHang(true, " NHẤT ");
                    isSub = false;
                    iTween.ScaleTo(lbHang.gameObject, new Vector3(1.2f, 1.2f, 1.2f), 2);
                    StartCoroutine(DelayToHandle(2, () =>
                    {
                        iTween.ScaleTo(lbHang.gameObject, Vector3.one, 1);
                    }));
                    break;
                }
        }

        // didU is applied after the switch and overwrites its label with " Ù ", or with Utype when
        // that is non-empty, always in the first-place colour. It does not change isSub, so the
        // money sign still comes from action alone.
        if (didU)
        {
            SetLabelHang(true, " Ù ");
            if (Utype != null && Utype != string.Empty)
            {
                SetLabelHang(true, Utype);
            }

            iTween.ScaleTo(lbHang.gameObject, new Vector3(1.2f, 1.2f, 1.2f), 2);
            StartCoroutine(DelayToHandle(2, () =>
            {
                iTween.ScaleTo(lbHang.gameObject, Vector3.one, 1);
            }));
        }

        // Runs last so the money label appears alongside the final rank text.
        OnEffectMoneyExchange(isSub, money);
    }

    /// <summary>
    /// Returns the seat to an empty look. All four card ports are emptied, the model's card list is
    /// cleared, every result and state label is hidden, and the timer is parked at -1.
    /// </summary>
    public virtual void OnClearState()
    {
        DeleteAllChild(portAn);
        DeleteAllChild(portCard);
        DeleteAllChild(portDanh);
        DeleteAllChild(portShow);

        // The model reset is skipped when player is null, but the view reset below still runs.
        if (player != null)
        {
            if (player.playerCards != null)
                player.playerCards.Clear();

            player.inTurn = false;
        }

        lbState.StopAllCoroutines();
        this.inGame = false;
        lbState.gameObject.SetActive(false);
        this.lbMoney.gameObject.SetActive(false);
        this.lbHang.gameObject.SetActive(false);
        this.lbEffectScore.gameObject.SetActive(false);
        this.lbTaiLuot.gameObject.SetActive(false);
        this.lbHang.gameObject.SetActive(false);
        imgExchange.gameObject.SetActive(false);
        effectScore.SetActive(false);

        // Restores the resting colour, because OnEffectMoneyExchange switched the label to white.
        lbMoney.gameObject.GetComponent<Text>().color = Color.yellow;

        this.timeCountDown = -1;
        this.currentCdTime = -1;

        arrowGui.SetActive(false);
    }

    /// <summary>
    /// Deletes all child.
    /// </summary>
    /// <param name="parent">Parent.</param>
    public void DeleteAllChild(GameObject parent)
    {
        // Null or destroyed parents are ignored, and a child named arrowGui is kept so the arrow
        // can live inside a port and survive clears. Destroy takes effect at the end of the frame,
        // which makes removing children during the loop workable, but until then the old children
        // still count in childCount.
        if (!parent) return;
        foreach (Transform child in parent.transform)
        {
            if (child.name == "arrowGui")
            {
                continue;
            }
            else
            {
                Destroy(child.gameObject);
            }
        }
    }

    /// <summary>
    /// Called when click a card in alone
    /// </summary>
    /// <param name="Cards">Cards.</param>
    /// <param name="ob">Ob.</param>
    public void OnSentCardReponse(byte[] Cards, GameObject ob)
    {
        // Rearranges a group in portShow after card ob joins it; Cards holds the whole group, ob's
        // own id included. Three or fewer ids cause an immediate return.
        if (Cards.Length <= 3)
        {
            return;
        }

        ob.GetComponent<CardPhomTexture>().hoverGui.gameObject.SetActive(true);

        // Sorting ascending makes the group lay out in id order.
        List<byte> listCard = new List<byte>(Cards);

        ArrangeBytesIncrease(ref listCard);
        List<GameObject> ListGameob = new List<GameObject>();

        // For each id, the first matching card already in portShow is taken. ob's id is skipped so
        // ob is not matched twice, and the break stops duplicate ids in portShow from adding extra
        // objects.
        for (int i = 0; i < listCard.Count; i++)
        {
            foreach (Transform child in portShow.transform)
            {
                if (!child.GetComponent<CardPhomTexture>()) continue;
                if (child.GetComponent<CardPhomTexture>().idCard == ob.GetComponent<CardPhomTexture>().idCard) continue;
                if (child.GetComponent<CardPhomTexture>().idCard == listCard[i])
                {
                    ListGameob.Add(child.gameObject);
                    break;
                }
            }
        }

        // The lowest-id card found fixes the row height and the sibling slot where the reordered
        // group begins, so the group keeps its row and its place among siblings.
        int sibling = ListGameob[0].gameObject.transform.GetSiblingIndex();
        float y_first = ListGameob[0].gameObject.transform.position.y;
        float x_start = portShow.transform.position.x;

        // ob is reparented only after the search, so it was never counted among the existing
        // cards.
        ob.transform.parent = portShow.transform;
        ListGameob.Add(ob);

        // Example: Cards {12, 5, 9, 8} with ob holding 9 sorts to 5, 8, 9, 12. Cards 5, 8 and 12
        // are found, ob is appended, and the four are placed at steps 0 to 3 from portShow's x
        // with consecutive sibling indices.
        for (int i = 0; i < listCard.Count; i++)
        {
            foreach (GameObject child in ListGameob)
            {
                if (!child.GetComponent<CardPhomTexture>()) continue;
                if (child.GetComponent<CardPhomTexture>().idCard == listCard[i])
                {
                    child.transform.position = new Vector3(x_start + PhomUtils.DELTA_X_DEAL_CARD_DANH * i, y_first, 0);

                    child.transform.SetSiblingIndex(sibling);
                    sibling++;
                    break;
                }
            }
        }

        // After the rearrangement, the arrow and every send button are removed.
        arrowGui.SetActive(false);

        foreach (Transform child in portShow.transform)
        {
            if (child.name.Length <= 2)
            {
                Destroy(child.gameObject);
            }
        }
    }


    /// <summary>
    /// Sorts in place in ascending order by comparing each slot with every later one and swapping
    /// when the later value is smaller, O(n²). Example: [9, 3, 7] becomes [3, 9, 7], then [3, 7,
    /// 9].
    /// </summary>
    private void ArrangeBytesIncrease(ref List<byte> list)
    {
        for (int i = 0; i < list.Count; i++)
        {
            for (int j = i + 1; j < list.Count; j++)
            {
                if (list[i] > list[j])
                {
                    byte temp = list[i];
                    list[i] = list[j];
                    list[j] = temp;
                }
            }
        }
    }

    /// <summary>
    /// OnEffect the tai luot.
    /// </summary>
    public void ActiveTaiLuot()
    {

        // Plays the effect sound and then pops lbTaiLuot in from half size.
        Singleton<AudioManager>.Instance.PlaySound(AudioManager.SoundEfectCard.PHOM_TAILUOT, false);

        lbTaiLuot.gameObject.SetActive(true);

        lbTaiLuot.gameObject.transform.localScale = new Vector3(0.5f, 0.5f, 0);
        // The grow tween lasts 3 s, but the settle tween starts at 2.2 s, so the label begins
        // easing toward 1 before it reaches 1.2.
        iTween.ScaleTo(lbTaiLuot.gameObject, new Vector3(1.2f, 1.2f, 1.2f), 3);

        StartCoroutine(DelayToHandle(2.2f, () =>
        {
            iTween.ScaleTo(lbTaiLuot.gameObject, Vector3.one, 1);

        }));

        // Hidden after 10 s unless SetTextState, OnClearState or OnRemovePlayer hides it earlier.
        StartCoroutine(DelayToHandle(10, () =>
    {
        lbTaiLuot.gameObject.SetActive(false);
    }));
    }

    /// <summary>
    /// Effects the gui bai.
    /// </summary>
    private void EffectGuiBai()
    {
        // Self-repeating bounce: the arrow jumps up by DELTA_Y_CARD_ARROW and slides back down
        // over TIME_ARROW, and iTween then calls EffectGuiBai by name on this object. The guard
        // ends the loop on the first pass after the arrow is hidden or destroyed.
        if (!arrowGui || !arrowGui.activeSelf) return;
        arrowGui.transform.position = new Vector3(arrowGui.transform.position.x, arrowGui.transform.position.y + PhomUtils.DELTA_Y_CARD_ARROW, arrowGui.transform.position.z);
        iTween.MoveTo(arrowGui, iTween.Hash("y", arrowGui.transform.position.y - PhomUtils.DELTA_Y_CARD_ARROW, "time", PhomUtils.TIME_ARROW, "oncomplete", "EffectGuiBai", "oncompletetarget", gameObject));
    }

    /// <summary>
    /// Sets the effect gui bai.
    /// </summary>
    /// <param name="active">If set to <c>true</c> active.</param>
    public void SetEffectGuiBai(bool active)
    {
        // Hiding the arrow is enough to end the bounce, because the next completion callback
        // returns early.
        if (!active)
        {
            this.arrowGui.SetActive(false);
            return;
        }
        this.arrowGui.SetActive(true);
        EffectGuiBai();
    }

    /// <summary>
    /// Sets the button gui.
    /// </summary>
    /// <param name="Id">Identifier.</param>
    public void SetButtonGui(byte Id)
    {
        // Adds a send button beside the portShow card whose id is Id. khacNhau records whether a
        // button already exists, found by the same short-name rule that ClearEffectGui uses.
        bool khacNhau = false;

        foreach (Transform child in portShow.transform)
        {
            if (child.name.Length <= 2)
            {
                khacNhau = true;
                break;
            }
        }

        foreach (Transform child in portShow.transform)
        {
            if (child.GetComponent<CardPhomTexture>() && child.GetComponent<CardPhomTexture>().idCard == Id)
            {
                GameObject button = Instantiate(btnGui.gameObject);
                button.transform.position = new Vector3(portShow.transform.position.x, child.transform.position.y, 0);

                // When another button is present, this one is placed 30 units further right.
                if (khacNhau)
                {
                    button.transform.position = new Vector3(portShow.transform.position.x + 30, child.transform.position.y, 0);
                }

                button.transform.parent = portShow.transform;
                button.transform.localScale = new Vector3(PhomUtils.SCALE_BUTTON_GUI, PhomUtils.SCALE_BUTTON_GUI, 0);
                // The name carries the card id back to OnButtonGuiBai, which parses it with
                // byte.Parse, and it is how ClearEffectGui and OnSentCardReponse find buttons to
                // delete.
                button.name = Id.ToString();

                button.GetComponent<Button>().onClick.AddListener(delegate ()
                {
                    OnButtonGuiBai();
                });
                // Only the first card with a matching id gets a button.
                break;
            }
        }

    }

    /// <summary>
    /// After the base handling, the seat's identity is cleared: name and money are blanked, the
    /// avatar field is switched to avaDefault, and both countdown rings are refilled and hidden.
    /// </summary>
    public override void PlayerUp()
    {
        base.PlayerUp();
        this.txtName.text = string.Empty;
        this.txtMoney.text = string.Empty;
        this.imgAvatar.gameObject.SetActive(true);
        // This replaces the field itself, so later changes made through imgAvatar act on
        // avaDefault rather than on the previous image.
        this.imgAvatar = avaDefault;
        this.imgCountDown.fillAmount = 1;
        this.imgCountDown.gameObject.SetActive(false);
        this.counDownWP.gameObject.SetActive(false);
        this.counDownWP.fillAmount = 1;
    }

    /// <summary>
    /// Called when a gui button is pressed
    /// </summary>
    void OnButtonGuiBai()
    {
        // The table canvas is looked up by name on every click. The clicked button is the
        // EventSystem's current selection, and its name is the card id given by SetButtonGui.
        GameObject Canvas = GameObject.Find(PhomUtils.NAME_PHOM_CANVAS);
        if (Canvas != null)
        {
            GameObject CurrentObject = EventSystem.current.currentSelectedGameObject;
            Canvas.GetComponent<GamePlayPhomView>().OnRequestSentCard(byte.Parse(CurrentObject.name));
        }
    }

    /// <summary>
    /// Clears the effect gui.
    /// </summary>
    public void ClearEffectGui()
    {
        // Hides the arrow and removes every send button, leaving the cards in portShow.
        this.arrowGui.SetActive(false);

        foreach (Transform child in portShow.transform)
        {
            if (child.name.Length <= 2)
            {
                Destroy(child.gameObject);
            }
        }
    }

    /// <summary>
    /// Draws the player state while gaming.
    /// </summary>
    /// <param name="Model">Model.</param>
    /// <param name="Prefab">Prefab.</param>
    /// <param name="TimeInTurn">Time in turn.</param>
    public void DrawGaming(PlayerPhomModel Model, GameObject Prefab, int TimeInTurn)
    {
        // Draws the seat from a full model. The master marker is set even if the seat turns out
        // not to be in the game, and inGame is only ever set to true here, never cleared.
        if (Model.isMaster)
        {
            master.SetActive(true);
        }

        if (Model.handSize > 0)
        {
            this.inGame = true;
        }
        if (Model.GetState() == StatePlayerPhom.SPP_InTurn)
        {
            this.inGame = true;
        }
        // A seat that is not in the game stops here, so no timer, label or cards are drawn.
        if (!this.inGame)
            return;

        // A TimeInTurn of 0 or less leaves the timer as it was.
        if (TimeInTurn > 0)
        {
            StartCountDown(TimeInTurn, 0);
        }

        // The in-turn sub-state picks the status label, and each active state marks the player in
        // turn so Update drains the ring.
        if (Model.GetInTurnState() == InTurnStatePhom.ITSP_Discard)
        {
            SetTextState(" ĐANG ĐÁNH ", false);
            player.inTurn = true;
        }
        else
            if (Model.GetInTurnState() == InTurnStatePhom.ITSP_Sent)
        {
            SetTextState(" ĐANG GỬI ", false);
            player.inTurn = true;
        }
        else
            if ((int)Model.GetInTurnState() == 0)
        {
            // This branch handles a raw in-turn value of 0, tested before ITSP_ShowOff and
            // ITSP_None. It shows the label for an SPP_InTurn player and otherwise clears the
            // label and the timer.
            if (Model.GetState() == StatePlayerPhom.SPP_InTurn)
            {
                SetTextState(" ĐANG BỐC ", false);
                player.inTurn = true;
            }
            else
            {
                SetTextState(" ", true);
                StopCountDown();
                player.inTurn = false;
            }
        }
        else
            if (Model.GetInTurnState() == InTurnStatePhom.ITSP_ShowOff)
        {
            SetTextState(" ĐANG HẠ ", false);
            player.inTurn = true;
        }
        else
            if (Model.GetInTurnState() == InTurnStatePhom.ITSP_None)
        {
            SetTextState(string.Empty, true);
            StopCountDown();
            player.inTurn = false;
        }
        else
        {
            SetTextState(string.Empty, true);
            StopCountDown();
            player.inTurn = false;
        }

        // Ports are filled without being cleared first. DrawOnPortShow runs after DrawOnPortAn and
        // empties portAn when at least one group exists, so taken cards then show only within the
        // groups.
        DrawOnPortDanh(Model.trash.Bytes, Prefab);
        DrawOnPortAn(Model.takenCards.Bytes, Prefab);
        DrawOnPortShow(Model.phomList, Prefab, Model.takenCards.Bytes);

        // A null model hand is passed on as null; DrawOnPortCard gets the hand size either way.
        if (Model.cards != null)
        {
            DrawOnPortCard(Model.handSize, Model.cards.Bytes, Prefab, Model.takenCards.Bytes);
        }
        else
        {
            DrawOnPortCard(Model.handSize, null, Prefab, Model.takenCards.Bytes);
        }
    }

    /// <summary>
    /// Draws the on port danh.
    /// </summary>
    /// <param name="Cards">Cards.</param>
    /// <param name="Prefab">Prefab.</param>
    void DrawOnPortDanh(byte[] Cards, GameObject Prefab)
    {
        // Cards run right from the port, card i at i + 1 steps of DELTA_X_DEAL_CARD_DANH, so the
        // first card is one step off the anchor; nothing is cleared first.
        for (int i = 0; i < Cards.Length; i++)
        {
            GameObject ob = Instantiate(Prefab);
            ob.transform.parent = portDanh.transform;

            ob.transform.position = new Vector3(portDanh.transform.position.x + PhomUtils.DELTA_X_DEAL_CARD_DANH * (i + 1), portDanh.transform.position.y, portDanh.transform.position.z);
            ob.transform.localScale = new Vector3(PhomUtils.SCALE_CUR_OPPOSITE, PhomUtils.SCALE_CUR_OPPOSITE, 0);
            ob.GetComponent<CardPhomTexture>().inDeactive = true;
            ob.GetComponent<CardPhomTexture>().SetCard(Cards[i]);
            ob.GetComponent<CardPhomTexture>().idCard = Cards[i];
        }

        // With four or more cards, the whole port is grayed out, including any children it already
        // held.
        if (Cards.Length >= 4)
        {
            SetFaded(portDanh, true);
        }
    }

    /// <summary>
    /// Draws the on port an.
    /// </summary>
    /// <param name="Cards">Cards.</param>
    /// <param name="Prefab">Prefab.</param>
    public virtual void DrawOnPortAn(byte[] Cards, GameObject Prefab)
    {
        // Taken cards are laid out from the port one DELTA_Y_CARD_TAKE_MINE step apart, starting
        // one step away: downward on vertical seats and rightward otherwise. Each card shows the
        // hoverAn marker.
        if (this.isVertical)
        {
            for (int i = 0; i < Cards.Length; i++)
            {
                GameObject ob = Instantiate(Prefab);
                ob.transform.parent = portAn.transform;

                ob.transform.position = new Vector3(portAn.transform.position.x, portAn.transform.position.y - PhomUtils.DELTA_Y_CARD_TAKE_MINE * (i + 1), portAn.transform.position.z);
                ob.transform.localScale = new Vector3(PhomUtils.SCALE_CUR_OPPOSITE, PhomUtils.SCALE_CUR_OPPOSITE, 0);
                ob.GetComponent<CardPhomTexture>().inDeactive = true;
                ob.GetComponent<CardPhomTexture>().SetCard(Cards[i]);
                ob.GetComponent<CardPhomTexture>().hoverAn.SetActive(true);
                ob.GetComponent<CardPhomTexture>().idCard = Cards[i];
            }
        }
        else
        {
            for (int i = 0; i < Cards.Length; i++)
            {
                GameObject ob = Instantiate(Prefab);
                ob.transform.parent = portAn.transform;

                ob.transform.position = new Vector3(portAn.transform.position.x + PhomUtils.DELTA_Y_CARD_TAKE_MINE * (i + 1), portAn.transform.position.y, portAn.transform.position.z);

                ob.transform.localScale = new Vector3(PhomUtils.SCALE_CUR_OPPOSITE, PhomUtils.SCALE_CUR_OPPOSITE, 0);
                ob.GetComponent<CardPhomTexture>().inDeactive = true;
                ob.GetComponent<CardPhomTexture>().SetCard(Cards[i]);
                ob.GetComponent<CardPhomTexture>().hoverAn.SetActive(true);
                ob.GetComponent<CardPhomTexture>().idCard = Cards[i];
            }
        }
    }

    /// <summary>
    /// Draws the on port show.
    /// </summary>
    /// <param name="Stocks">Stocks.</param>
    /// <param name="Prefab">Prefab.</param>
    void DrawOnPortShow(ByteArray[] Stocks, GameObject Prefab, byte[] TakeCards)
    {
        // Each group is one row: row i sits i steps of DELTA_Y_CARD_TAKE_MINE below the port, and
        // card j sits j steps of DELTA_X_DEAL_CARD_DANH to its right. For two groups of three, the
        // rows are 0 and 1 step down, with cards 0, 1 and 2 steps right.
        if (Stocks.Length <= 0)
            return;

        for (int i = 0; i < Stocks.Length; i++)
        {
            float y = portShow.transform.position.y - PhomUtils.DELTA_Y_CARD_TAKE_MINE * i;

            for (int j = 0; j < Stocks[i].Bytes.Length; j++)
            {
                GameObject ob = Instantiate(Prefab);
                ob.transform.parent = portShow.transform;

                ob.transform.position = new Vector3(portShow.transform.position.x + PhomUtils.DELTA_X_DEAL_CARD_DANH * j, y, portShow.transform.position.z);

                ob.transform.localScale = new Vector3(PhomUtils.SCALE_CUR_OPPOSITE, PhomUtils.SCALE_CUR_OPPOSITE, 0);
                ob.GetComponent<CardPhomTexture>().inDeactive = true;
                ob.GetComponent<CardPhomTexture>().SetCard(Stocks[i].Bytes[j]);
                ob.GetComponent<CardPhomTexture>().idCard = Stocks[i].Bytes[j];

                // Cards also listed in TakeCards get the hoverAn marker, so a taken card stays
                // marked after it moves into a group.
                if (TakeCards.Length > 0)
                {
                    foreach (byte item in TakeCards)
                    {
                        if (item == Stocks[i].Bytes[j])
                        {
                            ob.GetComponent<CardPhomTexture>().hoverAn.SetActive(true);
                            break;
                        }
                    }
                }
            }
        }

        // portAn is cleared once groups exist, since the taken cards now show here; an empty
        // Stocks returns above and leaves portAn alone.
        DeleteAllChild(portAn);
    }

    /// <summary>
    /// Same layout as the ByteArray overload, for plain int arrays. Each value is narrowed to byte
    /// for idCard, so only values in 0..255 keep the same id.
    /// </summary>
    void DrawOnPortShow(int[][] Stocks, GameObject Prefab, byte[] TakeCards)
    {
        if (Stocks.Length <= 0)
            return;

        for (int i = 0; i < Stocks.Length; i++)
        {
            float y = portShow.transform.position.y - PhomUtils.DELTA_Y_CARD_TAKE_MINE * i;

            for (int j = 0; j < Stocks[i].Length; j++)
            {
                GameObject ob = Instantiate(Prefab);
                ob.transform.parent = portShow.transform;

                ob.transform.position = new Vector3(portShow.transform.position.x + PhomUtils.DELTA_X_DEAL_CARD_DANH * j, y, portShow.transform.position.z);
                ob.transform.localScale = new Vector3(PhomUtils.SCALE_CUR_OPPOSITE, PhomUtils.SCALE_CUR_OPPOSITE, 0);
                ob.GetComponent<CardPhomTexture>().inDeactive = true;
                ob.GetComponent<CardPhomTexture>().SetCard(Stocks[i][j]);
                ob.GetComponent<CardPhomTexture>().idCard = (byte)Stocks[i][j];

                if (TakeCards.Length > 0)
                {
                    foreach (byte item in TakeCards)
                    {
                        if (item == Stocks[i][j])
                        {
                            ob.GetComponent<CardPhomTexture>().hoverAn.SetActive(true);
                            break;
                        }
                    }
                }
            }
        }

        DeleteAllChild(portAn);
    }

    /// <summary>
    /// Draws the on port card.
    /// </summary>
    /// <param name="HandSize">Hand size.</param>
    /// <param name="Cards">Cards.</param>
    /// <param name="Prefab">Prefab.</param>
    public virtual void DrawOnPortCard(int HandSize, byte[] Cards, GameObject Prefab, byte[] TakeCards)
    {
        // Draws at most one object at the port's position, with no card value set, whenever
        // HandSize is above 0. This implementation does not read Cards or TakeCards.
        if (HandSize > 0)
        {
            GameObject ob = GameObject.Instantiate(Prefab);
            ob.transform.parent = portCard.transform;
            ob.transform.position = portCard.transform.position;

            ob.transform.localScale = new Vector3(PhomUtils.SCALE_CUR_OPPOSITE, PhomUtils.SCALE_CUR_OPPOSITE, 0);
            ob.GetComponent<CardPhomTexture>().inDeactive = true;
        }
    }

    /// <summary>
    /// Mains the refresh game
    /// </summary>
    /// <param name="Data">Data.</param>
    /// <param name="Prefab">Prefab.</param>
    public virtual void OnRefreshGame(PlayerPhomModel Data, GameObject Prefab)
    {
        // Brings the seat in line with the model. A port is redrawn only when CheckDrawing finds
        // that its card ids differ from the data, so unchanged ports keep their existing objects.
        if (Data.handSize > 0)
        {
            this.inGame = true;
        }

        if (Data.GetState() == StatePlayerPhom.SPP_InTurn)
        {
            this.inGame = true;
        }
        if (Data.isMaster)
        {
            master.SetActive(true);
        }

        // The trash port is rebuilt only when its ids differ from Data.trash.
        if (CheckDrawing(Data.trash.Bytes, portDanh))
        {
            DeleteAllChild(portDanh);
            DrawOnPortDanh(Data.trash.Bytes, Prefab);

            if (Data.trash.Bytes.Length >= 4)
            {
                SetFaded(portDanh, true);
            }
        }

        // Taken cards are redrawn only for other seats; the current player's portAn is left
        // untouched here.
        if (!isCurPlayer)
        {
            if (CheckDrawing(Data.takenCards.Bytes, portAn))
            {
                DeleteAllChild(portAn);
                DrawOnPortAn(Data.takenCards.Bytes, Prefab);
            }
        }

        // Any group clears portAn, because the taken cards show inside the groups. Group ids are
        // flattened into one list, so CheckDrawing compares the set of cards and not how they are
        // split: moving a card between groups while the set stays the same triggers no redraw.
        if (Data.phomList != null)
        {
            if (Data.phomList.Length > 0)
            {
                DeleteAllChild(portAn);
            }

            List<byte> Temp = new List<byte>();
            foreach (var item in Data.phomList)
            {
                foreach (byte item2 in item.Bytes)
                {
                    Temp.Add(item2);
                }
            }

            if (CheckDrawing(Temp.ToArray(), portShow))
            {
                DeleteAllChild(portShow);
                DrawOnPortShow(Data.phomList, Prefab, Data.takenCards.Bytes);
            }
        }

        // Only the current player's hand is compared and redrawn from face values.
        if (Data.cards != null)
        {
            if (Data.cards.Length > 0)
            {
                if (isCurPlayer)
                {
                    if (CheckDrawing(Data.cards.Bytes, portCard))
                    {
                        DeleteAllChild(portCard);
                        DrawOnPortCard(Data.handSize, Data.cards.Bytes, Prefab, Data.takenCards.Bytes);
                    }
                }
            }
        }

        // Other seats get a single DrawOnPortCard object, and only when portCard has no children
        // at all.
        if (!isCurPlayer)
        {
            if (Data.handSize > 0)
            {
                if (portCard.transform.childCount <= 0)
                {
                    DeleteAllChild(portCard);
                    DrawOnPortCard(Data.handSize, null, Prefab, Data.takenCards.Bytes);
                }
            }
        }

        // Clears rotation left on the current player's hand and trash cards.
        if(isCurPlayer)
        {
            CheckTransformInPort(portCard);
            CheckTransformInPort(portDanh);
        }
    }

    /// <summary>
    /// Called when players leave game
    /// </summary>
    public void OnRemovePlayer()
    {
        // The invite button replaces the info button and the master marker goes off. Hand and
        // taken cards are removed, while shown groups and trash are grayed out but kept on screen.
        btnInfo.gameObject.SetActive(false);
        btnInvite.gameObject.SetActive(true);

        inGame = false;

        master.SetActive(false);

        DeleteAllChild(portCard);
        DeleteAllChild(portAn);
        SetFaded(portShow, true);
        SetFaded(portDanh, true);

        lbState.StopAllCoroutines();

        lbTaiLuot.gameObject.SetActive(false);

        lbState.text = string.Empty;
        lbState.gameObject.SetActive(false);

        imgExchange.gameObject.SetActive(false);
        lbMoney.gameObject.SetActive(false);
    }

    /// <summary>
    /// Sets the label around
    /// </summary>
    /// <param name="IsNhat">If set to <c>true</c> is nhat.</param>
    /// <param name="mess">Mess.</param>
    public void SetLabelHang(bool IsNhat, string mess)
    {
        // Sets the rank text and picks the first-place or the other colour; OnSetStateFinish may
        // call it more than once, and the last call wins.
        lbHang.text = mess;
        if (IsNhat)
        {
            lbHang.color = PhomUtils.COLOR_HANG_NHAT;
        }
        else
        {
            lbHang.color = PhomUtils.COLOR_HANG_NONHAT;
        }
    }

    /// <summary>
    /// Returns true when the ids in Port differ from CardC as a multiset, which means a redraw is
    /// needed. Children without a card component are skipped, and order does not matter: data {4,
    /// 2} against shown 2, 4 gives false, while {4, 2} against 2, 2 gives true. CardC is copied
    /// into a list, so sorting leaves the caller's array as it was.
    /// </summary>
    private bool CheckDrawing(byte[] CardC, GameObject Port)
    {
        List<byte> MyCards = new List<byte>(CardC);
        List<byte> ViewCards = new List<byte>();

        foreach (Transform child in Port.transform)
        {
            if (!child.GetComponent<CardPhomTexture>()) continue;
            ViewCards.Add(child.GetComponent<CardPhomTexture>().idCard);
        }

        // A count mismatch is decided before sorting, which also keeps the index loop below within
        // range for both lists.
        if (MyCards.Count != ViewCards.Count)
        {
            return true;
        }

        ArrangeBytesIncrease(ref MyCards);
        ArrangeBytesIncrease(ref ViewCards);
        for (int i = 0; i < MyCards.Count; i++)
        {
            if (MyCards[i] != ViewCards[i])
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Only direct children with a card component are checked; a non-zero y angle triggers the
    /// reset, which then zeroes all three angles.
    /// </summary>
    private void CheckTransformInPort(GameObject Port)
    {
        foreach (Transform child in Port.transform)
        {
            if (!child.GetComponent<CardPhomTexture>()) continue;
            if (child.localEulerAngles.y != 0)
            {
                child.localEulerAngles = Vector3.zero;
            }
        }
    }
}
