/*
 * Builds one tab of a leaderboard screen. SetData moves this item's tab button and content panel
 * under shared parents and wires the button to show. CreateTable then turns each sub-type entry
 * into a sub-tab, whose rows addContent fetches over HTTP and InitItem draws. Every tab holds the
 * same shared list, so show can hide each sibling's panel before revealing its own. Within a tab,
 * lstPanel and lstSubButton stay index-aligned so a sub-button can be paired with its panel.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using Newtonsoft.Json;
using System.Collections.Generic;
using System;
using Sfs2X.Entities.Variables;

public class TopTypeItem : MonoBehaviour
{
	public GameObject button;
	public GameObject content;

	public GameObject subTypeItem;
	public GameObject itemPrefab;

	public GameObject subTypeButtonParent;
	public GameObject topContentParent;

	public List<GameObject> lstPanel;
	public List<GameObject> lstSubButton;

	/// <summary>
	/// The shared list of all tabs, assigned by SetData; show walks it, so it must be set before
	/// any click arrives.
	/// </summary>
	List<TopTypeItem> lstTopType;

	// Use this for initialization
	void Start ()
	{
		content.SetActive (false);
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public void SetData (TopType type, GameObject typeParent, GameObject contentParent, List<TopTypeItem> lst)
	{
		button.transform.SetParent (typeParent.transform);
		button.transform.localScale = new Vector3 (1, 1, 1);
		button.GetComponent<TypeTopButton> ().SetData (type);
		Button btn = button.GetComponent<Button> ();
		// The lambda captures btn, but show ignores its argument and always acts on this.button.
		btn.onClick.AddListener (() => show (btn));

		content.transform.SetParent (contentParent.transform);
		content.transform.localPosition = new Vector3 (0, 0, 0);
		content.transform.localScale = new Vector3 (1, 1, 1);
		content.SetActive (false);

		lstTopType = lst;

		CreateTable (type);
	}

	/// <summary>
	/// Resets every tab to clickable and hidden, then shows only this tab's panel and disables its
	/// own button so it can't be picked again.
	/// </summary>
	public void show (Button btn)
	{
		for (int i = 0; i < lstTopType.Count; i++) {
			lstTopType [i].button.GetComponent<Button> ().interactable = true;
			lstTopType [i].content.SetActive (false);
		}
		this.button.GetComponent<Button> ().interactable = false;
		content.SetActive (true);
	}

	void CreateTable (TopType type)
	{
		int index = 0;
		// The wait indicator opens once per tab, but every addContent reply closes it, so the
		// first reply to arrive hides it while others may still be pending.
		if (type.subType.Count > 0)
			UIManager.Instance.showWaitting (string.Empty);
		foreach (Hashtable item in type.subType) {
			// The prefab only carries the parts: its button and content are reparented into the
			// shared parents before Destroy removes the leftover root at the end of the loop body.
			GameObject prefab = Instantiate (subTypeItem);
			SubTypeTopItem subItem = prefab.GetComponent<SubTypeTopItem> ();
			GameObject subButton = subItem.button;
			subButton.GetComponentInChildren<Text> ().text = item ["name"].ToString ();
			subButton.transform.SetParent (subTypeButtonParent.transform);
			subButton.transform.localScale = new Vector3 (1, 1, 1);
			subButton.GetComponent<Button> ().onClick.AddListener (() => SubButtonTypeClick (subItem));
			subItem.content.transform.SetParent (topContentParent.transform);
			subItem.content.transform.localScale = new Vector3 (1, 1, 1);
			subItem.content.transform.localPosition = new Vector3 (0, 0, 0);
			subItem.content.SetActive (false);

			addContent (item, subItem.container.transform);

			lstPanel.Add (subItem.content);
			lstSubButton.Add (subItem.button);

			SubTypeTopButton btn = subItem.button.GetComponent<SubTypeTopButton> ();

			// The first sub-tab starts selected and visible, and only the last one hides its
			// vachngan object; with three sub-types, only the third does.
			if (index == 0) {
				btn.Onclick (true);
				subItem.content.SetActive (true);
			}
			index++;
			if (index == type.subType.Count) {
				btn.vachngan.SetActive (false);
			}
			Destroy (prefab);
		}

	}



	/// <summary>
	/// Relies on lstPanel and lstSubButton sharing indices: the matching pair is shown and marked
	/// selected, and every other pair is hidden and unselected.
	/// </summary>
	void SubButtonTypeClick (SubTypeTopItem subItem)
	{
		for (int i = 0; i < lstSubButton.Count; i++) {
			if (subItem.button == lstSubButton [i]) {
				lstPanel [i].SetActive (true);
				SubTypeTopButton subType = lstSubButton [i].GetComponent<SubTypeTopButton> ();
				subType.Onclick (true);
			} else {
				lstPanel [i].SetActive (false);
				SubTypeTopButton subType = lstSubButton [i].GetComponent<SubTypeTopButton> ();
				subType.Onclick (false);
			}
		}
	}

	void addContent (Hashtable subType, Transform parent)
	{
		ServerWeb.HttpSimpleAuthentication (subType ["url"].ToString (), null, (bool isDone, WWW response, IDictionary json) => {
			UIManager.Instance.closeWaitting ();
			if (isDone) {
				// Rows are built only when the request finished and the status field reads "1";
				// any other reply leaves the panel empty.
				if (json [ServerWeb.STATUS].ToString () == "1") {
					// i counts only accepted rows, so skipped rows leave no gap: if the second of
					// three rows lacks a score, the other two get ranks 0 and 1.
					int i = 0;


					ArrayList list = (ArrayList)json ["data"];

					foreach (var item in list) {
						Hashtable users = (Hashtable)item;
						if (users != null && users ["username"] != null && users ["score"] != null && users ["avatar"] != null) {
							InitItem (parent, users ["username"].ToString (), Utility.Convert.Chip (users ["score"].ToString ()), users ["avatar"].ToString (), i);

							i++;
						}	
					}
				}
			}
		});
	}

	void InitItem (Transform _parent, string _userName, string _value, string _avatar, int index)
	{
		GameObject itemGameObject = Instantiate (itemPrefab);
		itemGameObject.transform.SetParent (_parent);
		itemGameObject.transform.localScale = new Vector3 (1, 1, 1);
		itemGameObject.transform.name = "Item";
		TopItem layoutItem = itemGameObject.GetComponent<TopItem> ();
		layoutItem.SetData (_userName, _value, _avatar, index);  

	}

}
