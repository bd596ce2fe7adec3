using UnityEngine;

public class SubTypeTopItem : MonoBehaviour {

    public GameObject button;
    public GameObject content;
    public GameObject container;

   
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
