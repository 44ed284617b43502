/*
 * Receives pointer-down events on its object but takes no action.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class NativeAdClickHandler : MonoBehaviour, IPointerDownHandler {

    public void OnPointerDown(PointerEventData eventData)
    {
    }
}
