/*
 * Makes a button act as an on/off toggle: each click flips isActive and shows or hides the
 * button's child image to match.
 */
using UnityEngine;
using UnityEngine.UI;

public class NuoiGaSlostInfor : MonoBehaviour {

	public Button btnSlost;

	[HideInInspector]
	public bool isActive;
	Image imgActive;

	void Awake () {
		btnSlost.onClick.AddListener (delegate {
			HandOnClick ();
		});
		// The button needs a direct child named Image, or this lookup fails in Awake.
		imgActive = btnSlost.transform.FindChild ("Image").GetComponent<Image> ();
		isActive = false;
	}
	
	public void HandOnClick(){
		if (isActive) {
			Select (false);
		} else {
			Select (true);
		}


	}

	public void Select(bool active){
		imgActive.gameObject.SetActive (active);
		isActive = active;
	}
}
