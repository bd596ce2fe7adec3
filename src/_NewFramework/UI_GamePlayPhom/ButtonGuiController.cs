/*
 * Pulses a button without end: it snaps to 0.2 below the configured scale, grows back over 2
 * seconds, then starts again after 2.5 seconds, which leaves 0.5 seconds at full size between
 * pulses.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System;

public class ButtonGuiController : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
		EffectButton ();
	}

	// Update is called once per frame
	void Update () 
	{

	}

	void EffectButton()
	{
		// When the object is inactive at this check the loop ends, and nothing in this class
		// starts it again.
		if (!gameObject.activeSelf) {
			return;
		}
		gameObject.transform.localScale = new Vector3 (PhomUtils.SCALE_BUTTON_GUI - 0.2f, PhomUtils.SCALE_BUTTON_GUI - 0.2f, 0f);
		iTween.ScaleTo (gameObject, new Vector3 (PhomUtils.SCALE_BUTTON_GUI, PhomUtils.SCALE_BUTTON_GUI, 0f), 2f);
		StartCoroutine (DelayToHandle (2.5f, () => 
		{
			EffectButton ();
		}));
	}

	IEnumerator DelayToHandle(float dt ,Action onComplete)
	{
		yield return new WaitForSeconds (dt);
		onComplete ();
	}
}
