/*
 * Deactivates its own GameObject when it receives a pointer click, hiding the element.
 */
using UnityEngine;
using UnityEngine.UI;
using Dordevel.UI;
using UnityEngine.EventSystems;

public class HideOnClick : MonoBehaviour, IPointerClickHandler{

    public void OnPointerClick(PointerEventData eventData)
    {
        gameObject.SetActive(false);
    }
}
