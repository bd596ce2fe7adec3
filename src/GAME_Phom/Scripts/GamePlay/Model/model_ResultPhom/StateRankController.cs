/*
 * Animates a rank badge. From Start, the background spins without end. SetTextHang shows the label
 * on a green-grey background and pops its scale from 0.5 to 1.1 and then back to 1. ActiveHangNhat
 * tints the background and the label yellow, but leaves the text and scale as they are.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class StateRankController : MonoBehaviour
{
    public Image imgBG;
    public Image imgNgang;
    public Text lbHang;

    // Use this for initialization
    void Start ()
    {
        RotateBG();
    }

    // Update is called once per frame
    void Update () {
		
	}

    public void SetTextHang(string str)
    {
        lbHang.gameObject.SetActive(true);
        imgBG.gameObject.SetActive(true);
        lbHang.text = str;
        imgBG.GetComponent<Image>().color = new Color(0.35686275f, 0.47843137f, 0.4f);
        lbHang.GetComponent<Text>().color = Color.white;
        lbHang.transform.localScale = new Vector3(0.5f, 0.5f);
        iTween.ScaleTo(lbHang.gameObject, new Vector3(1.1f, 1.1f, 1f),1);
        // The one-second wait matches the first tween's one-second duration, so the settle to
        // scale 1 begins as the grow ends.
        StartCoroutine(DelayToHandle(1, () => { iTween.ScaleTo(lbHang.gameObject, Vector3.one, 0.5f); }));
    }

    /// <summary>
    /// Each call adds 0.5 degrees on z over 0.001 seconds, and oncomplete then calls RotateBG again
    /// on this object, so the spin keeps going. The null check ends the loop once imgBG is missing
    /// or destroyed.
    /// </summary>
    public void RotateBG()
    {
        if (!imgBG)
        {
            return;
        }
        iTween.RotateAdd(imgBG.gameObject, iTween.Hash(
                            "z", 0.5f,
                            "time", 0.001f,
                            "oncomplete", "RotateBG",
                            "oncompletetarget", this.gameObject
                            ));
    }

    public void ActiveHangNhat()
    {
        lbHang.gameObject.SetActive(true);
        imgBG.gameObject.SetActive(true);
        imgBG.GetComponent<Image>().color = Color.yellow;
        lbHang.GetComponent<Text>().color = Color.yellow;
    }

    /// <summary>
    /// WaitForSeconds uses scaled time. If this object is disabled during the wait, the coroutine
    /// stops and onComplete never runs.
    /// </summary>
    public IEnumerator DelayToHandle(float dt, Action onComplete)
    {
        yield return new WaitForSeconds(dt);
        onComplete();
    }
}
