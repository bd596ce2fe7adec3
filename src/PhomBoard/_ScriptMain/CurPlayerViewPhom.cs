/*
 * Drives the local player's seat on the Phom board. On top of the base player view it shows a
 * timed error banner and a big rank label with win or lose colors. At the end of a hand it also
 * plays sound and fireworks, and it lays out the player's own hand. OnSetStateFinish fills the
 * rank label, and OnClearState hides these effects again and deletes fireworks spawned under
 * portWin. DrawOnPortCard rebuilds player.playerCards from the card bytes, and OnRefreshGame calls
 * it only when the refreshed data holds more cards than portCard currently shows.
 */
using UnityEngine;
using UnityEngine.UI;
public class CurPlayerViewPhom : PlayerViewPhom
{
    public static string NAME_CURRENT_PLAYER_VIEW_PHOM = "CurrentPlayerViewPhom";
    public Text lbEffectError;
    public Text lbRankBig;
    public GameObject effectError;
    public GameObject effectFirework;
    public GameObject effectRank;
    public GameObject[] portWin;

    public override void Awake()
    {
        base.Awake();
        // Renames the GameObject to NAME_CURRENT_PLAYER_VIEW_PHOM and marks the view as the
        // current player's, after the base setup has run.
        name = NAME_CURRENT_PLAYER_VIEW_PHOM;
        isCurPlayer = true;
    }

    protected override void Start()
    {
        base.Start();
        isCurPlayer = true;
        // All four effect objects start hidden; only OnShowError and OnSetStateFinish show them.
        effectRank.SetActive(false);
        effectError.SetActive(false);
        lbEffectError.gameObject.SetActive(false);
        lbRankBig.gameObject.SetActive(false);
    }

    protected override void Update()
    {
        base.Update();
    }

    public override void SetData(IPlayer value)
    {
        base.SetData(value);
    }

    public void OnShowError(string mess)
    {  
        effectError.SetActive(true);
        lbEffectError.gameObject.SetActive(true);
        lbEffectError.text = mess;
        // Scale is reset before the tween so each call grows from 1 to 1.1 over 0.5 s rather than
        // from a leftover size; after 1 s the callback hides the banner and restores the scale.
        effectError.transform.localScale = Vector3.one;
        iTween.ScaleTo(effectError, new Vector3(1.1f, 1.1f, 1f), 0.5f);
        StartCoroutine(DelayToHandle(1f, ()=> {
            effectError.transform.localScale = Vector3.one;
            effectError.SetActive(false);
            lbEffectError.gameObject.SetActive(false);
        }));
    }

    public void OnEffectFirework()
    {
        // Does nothing when no firework prefab is assigned.
        if(effectFirework == null)
        {
            return;
        }

        GameObject effect = Instantiate(effectFirework);
        // The copy is parented to portShow and placed at its local origin with unit scale.
        effect.transform.parent = portShow.transform;
        effect.transform.localPosition = Vector3.zero;
        effect.transform.localScale = Vector3.one;
    }

    public override void OnSetStateFinish(long money, ActionFinishPhom action, bool didU, string Utype)
	{
        base.OnSetStateFinish(money, action, didU, Utype);
        // Shows the rank panel with the non-winner colors first; only the AFP_VeNhat case and the
        // didU branch swap in the winner colors.
        effectRank.SetActive(true);
        lbRankBig.gameObject.SetActive(true);
        lbRankBig.GetComponent<Text>().color = PhomUtils.COLOR_TEXT_HANG_BIG_NONHAT;
        effectRank.GetComponent<Image>().color = PhomUtils.COLOR_BG_HANG_BIG_NONHAT;

        // Cases that only break set no text, so lbRankBig keeps whatever text it had before.
        switch (action)
        {
            case ActionFinishPhom.AFP_None:
                break;
            case ActionFinishPhom.AFP_An1Cay:
                break;
            case ActionFinishPhom.AFP_An2Cay:
                break;
            case ActionFinishPhom.AFP_An3Cay:
                break;
            case ActionFinishPhom.AFP_AnChot:
                break;
            case ActionFinishPhom.AFP_Mom:
                lbRankBig.text = " MÓM ";
                Singleton<AudioManager>.Instance.PlaySound(AudioManager.SoundEfectCard.LOSE);
                break;
            case ActionFinishPhom.AFP_ThuaTinhDiem:
                break;
            case ActionFinishPhom.AFP_U:
                lbRankBig.text = " THUA ";
                Singleton<AudioManager>.Instance.PlaySound(AudioManager.SoundEfectCard.LOSE);
                break;
            case ActionFinishPhom.AFP_VeBa:
                lbRankBig.text = " BA ";
                Singleton<AudioManager>.Instance.PlaySound(AudioManager.SoundEfectCard.LOSE);
                break;
            case ActionFinishPhom.AFP_VeNhi:
                lbRankBig.text = " NHÌ ";
                Singleton<AudioManager>.Instance.PlaySound(AudioManager.SoundEfectCard.LOSE);
                break;
            case ActionFinishPhom.AFP_VeBet:
                lbRankBig.text = " BÉT ";
                Singleton<AudioManager>.Instance.PlaySound(AudioManager.SoundEfectCard.LOSE);
                break;
            case ActionFinishPhom.AFP_VeNhat:
                lbRankBig.text = " NHẤT ";
                lbRankBig.GetComponent<Text>().color = PhomUtils.COLOR_TEXT_HANG_BIG_NHAT;
                effectRank.GetComponent<Image>().color = PhomUtils.COLOR_BG_HANG_BIG_NHAT;
                // Spawns one firework per portWin anchor, then plays the WIN sound instead of
                // LOSE.
                CreateFireWorkInWin();
                Singleton<AudioManager>.Instance.PlaySound(AudioManager.SoundEfectCard.WIN);
                break;
        }

        // Runs after the switch, so its text and colors overwrite whatever the action set, and it
        // spawns another set of fireworks; a non-empty Utype replaces the default label.
        if(didU)
        {
            CreateFireWorkInWin();
            lbRankBig.text = " Ù ";
            if (Utype != null && Utype != string.Empty)
            {
                lbRankBig.text = Utype;
            }            

            lbRankBig.GetComponent<Text>().color = PhomUtils.COLOR_TEXT_HANG_BIG_NHAT;
            effectRank.GetComponent<Image>().color = PhomUtils.COLOR_BG_HANG_BIG_NHAT;

            // Grows the label to 1.2 over 2 s, then shrinks it back to 1 over 1 s; the THANG_TRANG
            // sound plays on top of any sound the switch already played.
            iTween.ScaleTo(lbRankBig.gameObject, new Vector3(1.2f, 1.2f, 1.2f), 2);
            StartCoroutine(DelayToHandle(2f, () =>
            {
                iTween.ScaleTo(lbRankBig.gameObject, Vector3.one, 1);
            }));
            Singleton<AudioManager>.Instance.PlaySound(AudioManager.SoundEfectCard.THANG_TRANG);
        }
	}

