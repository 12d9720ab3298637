/*
 * Moves a UI element with the pointer while dragged; with isButton set, its Button component is
 * switched off for the length of the drag.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UIDrag : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public bool isButton;

    public void OnBeginDrag(PointerEventData eventData)
    {
        if (isButton) gameObject.GetComponent<Button>().enabled = false;
    }
    public void OnDrag(PointerEventData eventData)
    {
        // Places the element's pivot at the pointer's screen position, with no offset from where
        // it was grabbed.
        transform.position = eventData.position;
    }
    public void OnEndDrag(PointerEventData eventData)
    {
        if (isButton) gameObject.GetComponent<Button>().enabled = true;
    }
}
