/*
 * Shows a paged history table of Tai Xiu results in a popup. Start clones a hidden template to
 * make one numbered page button per 20 results, copies and reverses the manager's result list,
 * then shows page 1. Show reads the page number from a button's label, rebuilds the rows and moves
 * the disabled state to that button.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class LSTaiXiuView : PopupBase
{

	public GameObject itemPrefab;
	public GameObject content;
	public GameObject btnPage;
	public GameObject page;
	public Button btnFirst;
	public IList<Button> btns;
	public int currentPage = 0;
	public List<string[]> results;

	public int max = 20;

	public override string uiName {
		get {
			return "ui_history_taixiu";
		}
	}

	// Use this for initialization
	void Start() {
		base.Start();
		btns = new List<Button>();
        print(GamePlayBase<MiniGameTaiXiuManager>.Instance.results.Count);
		btnPage.SetActive(true);
		// With 45 results, (45 - 1) / 20 = 2, so three buttons are made; with none, -1 / 20 is 0
		// in integer division, so one button still appears.
		for (int i = 0; i <= (GamePlayBase<MiniGameTaiXiuManager>.Instance.results.Count - 1) / 20; i++) { 
			GameObject item = Instantiate(btnPage);
			item.transform.GetComponentInChildren<Text>().text = (i + 1) + "";
			item.transform.SetParent(page.transform);
			item.transform.localScale = new Vector3(1f, 1f, 1f);
			item.SetActive(true);
			btns.Add(item.GetComponent<Button>());
		}
		btnPage.SetActive(false);
		results = new List<string[]> (GamePlayBase<MiniGameTaiXiuManager>.Instance.results);
		// Only the copy is reversed; the manager's list keeps its order.
		results.Reverse();
		Show(btns[0]);

	}

	// Update is called once per frame
	void Update() {
	}

	public void Show(Button btn) {
		int page = System.Convert.ToInt32 ( btn.gameObject.transform.GetComponentInChildren<Text> ().text);
		// Clicking the page already shown does nothing.
		if (currentPage != page) {
            for (int i = content.transform.childCount - 1; i >= 0; i--) {
                var obj = content.transform.GetChild(i).gameObject;
                Destroy(obj);
			}
			btn.interactable = false;
			// Page 2 covers indices 20 to 39; indices past the end are skipped.
			for (int j = (page - 1) * (max); j < page * (max); j++) {
				if (j < results.Count) {
					var row = results[j];
					GameObject item = Instantiate(itemPrefab);
					BXHItem bxhitem = item.GetComponent<BXHItem>();
					// Even rows hide bg_transparent, so row backgrounds alternate.
					if (j % 2 == 0) {
						bxhitem.bg_transparent.SetActive(false);
					}
					for (int v = 0; v < bxhitem.lstText.Length; v++) {
						bxhitem.lstText[v].text = Utility.Convert.ChangeTextToCurrentMoney(row[v]);
					}
					item.transform.SetParent(content.transform);
					item.transform.localScale = new Vector3(1f, 1f, 1f);
				}

			}
			// currentPage is 0 before the first page is shown, so there is then no earlier button
			// to re-enable.
			if (currentPage > 0) {
				btns[(currentPage - 1)].interactable = true;
			}
			currentPage = page;
		}
	}
}
