/*
 * Shows each award as "number x ratio" in the text slot with the same index, so the list needs at
 * least as many slots as there are awards.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class WinSlostchip : MonoBehaviour 
{
	public List<Text> lstTextWin;
	public byte id = 0;

	public void Settex(ItemsInforModel textWin)
	{
		for (int i = 0; i < textWin.awards.Length; i++) 
		{
			string str = textWin.awards[i].number +" x "+textWin.awards[i].ratio; 
			lstTextWin[i].text = str;
		}
	}
}
