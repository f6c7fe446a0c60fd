using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Snapshot of one stamp's transform, size, flip and draw order, used to restore it on undo.
/// </summary>
public struct StampUndoStackObject
{
    public Vector3 position;
    public Vector3 containerScale;
    public Vector2 containerSize;
    public Vector3 flipXY;
    public float prevRotationZ;
    public int sortOrder;

    public StampUndoStackObject(Vector3 pPosition, Vector3 pContainerScale, Vector2 pContainerSize, Vector3 pFlipXY, float pPrevRotationZ, int pSortOrder)
    {
        position = pPosition;
        containerScale = pContainerScale;
        containerSize = pContainerSize;
        flipXY = pFlipXY;
        prevRotationZ = pPrevRotationZ;
        sortOrder = pSortOrder;
    }
}



/// <summary>
/// One placed stamp: handles dragging inside the colouring page border, rotate-and-resize through
/// its tool handles, flipping, deletion and undo snapshots, and keeps its on-screen size constant
/// under zoom.
/// </summary>
public class StampObject : MonoBehaviour
{
    #region variables/components/objects

    [SerializeField]
    private GameObject stampContainer = default;
    private RectTransform stampContainerRect = default;

    [SerializeField]
    private Image stampImage = default;
    public Image StampImage { get { return stampImage; } set { stampImage = value; } }

    [SerializeField]
    private GameObject toolSet = default;

    // To see if tool handles should be toggled (or, basically, if it's okay to interact with the handles!)
    private bool usingTool = false;
    [HideInInspector]
    public bool UsingTool { get { return usingTool; } private set { usingTool = value; } }

    [Header("Deselect animation parameters")]
    [SerializeField]
    private Vector2 punchAmount = new Vector2(0.1f, 0.1f);
    [SerializeField]
    private float punchDuration = 0.5f;
    [SerializeField]
    private int punchVibrato = 8;
    [SerializeField]
    private float punchElasticity = 0.5f;


    private bool flipXOnLoad = false;
    public float FlipX { get { return gameObject.transform.localScale.x; } }
    public bool FlipXOnLoad
    {
        get { return flipXOnLoad; }
        set { flipXOnLoad = value; }
    }

    private bool flipYOnLoad = false;
    public float FlipY { get { return gameObject.transform.localScale.y; } }
    public bool FlipYOnLoad
    {
        get { return flipYOnLoad; }
        set { flipYOnLoad = value; }
    }

    private Vector2 resizeDifference = Vector3.zero, rotationVector, loadedSizeDelta = Vector2.zero;
    public Vector2 LoadedSizeDelta
    {
        get { return loadedSizeDelta; }
        set { loadedSizeDelta = value; }
    }


    // Angle between the tool handle and center of the stamp
    private float toolAngle;

    // To clamp the stamp's size
    [Header("Stamp's size = Percentage of Screen.Height")]

    [Range(0.05F, 0.25F)]
    [SerializeField]
    private float minHeight;

    [Range(0.25F, 1.0F)]
    [SerializeField]
    private float maxHeight;
    private float temporaryWidth;
    public float TemporaryWidth { set { temporaryWidth = value; } }

    /// <summary>
    /// Left, bottom, right, top in screen pixels; it is recomputed from the zoom container in
    /// OnZoomContainerChanged.
    /// </summary>
    private Vector4 coloringPageBorder = new Vector4(1.0f, Screen.height * 0.33f, Screen.width, Screen.height);

    private Vector3 previousTouchPosition = Vector3.zero;
    private Vector3 previousTouchAndStampPositionDifference = Vector3.zero;
    private bool stillPlacingTheStampFromStampSelectionBar = true;
    #endregion variables/components/objects


    #region getters/setters
    /// <summary>
    /// Draw order is the container's sibling index, so setting it reorders the siblings under the
    /// parent.
    /// </summary>
    public int SortingOrder
    {
        get
        {
            return stampContainer.transform.GetSiblingIndex();
        }
        set
        {
            stampContainer.transform.SetSiblingIndex(value);
        }
    }

    private float currentWidth
    {
        get
        {
            return stampContainerRect.sizeDelta.x;
        }
        set
        {
            stampContainerRect.sizeDelta = new Vector2(value, value);
        }
    }

    private float zoomScale
    {
        get { return Singleton<ZoomContainer>.Instance.transform.localScale.x; }
    }

    private Vector2 zoomPosition
    {
        get { return Singleton<ZoomContainer>.Instance.transform.position; }
    }

    //Check if the mouse has moved compared to when the tool was clicked last
    private Vector2 clickDifference = Vector2.zero;
    private bool mouseMovedWhileUsingTool
    {
        // Compared with exact equality, so any sub-pixel move counts as movement.
        get { return resizeDifference != clickDifference; }
    }

    private bool mouseWithinResizeBoundaries
    {
        // The handle must stay between half the min and half the max size (scaled by zoom) from
        // the centre, since it sits about half a width from the middle.
        get { return resizeDifference.magnitude >= HalfVec2(minHeight).magnitude && resizeDifference.magnitude <= HalfVec2(maxHeight).magnitude; }
    }