    public override void OnClearState()
    {
        base.OnClearState();
        effectRank.SetActive(false);
        effectError.SetActive(false);
        lbEffectError.gameObject.SetActive(false);
        lbRankBig.gameObject.SetActive(false);

        // Deletes the fireworks spawned by CreateFireWorkInWin so they do not pile up between
        // hands.
        foreach(var item in portWin)
        {
            DeleteAllChild(item);
        }
    }

    public override void DrawOnPortCard(int HandSize, byte[] Cards, GameObject Prefab, byte[] TakeCards)
    {
        base.DrawOnPortCard(HandSize, Cards, Prefab, TakeCards);
        // The port is emptied even when Cards is null, and in that case player.playerCards is left
        // as it was.
        DeleteAllChild(portCard);

        if(Cards == null)
        {
            return;
        }

        // player.playerCards is rebuilt in the same order as Cards, one PhomCard per byte.
        player.playerCards.Clear();

        for (int i = 0; i < Cards.Length; i++)
        {
            PhomCard Card = new PhomCard();
            Card.InitCard(Cards[i], ESide.Side_0);
            Card.OnInstanceCard(Prefab, portCard.transform, portCard.transform.position, new Vector3(PhomUtils.SCALE_CUR_OPPOSITE, PhomUtils.SCALE_CUR_OPPOSITE, 0), Quaternion.Euler(0f, 0f, 0f));
            Card.gameObj.transform.parent = portCard.transform;
            // Cards are centered on the port: the x offset is DELTA_X_DEAL_CARD times (i + 0.5 -
            // n/2), so for 4 cards the factors are -1.5, -0.5, 0.5 and 1.5.
            Card.gameObj.transform.position = new Vector3(portCard.transform.position.x + PhomUtils.DELTA_X_DEAL_CARD * (i + 0.5f - Cards.Length / 2f), portCard.transform.position.y, 0);
            Card.gameObj.transform.localScale = new Vector3(PhomUtils.SCALE_CUR_CARD, PhomUtils.SCALE_CUR_CARD, 0);
            Card.gameObj.GetComponent<CardPhomTexture>().SetCard(Cards[i]);
            Card.gameObj.GetComponent<CardPhomTexture>().idCard = Cards[i];
            Card.gameObj.GetComponent<CardPhomTexture>().isActive = true;
            Card.gameObj.GetComponent<CardPhomTexture>().inDeactive = false;
            // posBegin records this laid-out world position.
            Card.gameObj.GetComponent<CardPhomTexture>().posBegin = Card.gameObj.transform.position;

            // Any card whose byte also appears in TakeCards gets its hoverAn marker shown.
            if(TakeCards.Length > 0)
            {
                foreach(var cardTake in TakeCards)
                {
                    if(cardTake == Cards[i])
                    {
                        Card.gameObj.GetComponent<CardPhomTexture>().hoverAn.SetActive(true);
                        break;
                    }
                }
            }     

            player.playerCards.Add(Card);
        }
    }

    public override void DrawOnPortAn(byte[] Cards, GameObject Prefab)
    {
        // Only clears portAn. The base drawing is not called and Cards and Prefab are ignored, so
        // nothing is drawn there for this player.
        DeleteAllChild(portAn);
    }

    public override void OnRefreshGame(PlayerPhomModel Data, GameObject Prefab)
    {
        base.OnRefreshGame(Data, Prefab);
        if(Data.cards != null)
        {
            // Redraws only when the data has more cards than portCard has children, e.g. 10 bytes
            // against 9 children; equal or fewer leaves the hand as drawn.
            if(Data.cards.Bytes.Length > portCard.transform.childCount)
            {
                DeleteAllChild(portCard);
                DrawOnPortCard((int)Data.handSize ,Data.cards.Bytes, Prefab, Data.takenCards.Bytes);
            }
        }
    }

    private void CreateFireWorkInWin()
    {
        // One firework instance per portWin anchor, at its local origin.
        foreach (var item in portWin)
        {
            GameObject effect = Instantiate(effectFirework);
            effect.transform.parent = item.transform;
            effect.transform.localPosition = Vector3.zero;
            effect.transform.localScale = Vector3.one;
        }
    }

    public void SetTextBigHang(string mess)
    {
        // Changes only the text and leaves the label's visibility as it is.
        lbRankBig.text = mess;
    }
}
