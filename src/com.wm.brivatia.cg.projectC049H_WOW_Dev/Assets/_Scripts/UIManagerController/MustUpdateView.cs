/*
 * Wires the update button to open the update link held by SplashManager, logging the link first.
 */
using UnityEngine;
using UnityEngine.UI;

public class MustUpdateView : MonoBehaviour {

    public Button btnUpdate;

	void Start () {
        btnUpdate.onClick.AddListener(() => {
            Utility.ShowDebugLog("Calling link update:" + ManagerSingleton<SplashManager>.Instance.linkUpdate);
            Application.OpenURL(ManagerSingleton<SplashManager>.Instance.linkUpdate);
        });
	}
    
}
