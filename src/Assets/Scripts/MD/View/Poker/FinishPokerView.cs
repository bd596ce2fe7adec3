/*
 * Shows a poker round's final result by tinting a money panel green, writing the formatted chip
 * amount on it and setting the result image's sprite.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class FinishPokerView : MonoBehaviour
{
    public GameObject objMoney;
    public GameObject objResult;

    Color colorBackground;

	void Awake ()
    {
        Utility.ChangeFrontInObject(gameObject);
	}
	
	void Start ()
    {
	    
	}

	void Update ()
    {
	
	}

    public void SetResult(long _money,Sprite _sprResult,bool _winner,bool isMy)
    {
        ColorUtility.TryParseHtmlString("#00FF00", out colorBackground);
        objMoney.GetComponent<Image>().color = colorBackground;
        // The text goes to the first Text component found on the money object or its children.
        objMoney.GetComponentInChildren<Text>().text = Utility.Convert.Chip(_money);
        objResult.GetComponent<Image>().sprite = _sprResult;
    }
}
