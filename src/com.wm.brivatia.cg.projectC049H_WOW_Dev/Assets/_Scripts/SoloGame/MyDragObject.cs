/*
 * Makes a card UI element draggable depending on how long the pointer has been held. OnPointerDown
 * starts a coroutine that adds 1 to time every half second while click stays true; OnPointerUp
 * stops it and resets time and click. OnDrag reads that count. If the CardTexture component is
 * enabled, time is above 2 and Test.instance.lstSelectCard has at most one card, it moves this
 * object. Otherwise, once time is above 0.5, it lays out every selected card next to the mouse.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;

public class MyDragObject : MonoBehaviour,IPointerUpHandler,IPointerEnterHandler,IEventSystemHandler,IPointerDownHandler, IDragHandler, IBeginDragHandler, IEndDragHandler
{

    Vector3 startPosition = Vector3.zero;
    /// <summary>
    /// Counts half-second ticks, not seconds: a value of 3 means the pointer has been held at least
    /// 1.5 s.
    /// </summary>
    float time = 0;
    bool begindrag = false;
    bool click;
    public void OnBeginDrag(PointerEventData eventData)
    {
        // Saves the world position at drag start; OnEndDrag compares it with Input.mousePosition.
        startPosition = transform.position;
    }
    public void OnDrag(PointerEventData eventData)
    {    
        // Because time holds whole ticks, time > 2 needs three ticks (about 1.5 s held), while the
        // else branch's time > 0.5f needs just one tick (about 0.5 s).
        if (gameObject.GetComponent<CardTexture>().enabled && time >2 && Test.instance.lstSelectCard.Count <= 1)
        {          
            MyFirstEasytouch.instance.enableDrag = true;
            // Adds the pointer movement since the previous drag event, then SetAsLastSibling draws
            // the card above its siblings.
            transform.localPosition += (Vector3)eventData.delta;
            transform.SetAsLastSibling();           
		

        }
        else if(time > 0.5f)
        {
            for(var i = 0; i < Test.instance.lstSelectCard.Count; i++)
            {
                MyFirstEasytouch.instance.enableDrag = true;
                Test.instance.lstSelectCard[i].transform.SetSiblingIndex(i);
                // Spaces the selected cards 50 units apart, starting 120 left of and 70 below the
                // mouse. With the mouse at (500,300), card 0 goes to (380,230) and card 1 to
                // (430,230); sibling index i keeps the list order as the draw order.
                Test.instance.lstSelectCard[i].transform.localPosition = new Vector3(Input.mousePosition.x - 120 + i * 50, Input.mousePosition.y - 70, 0);
            }
        }
     
    }
    public void OnEndDrag(PointerEventData eventData)
    {
        MyFirstEasytouch.instance.gameObject.SetActive(true);
        if(startPosition.y > Input.mousePosition.y)
        {
        }
        if (startPosition.x == Input.mousePosition.x)
        {           
        }
        
        begindrag = false;
    }
    public void OnPointerEnter(PointerEventData eventData)
    {
        Utility.ShowErrorLog(gameObject.name);
        if (MyFirstEasytouch.instance.enableDrag)
        {
        }
        
        
    }
    public void OnPointerUp(PointerEventData eventData)
    {
        Utility.ShowErrorLog("add card");
        // StopAllCoroutines ends TinhTime at once; clearing click alone would end it only after
        // its current half-second wait.
        StopAllCoroutines();
        time = 0;
        click = false;    
    }

    public void OnPointerDown(PointerEventData eventData)
    {       
        click = true;
        StartCoroutine(TinhTime());
    }

    /// <summary>
    /// The first increment comes half a second after the press, and later ones follow every half
    /// second until click is cleared or the coroutine is stopped.
    /// </summary>
    IEnumerator TinhTime()
    {
        while (click){
            yield return new WaitForSeconds(0.5f);
            time++;
        }
    }

	
	
}
