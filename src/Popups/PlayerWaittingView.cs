/*
 * Shows a popup list of waiting players. Awake registers a PlayerWaittingMediator under id 14 and
 * saves the title text, and OnDestroy removes that id. Through the mediator, ShowData builds the
 * first list, and OnAddPlayer and OnRemovePlayer then add or destroy single clones of the item
 * template under the grid. Each of these calls also rewrites the title with a player count.
 */
using UnityEngine;
using UnityEngine.UI;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;

public class PlayerWaittingView : PopupBase
{
    public GameObject waittingItem;
    public Transform gridWaitting;

    public Text txtTitle;
    string title = string.Empty;

	List<GameObject> playerWait = new List<GameObject> ();
	public override string uiName { get { return "ui_player_waitting_view"; } }

	void Awake()
	{
		MVC.entrance.gate.Gate.instance.registerMediator(new PlayerWaittingMediator(this, 14u));
		// Keeps the unmodified title so add and remove can rebuild "title(count)" instead of
		// appending to it.
		title = txtTitle.text;
	}

	public override void OnDestroy()
	{
		base.OnDestroy();
		MVC.entrance.gate.Gate.instance.removeMediator(14u);
	}
    public override void Start()
    {
        base.Start();
    }

    public void ShowData(List<IPlayer> playerViews)
    {
		foreach (var item in playerViews)
		{
			GameObject obj = Instantiate (waittingItem);
			obj.GetComponent<PlayerWaittingItem> ().SetData (item);
			obj.transform.SetParent (gridWaitting);
			obj.transform.localScale = Vector3.one;
			obj.SetActive (true);
			playerWait.Add (obj);
		}
        // Appends to the current text; for example, "Waiting" with 3 players becomes "Waiting
        // (3)". Later add and remove calls rebuild it from the saved title.
        txtTitle.text += " ("+ playerViews.Count+")";
    }

	public void OnAddPlayer(IPlayer player)
	{
		GameObject obj = Instantiate (waittingItem);
		obj.GetComponent<PlayerWaittingItem> ().SetData (player);
		obj.transform.SetParent (gridWaitting);
		obj.transform.localScale = Vector3.one;
		obj.SetActive (true);

		playerWait.Add (obj);
		txtTitle.text = title +"("+playerWait.Count +")";
	}

	public void OnRemovePlayer(IPlayer player)
	{
		GameObject playerRemove = null;
		// Matches by username. If several items match, the last one found is the only one removed.
		foreach (var item in playerWait)
		{
			if (item.GetComponent<PlayerWaittingItem> ().player.playerInfo.username == player.playerInfo.username) {
				playerRemove = item;
			}
		}
		if (playerRemove != null) {
			playerWait.Remove (playerRemove);
			Destroy (playerRemove);
		}
		// Runs even when no item matched, so the title is refreshed either way.
		txtTitle.text = title +"("+playerWait.Count +")";
	}
}
