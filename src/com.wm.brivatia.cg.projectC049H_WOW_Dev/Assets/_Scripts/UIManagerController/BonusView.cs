using UnityEngine;
using UnityEngine.UI;

public class BonusView : MonoBehaviour {

    void Awake()
    {
		Utility.ChangeFrontInObject (gameObject);
    }

	// Use this for initialization
	void Start () {
        
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
