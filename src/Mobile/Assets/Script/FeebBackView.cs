using UnityEngine;

public class FeebBackView : MonoBehaviour {

	// Use this for initialization
	void Awake() {
        Utility.ChangeFrontInObject(this.gameObject);
	}
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
