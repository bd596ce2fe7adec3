using UnityEngine;
using UnityEngine.EventSystems;
// Drag and drop
public class DragDrop : MonoBehaviour, IDragHandler, IDropHandler
{

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }



    public void OnDrop(PointerEventData eventData)
    {
        Debug.LogError(eventData);
    }

    public void OnDrag(PointerEventData eventData)
    {
    }
}
