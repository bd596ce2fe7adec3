/*
 * Player seat view for the table. Its sit button posts PLAYER_SIT through the gate. In the
 * ChickenFeed game, and after each PlayerUp or SetData call, the base behaviour runs first, then
 * isWP is hidden, isElse is shown and the avatar parent's Mask is enabled.
 */
using UnityEngine.UI;

public class PlayerViewXocDia : PlayerViewBase {

    public Button btnSit;
    public Text txtBonusMoney;

    private void Start() {
        if (btnSit != null) {
            btnSit.onClick.AddListener(() => {
                MVC.entrance.gate.Gate.instance.sendNotification((uint)PlayerViewXocDiaMediator.NotifyConst.PLAYER_SIT);
            });
        }

		if (Singleton<GameManager>.Instance.GAME == EGame.ChickenFeed) {
			isWP.SetActive (false);
			imgAvatar.transform.parent.GetComponent<Mask> ().enabled = true;
			isElse.SetActive (true);
		}

    }

    /// <summary>
    /// The override is left empty, so the base class's per-frame Update does nothing on this view.
    /// </summary>
    protected override void Update() { }

    public void ShowBonusMoney(bool isShow, long money) {
        // The sign is built separately and the absolute value goes to ChipToK, so money -1500
        // gives "-" plus ChipToK(1500); zero counts as "+".
        txtBonusMoney.text = (money >= 0 ? "+" : "-") + Utility.Convert.ChipToK(System.Math.Abs(money));
        txtBonusMoney.gameObject.SetActive(isShow);
        if (isShow) {
            iTween.MoveTo(txtBonusMoney.gameObject, iTween.Hash("y", 30, "time", 2, "islocal", true));
        } else {
            // Resetting to the local origin makes the next show tween to y 30 from the same start
            // point.
            txtBonusMoney.gameObject.transform.localPosition = new UnityEngine.Vector3(0, 0, 0);
        }
    }

    public override void PlayerUp() {
        base.PlayerUp();

		isWP.SetActive (false);
		imgAvatar.transform.parent.GetComponent<Mask> ().enabled = true;
		isElse.SetActive (true);
    }

    public override void SetData(IPlayer data) {
        base.SetData(data);

		isWP.SetActive (false);
		imgAvatar.transform.parent.GetComponent<Mask> ().enabled = true;
		isElse.SetActive (true);
    }
}
