/*
 * Blocks other input through GeneralGlobalVariables.disableGUI while the scroll bar is pressed or
 * dragged.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ScrollBarDisableRotOfModel : MonoBehaviour, IPointerUpHandler, IPointerDownHandler, IBeginDragHandler, IEndDragHandler
{   

    public void OnBeginDrag(PointerEventData eventData)
    {
        GeneralGlobalVariables.disableGUI = true;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        GeneralGlobalVariables.disableGUI = false;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        GeneralGlobalVariables.disableGUI = true;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        // A release during a drag leaves the flag set, and OnEndDrag clears it.
        if (eventData.dragging == false)
        {
            GeneralGlobalVariables.disableGUI = false;
        }
    }


}
