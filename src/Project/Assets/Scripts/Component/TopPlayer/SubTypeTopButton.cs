/*
 * Shows or hides a top-list button's highlight image by changing only its alpha, and keeps the
 * selected state in a field.
 */
using UnityEngine;
using UnityEngine.UI;

public class SubTypeTopButton : MonoBehaviour {

    public Text txtName;
    public GameObject vachngan;
    public Image clicked;
    private bool isClicked = false;
	// Use this for initialization
	void Start () {
        // Onclick(true) may be called before Start, so a button already marked selected keeps its
        // highlight here.
        if (!isClicked)
        {
            Color temp = clicked.color;
            temp.a = 0;
            clicked.color = temp;
        }
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    public void Onclick(bool isClicked) {
        this.isClicked = isClicked;
        Color temp = clicked.color;
        if (isClicked)
        {
            temp.a = 255;
        }
        else {
            temp.a = 0;
        }
        clicked.color = temp;
    }
}
