/*
 * Shows a popup listing codes for each of the last seven days, filtered by a date dropdown and an
 * IP/XU currency toggle. Awake registers a mediator under PopupType.VIEW_CODE and OnDestroy
 * removes it. ShowData stores the received table, and ShowCode rebuilds the grid from it whenever
 * the date or currency changes, so ShowData must have run before either control fires.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;
using MVC.entrance.gate;

public class ViewCodeView : PopupBase
{
	public GameObject grid;
	public GameObject prfItem;
	public Text lblUsername;
	public Text lblMoney;
	public Text lblCountCode;
	public Text txtKetQuaXS;
	public Dropdown drdDate;
	public Button btnChangeCurrency;
	string currency = "IP";

	/// <summary>
	/// Keyed by "yyyy-MM-dd" date; each value is a Hashtable with an optional "result" and a
	/// "codes" table mapping currency to an ArrayList of codes.
	/// </summary>
	Hashtable lstData;
	/// <summary>
	/// Holds the DateTime behind each dropdown option in the same order, so an option index maps
	/// straight to a data key.
	/// </summary>
	ArrayList lstDate;
	void Awake()
	{
		Utility.ChangeFrontInObject (gameObject);
		Gate.instance.registerMediator (new ViewCodeMediator (this, (uint)PopupType.VIEW_CODE));
	}
	public override void OnDestroy ()
	{
		base.OnDestroy ();
		Gate.instance.removeMediator ((uint)PopupType.VIEW_CODE);
	}
	public override void Start ()
	{
		base.Start ();
		Gate.instance.sendNotification ((uint)MessageId.DOI_MAT_KHAU_RESPONSE);
		btnChangeCurrency.onClick.AddListener (delegate 
		{
			CheckCurrencies();	
		});

		if (Singleton<GameManager>.Instance.userInfo.fullName.Trim () != "")
		{
			lblUsername.text =  Singleton<GameManager>.Instance.userInfo.fullName;
		}
		else 
		{
			lblUsername.text = Singleton<GameManager>.Instance.userInfo.username;
		}

		drdDate.onValueChanged.AddListener (delegate {
			ShowCode(drdDate);
		});
		AddValueDropDow ();
	}
	void AddValueDropDow()
	{
		drdDate.options.Clear ();
		lstDate = new ArrayList ();
		for (int i = 0; i < 7; i++) 
		{
			// Index 0 is today, index 6 is six days back.
			DateTime time = DateTime.Now.AddDays (-i).Date;
			drdDate.options.Add (new Dropdown.OptionData (time.ToString("dd-MM-yyyy")));
			lstDate.Add (time);
		}
		// Dropdown raises onValueChanged only on a change, so stepping to 1 then 0 makes ShowCode
		// run for today.
		drdDate.value = 1;
		drdDate.value = 0;
	}
	public void ShowData(Hashtable lst)
	{
		lstData = lst;
	}
	void CheckCurrencies()
	{
		// Flips between "IP" and "XU"; the button's Image child is shown only while XU is
		// selected.
		if (currency.Equals ("IP")) 
		{
			currency = "XU";
			btnChangeCurrency.transform.FindChild ("Image").gameObject.SetActive (true);
		}
		else if (currency.Equals ("XU"))
		{
			currency = "IP";
			btnChangeCurrency.transform.FindChild ("Image").gameObject.SetActive (false);
		}
		ShowCode (drdDate);
	}
	void ShowCode(Dropdown target)
	{
		// Option labels read "dd-MM-yyyy" but data keys use "yyyy-MM-dd".
		string key = ((DateTime)lstDate [target.value]).ToString ("yyyy-MM-dd");
		for (int i=grid.transform.childCount-1; i >= 0; i--) 
		{
			GameObject child = grid.transform.GetChild(i).gameObject;
			Destroy(child);
		}
		if (lstData.ContainsKey (key) && lstData [key] != null) 
		{
			Hashtable data = (Hashtable)lstData [key];

			if(data.ContainsKey("result") && data["result"] != null)
			{
				txtKetQuaXS.text = data["result"].ToString();	
			}
			else
			{
				txtKetQuaXS.text = string.Empty;
			}

			if(data.ContainsKey("codes") && data["codes"] != null)
			{
				Hashtable lstCode = (data["codes"] as Hashtable);

				if (lstCode.ContainsKey (currency)) 
				{
					ArrayList currencyCodes = (lstCode [currency] as ArrayList);
					for (int i = 0; i < currencyCodes.Count ; i++) {
						GameObject item = Instantiate (prfItem);
						item.transform.SetParent (grid.transform);
						// Reset after parenting so the item keeps unit scale inside the grid.
						item.transform.localScale = new Vector3 (1, 1, 1);
						item.GetComponent<ViewCodeItem> ().SetData (i, currencyCodes [i].ToString());
					}
					lblCountCode.text = currencyCodes.Count.ToString ();
				}
				else 
				{
					lblCountCode.text = "0";
				}

			}
		}
		else
		{
			txtKetQuaXS.text = string.Empty;
			lblCountCode.text = "0";
			UIManager.Instance.ShowMessage ("Không có mã dự thưởng!");
		}
	}

	public override string uiName 
	{
		get { return "ui_popup_maduthuong";	}
	}
}
