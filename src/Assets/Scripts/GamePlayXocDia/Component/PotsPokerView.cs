/*
 * Shows a pot's amount on screen: SetValuePot stores the pot id and amount, then writes the
 * amount, formatted by Utility.Convert.ChipToK, into the first Text found under this object.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class PotsPokerView : MonoBehaviour
{
    public byte id;
    public long money;
    public List<GameObject> lstChipPot = new List<GameObject>();

    void Awake()
    {
        Utility.ChangeFrontInObject(gameObject);
    }

    public void SetValuePot(byte _id, long _money)
    {
        id = _id;
        money = _money;

        gameObject.GetComponentInChildren<Text>().text = Utility.Convert.ChipToK(money);
    }
   
}
