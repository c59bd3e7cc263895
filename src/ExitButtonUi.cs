/*
 * Clicking this element quits the application; Application.Quit has no effect inside the editor.
 */
using UnityEngine;

    public class ExitButtonUi : MonoBehaviour, UnityEngine.EventSystems.IPointerClickHandler
    {
        public void OnPointerClick(UnityEngine.EventSystems.PointerEventData eventData)
        {
            Application.Quit();
        }
    }
