/*
 * Asks the server for the list of top categories while a waiting indicator is shown, then turns
 * each returned entry into a TopType and hands it to a TopTypeItem taken from the typeTopItem
 * prefab. Every item gets the shared lstItem list, and the first item is set up as the starting
 * selection.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class TopView : PopupBase
{
	List<TopTypeItem> lstItem;
	public GameObject typeTopItem;
	public GameObject typeParent;
	public GameObject contentParent;
	#region implemented abstract members of PopupBase

	public override void Start ()
	{
		base.Start ();
		GetTopType ();
	}

	public override string uiName {
		get {
			return "ui_top";
		}
	}

	#endregion

	public void GetTopType ()
	{
		UIManager.Instance.showWaitting (string.Empty);
		Hashtable gameLoad = new Hashtable ();
		ServerWeb.HttpSimpleAuthentication (ServerWeb.URL_GET_TOP_TYPE, null, OnGetTopType, gameLoad);
	}

	public void OnGetTopType (bool isDone, WWW response, IDictionary json)
	{
		// The indicator is closed before isDone is checked, so it also clears when the request
		// fails.
		UIManager.Instance.closeWaitting ();
		if (isDone) {			
			if (json.Contains ("data")) {
				ArrayList arr = (ArrayList)json ["data"];
				lstItem = new List<TopTypeItem> ();
				foreach (var item in arr) {
					Hashtable result = (Hashtable)item;
					if (result != null) {
						TopType type = new TopType ();
						type.icon = result ["icon"].ToString ();
						type.name = result ["name"].ToString ();
						type.subType = (ArrayList)result ["sub_types"];
						GameObject prefab = Instantiate (typeTopItem);
						TopTypeItem obj = prefab.GetComponent<TopTypeItem> ();
						obj.SetData (type, typeParent, contentParent, lstItem);
						lstItem.Add (obj);
						Destroy (prefab);
					}
				}

				// The first item's button is made non-interactable and its content is shown. When
				// "data" is empty, nothing is selected.
				if (lstItem.Count > 0) {
					lstItem [0].button.GetComponent<Button> ().interactable = false;
					lstItem [0].content.SetActive (true);
				}

			}
		} else {
			UIManager.Instance.ShowMessage ("Vui lòng kiểm tra lại đường truyền!");
		}
	}
}
