/*
 * StampScale only holds a public multiplier. StampSelectionButton turns a press on a stamp button
 * into a selection when the pointer is dragged out above it. Pressing deselects any stamp in edit
 * mode and arms the button, releasing disarms it, and leaving while armed and high enough selects
 * the button.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class StampScale : MonoBehaviour
{

    #region variables/components/objects

    // The amount that the grid size will be multiplied by
    public float ScaleFactor;

    #endregion variables/components/objects
}

public class StampSelectionButton : MonoBehaviour, IPointerExitHandler, IPointerDownHandler, IPointerUpHandler
{
    #region variables/components/objects
    [SerializeField]
    private StampDrawer stampDrawer = null;

    private bool buttonTouched = false;
    #endregion variables/components/objects



    public void OnPointerDown(PointerEventData eventData)
    {
        Singleton<StampManager>.Instance.DeactivateStampEditMode();
        buttonTouched = true;
    }

    public void handleButtonSelected(bool selected)
    {
        if (selected)
            handleButtonSelected();
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        buttonTouched = false;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (buttonTouched)
        {

            // The threshold is half the rect height scaled by Screen.height/1000: a rect 200 high
            // on a 1920 px screen needs the pointer more than 192 px above the button's position.
            if (eventData.position.y > gameObject.transform.position.y + gameObject.GetComponent<RectTransform>().sizeDelta.y / 1000 * Screen.height / 2)
                handleButtonSelected();
        }
    }

    private void handleButtonSelected()
    {
        gameObject.GetComponent<UnityEngine.UI.Toggle>().isOn = true;
        Singleton<DrawerMain>.Instance.StampMotherTouched = true;
        stampDrawer.StampMother = gameObject;
        // Disarming stops a later exit from selecting again before the next press.
        buttonTouched = false;
    }
}