    #endregion getters/setters


    #region methods
    void Start()
    {
        stampImage.alphaHitTestMinimumThreshold = 0.5F;
        // Turns the inspector fractions into pixels in place, so this must run exactly once per
        // instance.
        maxHeight = maxHeight * Screen.height;
        minHeight = minHeight * Screen.height;

        // Get stamp object's rect component

        stampContainerRect = stampContainer.GetComponent<RectTransform>();


        // Flip flags set before Start are applied here, after which the scale sign alone carries
        // the flip.
        if (flipXOnLoad)
            FlipOnXAxis();
        if (flipYOnLoad)
            FlipOnYAxis();

        // A zero LoadedSizeDelta marks a freshly placed stamp: it gets the default 10% width and a
        // create-undo entry, while loaded stamps skip both and leave placement mode.
        temporaryWidth = loadedSizeDelta == Vector2.zero ? Screen.height * 0.1f : loadedSizeDelta.x;
        OnZoomContainerChanged();
        if (loadedSizeDelta == Vector2.zero)
        {
            Singleton<DrawerMain>.Instance.addToUndoStack(new UndoStackObject(stampContainer, UndoAction.CreateObject));
        }
        else
            stillPlacingTheStampFromStampSelectionBar = false;
            
    }

    void Update()
    {
        // Resizes stamp
        if (usingTool)
        {
            // The handle angle offset is subtracted so the stamp keeps its rotation at the moment
            // of grabbing instead of snapping its x axis toward the cursor.
            rotationVector = Input.mousePosition - stampContainer.transform.position;

            // Rotate stamp around its center and make it point towards the mouse cursor
            stampContainerRect.eulerAngles = new Vector3(0, 0, Mathf.Atan2(rotationVector.y, rotationVector.x) * Mathf.Rad2Deg - toolAngle);

            // Resize stamp
            resizeDifference = GetVectorFromStampToMouse();

            if (mouseMovedWhileUsingTool && mouseWithinResizeBoundaries)
            {
                // Scales width by the ratio of current to previous handle distance, e.g. 100 px
                // wide with the handle going from 50 to 60 px gives 120 before dividing out zoom.
                temporaryWidth = resizeDifference.magnitude * currentWidth / clickDifference.magnitude / zoomScale;
                // Resets the reference so the next frame scales relative to this one, not the
                // initial click.
                clickDifference = resizeDifference;
            }

            OnZoomContainerChanged();
        }
    }

    private Vector2 HalfVec2(float pFloat)
    {
        float halfFloat = pFloat * zoomScale / 2;
        return new Vector2(halfFloat, halfFloat);
    }

    //gets the distance from the touch point to the stamp in screenCoordinate space
    private Vector2 GetVectorFromStampToMouse()
    {
        return Input.mousePosition - stampContainer.transform.position;
    }

    //Called externally with SetStampContainerPosition(pCurrentInputPosition), when user drags the stamp around
    public void SetStampContainerPosition(Vector3 pPosition)
    {
        stampContainer.transform.position = new Vector3(
            pPosition.x < coloringPageBorder.x ? coloringPageBorder.x : pPosition.x > coloringPageBorder.z ? coloringPageBorder.z : pPosition.x,
            pPosition.y < coloringPageBorder.y ? coloringPageBorder.y : pPosition.y > coloringPageBorder.w ? coloringPageBorder.w : pPosition.y,
            stampContainer.transform.position.z);
    }

    public void AddStampContainerPosition(Vector3 pVector)
    {
        // While the stamp is first being placed from the bar it follows the finger directly, with
        // no grab offset.
        if (stillPlacingTheStampFromStampSelectionBar)
        {
            SetStampContainerPosition(pVector);
            return;
        }

        //InputPositions are global (in the Screen)! but transform.position is local
        //we just wish to move the stamp container in the way the finger is moved
        //we do stuff pretty similar to this for the mandala line!

        //when drag is started:
        //we save the first touchposition
        //we save the offset (!!!) between this touchPosition and the stamp position
        if (previousTouchPosition == Vector3.zero)
        {
            previousTouchPosition = pVector;
            previousTouchAndStampPositionDifference = pVector - stampContainer.transform.position;
        }

        //in all following moves we just take the difference between the last touch and this touch
        //and then we add this value to the previous touch and also add the saved touchStamp offset
        if (previousTouchPosition == pVector)
            return;
        // Keeps the original grab offset between finger and stamp, so the stamp does not jump
        // under the finger.
        Vector3 pDifferenceVector = pVector - (stampContainer.transform.position + previousTouchAndStampPositionDifference);

        //when we reach the boundary we set the difference to the boundaries of the coloring page
        Vector3 transformPositionCopy = stampContainer.transform.position;
        // Below the page bottom the y move is pinned to the border instead of being dropped.
        pDifferenceVector.y = (pVector.y < coloringPageBorder.y) ? coloringPageBorder.y - transformPositionCopy.y : pDifferenceVector.y;
        SetStampContainerPosition(new Vector3(transformPositionCopy.x + pDifferenceVector.x, transformPositionCopy.y + pDifferenceVector.y, transformPositionCopy.z));
        previousTouchPosition = pVector;
    }

