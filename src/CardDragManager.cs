/*
 * Lets a click fire a whole drag sequence for the selected slot's card. Pointer down on this
 * object blocks the shortcut and pointer up allows it again.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class CardDragManager : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public CardSlot selectedSlot;
    public bool cardDragAllowed;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if(selectedSlot != null)
        {
            // The begin, drag and end calls all run in the same frame, so one click completes the
            // card's drag handling.
            if (Input.GetMouseButtonDown(0) && selectedSlot.spawnedCard != null && cardDragAllowed)
            {
                selectedSlot.spawnedCard.beginDrag();
                selectedSlot.spawnedCard.onDrag();
                selectedSlot.spawnedCard.endDrag();
            }
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // A press that lands on this object itself turns the click shortcut off until the pointer
        // is released.
        cardDragAllowed = false;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        cardDragAllowed = true;
    }
}
