/*
 * Entering the pointer over this object makes it the EventSystem's selected object, so hovering
 * selects it.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ButtonEvent : MonoBehaviour, IPointerEnterHandler
{
    void Start(){
        
    }

    void Update(){
        
    }

    public void OnPointerEnter(PointerEventData eventData){
        EventSystem.current.SetSelectedGameObject(this.gameObject);
    }
}
