/*
 * Keeps a static reference to the last instance to run Awake. It reorders cards in
 * Test.instance.lstCard when one card is dropped on another.
 */
using UnityEngine;
using System.Collections.Generic;
public class MyFirstEasytouch : MonoBehaviour
{
    public static MyFirstEasytouch instance;
    public List<GameObject> lstSelectCard = new List<GameObject>();
    float startPosition, endPosition;
    public bool enableDrag = false;
    public GameObject ObjPort;
 
    void Awake()
    {
        instance = this;     
    }

    /// <summary>
    /// Removes obj and reinserts it at the index objTo had before the removal. When only an
    /// ancestor carries an enabled CardTexture, it uses objTo's parent instead. With [A,B,C,D],
    /// moving A onto C gives [B,C,A,D], and moving D onto B gives [A,D,B,C].
    /// </summary>
    public void TranformCard(GameObject obj, GameObject objTo)
    {
        if (objTo.GetComponent<CardTexture>() != null && objTo.GetComponent<CardTexture>().enabled)
        {
            int index = Test.instance.lstCard.IndexOf(objTo);
            Test.instance.lstCard.Remove(obj);
            Test.instance.lstCard.Insert(index, obj);
           
        }
        else if (objTo.GetComponentInParent<CardTexture>() != null && objTo.GetComponentInParent<CardTexture>().enabled)
        {
            int index = Test.instance.lstCard.IndexOf(objTo.transform.parent.gameObject);
            Test.instance.lstCard.Remove(obj);
            Test.instance.lstCard.Insert(index, obj);
        }
       
    }
}
