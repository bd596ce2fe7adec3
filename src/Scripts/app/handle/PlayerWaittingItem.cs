/*
 * On Start, shows the avatar, enables its parent Mask, hides isWP and shows isElse.
 */
using UnityEngine.UI;

public class PlayerWaittingItem : PlayerViewBase {
    protected override void Update()
    {
    }

    private void Start() {
		imgAvatar.gameObject.SetActive (true);

		isWP.SetActive (false);
		imgAvatar.transform.parent.GetComponent<Mask> ().enabled = true;
		isElse.SetActive (true);
    }
}
