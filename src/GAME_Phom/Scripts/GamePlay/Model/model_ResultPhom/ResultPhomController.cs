/*
 * Fills a result panel with one instantiated row per summary entry. Each row gets the finish
 * action looked up by that entry's user name, plus a flag that is set only for the entry whose
 * rank equals the entry count. SetDataResult only adds rows, so ClearResult has to run first or
 * rows pile up. The OK button just hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResultPhomController : MonoBehaviour
{
    public GameObject grid;
    public GameObject itemPlayer;
    public Button btnOke;

    // Use this for initialization
    void Start ()
    {
        btnOke.onClick.AddListener(() => { OnButtonOke(); });
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    public void SetDataResult(ResultsPhomModel Data)
    {
        for (int i = 0; i < Data.summary.Length; i++)
        {
            SummaryResultPhomModel item = Data.summary[i];

            ActionFinishPhom actionPlayer = Data.GetActionWithName(item.userName);
            GameObject obj = Instantiate(itemPlayer);
            obj.transform.SetParent(grid.transform);
            // SetParent keeps world space by default, which can distort the row's local scale, so
            // the scale is reset to 1.
            obj.transform.localScale = new Vector3(1, 1, 1);

            // With four entries, only the rank-4 entry is passed true; ranks 1 to 3 are passed
            // false.
            if (item.rank != Data.summary.Length)
            {
                obj.GetComponent<ItemResultPhomController>().SetDataItem(item, actionPlayer, false);
            }
            else
            {
                obj.GetComponent<ItemResultPhomController>().SetDataItem(item, actionPlayer, true);
            }            
        }
    }   

    void OnButtonOke()
    {
        gameObject.SetActive(false);
    }

    public void ClearResult()
    {
        if (grid.transform.childCount <= 0)
        {
            return;
        }
        // Destroy is deferred to the end of the frame, so removing children while enumerating them
        // works, but childCount drops only after that.
        foreach (Transform item in grid.transform)
        {
            Destroy(item.gameObject);
        }
    }
}
