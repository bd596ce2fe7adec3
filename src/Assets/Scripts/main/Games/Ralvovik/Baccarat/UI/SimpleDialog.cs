/*
 * Closes the dialog by deactivating its own GameObject when the close button is clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class SimpleDialog : MonoBehaviour {

	public Button btnClose;
	void Start(){
		btnClose.onClick.AddListener (delegate {
			CloseDialog();
		});
	}

	void Update () {
	

	}

	void CloseDialog(){
		gameObject.SetActive (false);
	}
}
