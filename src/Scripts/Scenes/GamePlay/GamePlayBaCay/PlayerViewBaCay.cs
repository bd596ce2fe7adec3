/*
 * Adds BaCay round results to the TLMN player seat view. It shows a win effect with a signed money
 * label, fades a score badge in and out by scaling it with iTween, and moves the player's three
 * cards to the fixed down_cards anchors. DissibleWin and resetGame hide the results between
 * rounds. resetGame also destroys the card objects and empties the player's card list. Update is
 * overridden with an empty body and no base call, so the inherited per-frame logic does not run
 * for this seat.
 */
using UnityEngine;
using UnityEngine.UI;
using static Utility;

public class PlayerViewBaCay : PlayerViewTLMN
{
    public GameObject eff_win;
    public GameObject[] down_cards;
    public Text txtScore;
    public Text txtAddMoney;

    public Text txtTienCuoc;

    public int point;
    public GameObject tiencuoc;

    // Use this for initialization
    private void Start()    //chỉnh vị trí các BUTTON CON trong prefab ui_PlayerViewBaCay
    {
        // Moving the score text one sibling index later makes Unity UI draw it after, and so on
        // top of, the sibling that followed it.
        int idxScore = this.txtScore.gameObject.transform.GetSiblingIndex();
        this.txtScore.gameObject.transform.SetSiblingIndex(idxScore + 1);
        isWP.SetActive(false);  //tắt chi thắng peck có màu đỏ
        // Enabling the Mask on the avatar's parent clips the avatar image to the parent's shape.
        imgAvatar.transform.parent.GetComponent<Mask>().enabled = true;
        this.isElse.SetActive(true); //phải bật đèn để có thể chuyển màu
    }

    protected override void Update()
    {
    }

    /// <summary>
    /// The effect turns on only for amounts strictly above zero, while the label uses &gt;= 0. So 0
    /// shows a green "+0" with no effect, and -500 shows a red "-500" whose minus sign comes from
    /// the number itself.
    /// </summary>
    public void ShowWin(long money)
    {
        if (money > 0)
        {
            eff_win.SetActive(true);
        }
        else
        {
            eff_win.SetActive(false);
        }
        this.txtAddMoney.text = (money >= 0) ? "<color=#86f311>+" + money + "</color>" : "<color=#e65b44>" + money + "</color>";
        this.txtAddMoney.gameObject.SetActive(true);
    }

    public void DissibleWin()
    {
        eff_win.SetActive(false);
        txtAddMoney.gameObject.SetActive(false);
        // A time of 0 collapses the score badge at once. The parent stays active, so ShowScore can
        // scale it back up.
        iTween.ScaleTo(txtScore.gameObject.transform.parent.gameObject, iTween.Hash("scale", new Vector3(0, 0, 0), "time", 0));
    }

    public void ShowScore(float delay, int score)
    {
        txtScore.transform.parent.gameObject.SetActive(true);
        // The badge grows to full size over one second, starting after the given delay.
        iTween.ScaleTo(txtScore.gameObject.transform.parent.gameObject, iTween.Hash("scale", new Vector3(1, 1, 1), "time", 1, "delay", delay));
        txtScore.text = score + " Điểm";
    }

    public void ShowCard(float delay)
    {
        int j = 0;
        // Cards go out in reverse order, each one delay apart. With delay 0.2, index 2 moves at 0,
        // index 1 at 0.2 and index 0 at 0.4. This needs at least three entries in both playerCards
        // and down_cards.
        for (int i = 2; i >= 0; i--)
        {
            player.playerCards[i].gameObj.SetActive(true);
            player.playerCards[i].OnMoveCard(this.transform, this.down_cards[i].transform.position, 0, j * delay, player.playerCards[i].cardId);
            j++;
        }
    }

    public void resetGame()
    {
        eff_win.SetActive(false);
        txtAddMoney.gameObject.SetActive(false);
        iTween.ScaleTo(txtScore.gameObject.transform.parent.gameObject, iTween.Hash("scale", new Vector3(0, 0, 0), "time", 0));
        if (this.player.playerCards.Count > 0)
        {
            for (int i = 0; i < this.player.playerCards.Count; i++)
            {
                // Hiding the card first makes it vanish in this frame, because Destroy only
                // removes the object at the end of the frame.
                this.player.playerCards[i].gameObj.SetActive(false);
                Destroy(this.player.playerCards[i].gameObj);
            }
            // Clearing after the loop leaves the list without references to destroyed objects.
            this.player.playerCards.Clear();
        }
    }

    public override void SetData(IPlayer data)
    {
        base.SetData(data);
        // Only non-master seats are hidden here; a master seat keeps whatever state tiencuoc
        // already had.
        if ((this.tiencuoc != null) && !this.player.isMaster)  //nhà cái chưa đặt cược nên set master về ko active
        {
            this.tiencuoc.SetActive(false);
        }
    }

    public override void PlayerUp()
    {
        base.PlayerUp();
        if (this.tiencuoc != null)
        {
            this.tiencuoc.SetActive(false);
        }
        // This runs even when tiencuoc is null, so txtTienCuoc has to be assigned in the prefab.
        this.txtTienCuoc.text = string.Empty;
    }
}