    // To activate editor mode 1. deactive active mode object 2. put this into active mode object
    //Called when the user clicks the stamp and enters edit mode of this stamp
    public void ActivateEditMode()
    {
        if (Singleton<DrawerMain>.Instance.ActiveDrawingMode != DrawingModes.stamp)
            return;

        // Snapshots the state before edits begin, but only when switching to this stamp, so
        // repeated taps don't stack entries.
        if (Singleton<StampManager>.Instance.StampInEditMode != this)
            CreateUndoStackObject();
        
        if (stillPlacingTheStampFromStampSelectionBar)
            stillPlacingTheStampFromStampSelectionBar = false;

        previousTouchPosition = Vector3.zero;


        // The touched stamp is drawn on top of the others.
        stampContainer.transform.SetAsLastSibling();

        Singleton<StampManager>.Instance.ActivateStampEditMode(this);

        Singleton<DrawerMain>.Instance.SetDragTarget(stampContainer);
        Singleton<DrawerMain>.Instance.BoolSaveNecessary = true;
    }

    public void ToggleToolSet(bool pBool)
    {
        toolSet.SetActive(pBool);

        // Hit testing by alpha is turned off while the tools are shown so transparent areas stay
        // grabbable; otherwise pixels below 0.5 alpha ignore clicks.
        stampImage.alphaHitTestMinimumThreshold = pBool ? 0f : 0.5F;
    }

    /// <summary>
    /// pAngle is the handle's angle from the stamp centre, subtracted while rotating in Update.
    /// </summary>
    public void OnClickStampEditTool(float pAngle)
    {
        clickDifference = GetVectorFromStampToMouse();
        toolAngle = pAngle;
        usingTool = true;
    }

    public void OnReleaseStampEditTool()
    {
        usingTool = false;
    }

    private void OnZoomContainerChanged()
    {
        // The allowed area is the full screen width and a third of the screen height above and
        // below the zoom centre, all scaled by zoom.
        coloringPageBorder.Set(zoomPosition.x - Screen.width * zoomScale / 2, zoomPosition.y - Screen.height * 0.33f * zoomScale, zoomPosition.x + Screen.width * zoomScale / 2, zoomPosition.y + Screen.height * 0.33f * zoomScale);

        float inversedScale = 1 / zoomScale;
        // Counter-scales against the zoom container so the stamp keeps its screen size, while the
        // width is clamped to the min and max pixel sizes.
        stampContainerRect.localScale = new Vector3(inversedScale, inversedScale, 1);
        currentWidth = Mathf.Clamp(temporaryWidth * zoomScale, minHeight *zoomScale, maxHeight* zoomScale);
    }

    void OnEnable()
    {
        Singleton<ZoomContainer>.Instance.OnZoomChanged += OnZoomContainerChanged;
    }

    void OnDisable()
    {
        Singleton<ZoomContainer>.Instance.OnZoomChanged -= OnZoomContainerChanged;
    }

    public void DoDeselectAnimation()
    {
        // Punches by the negative punchAmount fraction of current scale, so a brief shrink; scale
        // signs carry over, which keeps flips intact.
        Vector3 punch = new Vector3(transform.localScale.x * -punchAmount.x, transform.localScale.y * -punchAmount.y);
        transform.DOPunchScale(punch, punchDuration, punchVibrato, punchElasticity);
    }

    public void FlipOnXAxis()
    {
        Vector3 pScale = gameObject.transform.localScale;
        gameObject.transform.localScale = new Vector3(pScale.x * -1, pScale.y, pScale.z);
    }

    public void FlipOnYAxis()
    {
        Vector3 pScale = gameObject.transform.localScale;
        gameObject.transform.localScale = new Vector3(pScale.x, pScale.y * -1, pScale.z);
    }

    /// <summary>
    /// Deleting only hides the container so undo can bring it back.
    /// </summary>
    public void DeleteSelf()
    {
        Singleton<DrawerMain>.Instance.addToUndoStack(new UndoStackObject(stampContainer, UndoAction.RemoveStamp));
        stampContainer.SetActive(false);
    }

    public void CreateUndoStackObject()
    {
        StampUndoStackObject newUndoStampStack = new StampUndoStackObject(stampContainer.transform.position, stampContainerRect.localScale, new Vector2(currentWidth, currentWidth), gameObject.transform.localScale, stampContainerRect.eulerAngles.z, SortingOrder);

        Singleton<DrawerMain>.Instance.addToUndoStack(new UndoStackObject(stampContainer, UndoAction.ChangeStamp, newUndoStampStack));
    }

    #endregion methods

}
