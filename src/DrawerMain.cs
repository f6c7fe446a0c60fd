using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

// Handles all drawings on canvas independing by type of line etc
public class DrawerMain : Singleton<DrawerMain> {

    // Instance of active drawing class, i.e. solidLine to draw normal unform line
    private IDrawer activeDrawer;
    private IDrawer prevDrawer;

    // Instances of Drawing classes used for drawing with different pencils
    private IDrawer drawerSolidLine;
    private IDrawer drawerStampLine;
    private IDrawer drawerFloodfill;
    private IDrawer drawerEraserLine;

    // variable to store mouse/touch position
    private Vector3 touchPosition;

    // variable to store the current color chosed by user to draw with
    private Color curColor;
    private Color realCurColor;

    // holds all background drawings loaded by user to colorize
    [SerializeField]
    private GameObject loadedDrawingGameObject;

    // true/false if user is allowed to draw
    private bool drawingEnabled = false;

    // stores true if a valid drawing (>1 dot) has been done. Used to know if there is something to save
    [SerializeField] private bool boolSaveNecessary;

    // variables to represent the current state of the drawing system
    // alreadyVibrated - if bool: vibration at drawing slide value has already been performed
    // boolDrawing - currently drawing?
    // boolDragging - used to drag objects around
    // boolBeginFired - for initial touch and first touch event
    // boolBeginDrawn - for initial touch and drawn begin stroke. 
    // boolBeginOverGui - if user pressed on top of GUI at begin - cancel drawing therefore
    private bool alreadyVibrated = false;
    private bool boolDrawing;
    private bool boolDragging;
    private bool boolBeginFired;
    private bool boolBeginDrawn;
    private bool boolBeginOverGui;

    // used to distinguish between zooming and drawing actions. 
    private bool handlingSingleFingerDrawing = false;
    private bool handlingMultipleFingerInput = false;
    private bool handlingSingleFingerDrag = false;

    // used for scrolling of bars
    private GameObject dragTarget;


    // Used to prevent stamp's mother from drawing with drawer main
    [SerializeField]
    private bool stampMotherTouched;

    // set to true if stamp edit mode is disabled due to user action, to prevent stamp creation
    private bool disabledStampEditModeDuringTouch = false;


    private Vector3 touchBeginPosition;
    private Vector3 dragBeginPosition;
    private float timeStartTouch;
    private float timeSinceStartTouch;
    private float distance;
    private float momentFirstTouch;

    private const float tresholdMultiTouch = 0.3f;

    [SerializeField]
    private GameObject floodfillButton;

    private DrawingModes activeDrawingMode;
    public Color CurColor
    {
        get { return curColor; }
    }

    public bool DrawingEnabled
    {
        set { drawingEnabled = value; }
    }

    private bool boolCanvasClear = true;
    public bool BoolCanvasClear
    {
        get { return boolCanvasClear; }
        set { boolCanvasClear = value; }
    }

    public bool BoolSaveNecessary
    {
        get { return boolSaveNecessary; }
        set { boolSaveNecessary = value; }
    }

    private Dictionary<string, int> sortingOrder = new Dictionary<string, int>();
    public Dictionary<string, int> SortingOrder
    {
        get { return sortingOrder; }
        set { sortingOrder = value; }
    }

    public GameObject DragTarget
    {
        get { return dragTarget; }
        set { dragTarget = value; }
    }

    public bool StampMotherTouched
    {
        set { stampMotherTouched = value; }
    }

    [SerializeField]
    private Image[] coloredImages = new Image[12];

    // Stack of UndoStackObject to track done drawings
    private Stack<UndoStackObject> undoStack = new Stack<UndoStackObject>();

    public DrawingModes ActiveDrawingMode
    {
        get { return activeDrawingMode; }
    }

    /// <summary>
    /// Loads drawing tools during awake method to ensure that getdrawer commands in start method
    /// work successfull
    /// </summary>
    void Awake()
    {
        drawerSolidLine = GameObject.Find("lineDrawerObject").GetComponent<LineDrawer>();
        drawerSolidLine.SortingLayer = "Background";

        drawerStampLine = GameObject.Find("stampDrawerObject").GetComponent<StampDrawer>();
        drawerStampLine.SortingLayer = "Stamps";
       
        drawerFloodfill = GameObject.Find("fillDrawerObject").GetComponent<FillDrawer>();
        drawerFloodfill.SortingLayer = "Background";

        drawerEraserLine = GameObject.Find("eraserDrawerObject").GetComponent<EraserDrawer>();
        drawerEraserLine.SortingLayer = "Background";
    }

    // Use this for initialization
    void Start()
    {

        activeDrawer = drawerSolidLine;
        prevDrawer = drawerSolidLine;
        activeDrawingMode = DrawingModes.line;

        drawerFloodfill.AppStart();
        drawerStampLine.AppStart();
        drawerSolidLine.AppStart();
        drawerEraserLine.AppStart();



    }

    // Update is called once per frame
    void Update()
    {
        // A single-finger drag that slides below the canvas still has to end on release; otherwise
        // the drag flags would stay set.
        if (Input.mousePosition.y < CanvasBackground.Instance.CanvasMinY && handlingSingleFingerDrag)
        {
            if (Input.touchCount == 0 && !Input.GetMouseButton(0))
            {
                handleEndTouch();
            }

            return;
        }

        // Touches below the canvas are ignored unless a drawing or multi-finger gesture is already
        // running, so strokes can leave the canvas area without breaking.
        if (!drawingEnabled || (Input.mousePosition.y < CanvasBackground.Instance.CanvasMinY && !handlingSingleFingerDrawing && !handlingMultipleFingerInput)
            ||  StampManager.Instance.IsStampInEditMode && StampManager.Instance.StampInEditMode.UsingTool) //special edge case: don't do any drawing action outside drawing canvas region
        {
            return;
        }

        //check if user used 2 finger for scrolling
        if (Input.touchCount > 1 && !handlingSingleFingerDrawing && !handlingSingleFingerDrag)
        {         

            if (!handlingMultipleFingerInput)
            {
                // The first multi-touch frame records the start values; later frames zoom relative
                // to them.
                ZoomContainer.Instance.Zooming = true;
                ZoomContainer.Instance.SetStartMultitouchValues(Input.GetTouch(0).position, Input.GetTouch(1).position);
                StampManager.Instance.DeactivateStampEditMode();
            }
            else
            {
                ZoomContainer.Instance.Zoom(Input.GetTouch(0).position, Input.GetTouch(1).position);
            }

           

            handlingMultipleFingerInput = true;
            
        }

        // Handle two finger scoll during single tap gestures
        else
        {
            // A second finger within tresholdMultiTouch seconds of the first turns the gesture
            // into a zoom and drops the half-started stroke or drag.
            if (Input.touchCount > 1 &&
                (handlingSingleFingerDrawing || handlingSingleFingerDrag) &&
                ( Time.realtimeSinceStartup - momentFirstTouch < tresholdMultiTouch))
            {
                ZoomContainer.Instance.Zooming = true;
                ZoomContainer.Instance.SetStartMultitouchValues(Input.GetTouch(0).position, Input.GetTouch(1).position);
                ZoomContainer.Instance.Zoom(Input.GetTouch(0).position, Input.GetTouch(1).position);
                StampManager.Instance.DeactivateStampEditMode();


                if (handlingSingleFingerDrawing)
                {
                    if (boolBeginDrawn)
                    {
                        cancelCurrentDrawingAction();
                    }
                    else if (boolDragging)
                    {
                        cancelCurrentDraggingAction();
                    }
                   
                }
            
                handlingMultipleFingerInput = true;
                handlingSingleFingerDrawing = false;
                handlingSingleFingerDrag = false;
                // Returns early so this frame's single-finger handling cannot start a stroke for
                // the touch that just became a zoom.
                return;
            }


            #region "Handle Single Finger Draw, Stamp Drag and Stamp Draw, if user pressed down"
            /// Handle Single Finger Draw
            if ((Input.touchCount == 1 || Input.GetMouseButton(0)) && 

                // is in floodfill and therefore has allways to scroll
                (!handlingMultipleFingerInput && (activeDrawer == drawerFloodfill) && distance > Screen.height / 80) ||

                 // is in line drawing mode, but first touch was from a drag and therefore needs to be zoomed
                 ((activeDrawer == drawerSolidLine) && distance < Screen.height / 80 && timeSinceStartTouch > tresholdMultiTouch ||

                 // is in drawing stamp mode, then zoom only if was not clicked on existing drawing
                 (activeDrawer == drawerStampLine) && distance > Screen.height / 80 && !boolDragging && !stampMotherTouched))
            {
                // The start position is set only on the first drag frame; resetting it every frame
                // would stop the pan from moving.
                if (!handlingSingleFingerDrag)
                {
                    if (Input.touchCount >= 1)
                    {
                        ZoomContainer.Instance.SetStartDragingPosition(Input.GetTouch(0).position);
                    }
                    else
                    {
                        ZoomContainer.Instance.SetStartDragingPosition(Input.mousePosition);
                    }
                }

                if (Input.touchCount >= 1)
                {
                    ZoomContainer.Instance.HandleSingleFingerDraging(Input.GetTouch(0).position);
                }
                else
                {
                    ZoomContainer.Instance.HandleSingleFingerDraging(Input.mousePosition);
                }

               
                // A stroke already begun when the gesture becomes a pan is cancelled, so no line
                // is left from the panning finger.
                if (handlingSingleFingerDrawing)
                {
                    if (boolBeginDrawn)
                    {
                        cancelCurrentDrawingAction();
                    }
                    else if (boolDragging)
                    {
                        cancelCurrentDraggingAction();
                    }

                    handlingSingleFingerDrawing = false;
                }

                handlingMultipleFingerInput = false;
                handlingSingleFingerDrawing = false;
                handlingSingleFingerDrag = true;

                // Restarts the multi-touch window so a second finger added soon after the pan
                // starts still switches to zoom.
                momentFirstTouch = Time.realtimeSinceStartup;
            }
            else if (Input.touchCount == 1 || Input.GetMouseButton(0) || Input.GetMouseButtonUp(0))
            {
                if (!handlingMultipleFingerInput && !handlingSingleFingerDrag)
                {
                    /// Handle Single Finger Draw and Stamp Drawing and Stamp Dragging
                    if (Input.touchCount >= 1)
                    {
                        handleDrawingAction(Input.GetTouch(0).position, Input.GetMouseButtonDown(0), Input.GetMouseButton(0), Input.GetMouseButtonUp(0));
                    }
                    else
                    {
                        handleDrawingAction(Input.mousePosition, Input.GetMouseButtonDown(0), Input.GetMouseButton(0), Input.GetMouseButtonUp(0));
                    }
                    // momentFirstTouch is set only on the first drawing frame, so the zoom window
                    // counts from the touch start.
                    if(!handlingSingleFingerDrawing)
                    {
                        momentFirstTouch = Time.realtimeSinceStartup;
                    }
                    handlingSingleFingerDrawing = true;
                    handlingMultipleFingerInput = false;
                   
                }

                
            }
            #endregion
            }

        //set scrolling to false if no single or no multi touch is detected
        if (handlingSingleFingerDrag || handlingSingleFingerDrawing || handlingMultipleFingerInput)
        {
            // Every gesture state is reset only once all fingers and the mouse button are
            // released.
            if (Input.touchCount == 0 && !Input.GetMouseButton(0))
            {
                handleEndTouch();
            }
        }
        

    }

    /// <summary>
    /// Resets all gesture, stroke and stamp-touch flags so the next touch starts clean. Per-stroke
    /// flags such as boolBeginDrawn are cleared elsewhere.
    /// </summary>
    void handleEndTouch()
    {
        handlingSingleFingerDrawing = false;
        handlingMultipleFingerInput = false;
        handlingSingleFingerDrag = false;
        disabledStampEditModeDuringTouch = false;
        boolDrawing = false;
        boolDragging = false;
        boolBeginFired = false;

        distance = 0;
        timeSinceStartTouch = 0;
        timeStartTouch = 0;

        ZoomContainer.Instance.Zooming = false;
       
        DragTarget = null;
        stampMotherTouched = false;
        disabledStampEditModeDuringTouch = false;
    }
    void handleDrawingAction(Vector3 touchPosition, bool mouseDown, bool mouseMoved, bool MouseUp)
    {

        #region Only if one mouse button or single touch are active

        //if no touch, leave
        if (!mouseDown && !mouseMoved && !MouseUp)
        {
            return;
        }
        #endregion


        #region Stamp drawing
        if (activeDrawer == drawerStampLine)
        {
            handleStampAction(touchPosition, mouseDown, mouseMoved, MouseUp);
            return;
        }
        #endregion


        #region Kind of touch - solid or dotted line drawing

        // Distance and time since the touch began are measured only until drawing or dragging
        // begins; after that they keep their last values for later threshold checks.
        if (boolBeginFired && !boolDrawing && !boolDragging)
        {
            distance = (touchBeginPosition - touchPosition).magnitude;
            timeSinceStartTouch = Time.realtimeSinceStartup - timeStartTouch;
        }

        // A touch becomes a stroke only after moving more than height/80 and only if it did not
        // begin over the UI.
        if (distance > Screen.height/80 && !boolBeginOverGui)
        {
            boolDrawing = true;
            boolBeginOverGui = false;
        }
        #endregion


        #region Zoom or Drawing activation
        if (mouseDown && touchPosition.y > CanvasBackground.Instance.CanvasMinY)
        {
            timeStartTouch = Time.realtimeSinceStartup;

            boolBeginFired = true;

            touchBeginPosition = touchPosition;

            // The UI check is made only at touch start; a stroke that begins on the UI never
            // draws, even if it later moves onto the canvas.
            boolBeginOverGui = RaycastGameUI();

            if (!boolBeginOverGui)
            {
                // There is some sense in deactivating the show extnend bar here, but not if the extend bar is shown
                // at the moment of handling the touch. Maybe the user only wants to close the bar.
                ShowExtendBar.Instance.SetShown(false);
            }

        }
        #endregion


        #region Drawig begin, Drawing move and Drawingfinish
        if (mouseMoved && boolDrawing)
        {

            if (!boolBeginDrawn)
            {
                // Each new stroke takes the current sorting order of its layer and then raises it,
                // so later strokes render above earlier ones.
                activeDrawer.DrawBegin(touchBeginPosition, SortingOrder[activeDrawer.SortingLayer]);
                SortingOrder[activeDrawer.SortingLayer]++;
                boolBeginDrawn = true;
            }
            activeDrawer.DrawMove(touchPosition);
        }

        if (MouseUp)
        {
            if (boolBeginFired && !boolBeginOverGui)
            {

                // A tap with no movement still draws: begin at the touch point, then end, so one
                // dot is placed.
                if (!boolBeginDrawn)
                {
                    activeDrawer.DrawBegin(touchBeginPosition, SortingOrder[activeDrawer.SortingLayer]);
                    SortingOrder[activeDrawer.SortingLayer]++;
                }

                activeDrawer.DrawEnd();
                boolCanvasClear = false;
                boolSaveNecessary = true;
            }


            boolDrawing = false;
            boolBeginFired = false;
            boolDragging = false;
            boolBeginDrawn = false;
            stampMotherTouched = false;
            DragTarget = null;


            if(!boolBeginOverGui)
            {
                MainColorBarController.Instance.RebuildColorBar();
            }
            // The colour is added to history only once per colour, and only after a stroke that
            // did not start on the UI.
            if(SettingsTheme.IsSimpleTheme && !ComplexColorbar.Instance.ColorAlreadyAddedToHistory && !boolBeginOverGui)
            {
                    ComplexColorbar.Instance.AddColorToHystory(curColor);
            }

        }
        #endregion

    }

    void handleStampAction(Vector3 touchPosition, bool mouseDown, bool mouseMoved, bool MouseUp)
    {
        #region Deactivate stamp edit mode and set positions if user clicked single
        if (mouseDown)
        {
            touchBeginPosition = touchPosition;
            // A touch on empty space while a stamp is in edit mode only closes edit mode; the flag
            // then blocks placing a new stamp on release.
            if (DragTarget == null && StampManager.Instance.IsStampInEditMode)
            {
                StampManager.Instance.DeactivateStampEditMode();
                disabledStampEditModeDuringTouch = true;
            }
        }

        else if (mouseMoved)
        {

            distance = (touchBeginPosition - touchPosition).magnitude;

            #region Drag stamp around if selected in stamp edit mode
            if (DragTarget != null)
            {
                StampManager.Instance.AddPosition(touchPosition);
                boolDragging = true;
            }
            #endregion

            #region Draw new stamp if clicked somewhere on drawing area (and was not overgui), else zoom
            else
            {
                // During a move a new stamp is drawn only when the stamp source was touched and
                // the pointer is not over the UI.
                if (!RaycastGameUI() && stampMotherTouched)
                {
                    activeDrawer.DrawBegin(touchPosition, 1);
                    boolDrawing = true;
                    boolCanvasClear = false;
                    boolSaveNecessary = true;
                }
            }
            #endregion
        }
        else if(MouseUp)
        {
            // Draw a single stamp with one touch position - only if no touch was overgui, no stamp-editmode was active,
            // there were no multiple fingers used, no drag action done and distance elation is low
            if(!StampManager.Instance.IsStampInEditMode && !boolDrawing && !boolDragging && !handlingMultipleFingerInput &&
                !handlingSingleFingerDrag && !disabledStampEditModeDuringTouch && !RaycastGameUI()&& distance < Screen.height / 80)
            {
                activeDrawer.DrawBegin(touchPosition, 1);

                boolCanvasClear = false;
                boolSaveNecessary = true;
            }
            handleEndTouch();
        }
        #endregion
    }

    /// <summary>
    /// Uses the mouse position even for touches; it counts as a UI hit only when the topmost hit is
    /// on the "UI" layer.
    /// </summary>
    public bool RaycastGameUI()
    {
        //check if we clicked UI and return if positive
        PointerEventData pointerData = new PointerEventData(EventSystem.current);
        pointerData.position = Input.mousePosition;
        List<RaycastResult> results = new List<RaycastResult>();
        EventSystem.current.RaycastAll(pointerData, results);

        if (results.Count > 0)
        {
            if (results[0].gameObject.layer == LayerMask.NameToLayer("UI"))
            {
                results.Clear();
                return true;
            }
        }

        return false;
    }

    void cancelCurrentDrawingAction()
    {
        activeDrawer.CancelCurrentDrawingAction();
        // A cancelled stroke takes back the undo entry it pushed when it began; a fill pushes none
        // before its touch ends.
        if (activeDrawer != drawerFloodfill)
            undoStack.Pop();

        boolDrawing = false;
        boolBeginFired = false;
        boolDragging = false;
        boolBeginDrawn = false;
        stampMotherTouched = false;
        DragTarget = null;
    }

    /// <summary>
    /// Unlike cancelling a drawing, this leaves boolDrawing and boolBeginDrawn unchanged.
    /// </summary>
    void cancelCurrentDraggingAction()
    {
        boolBeginFired = false;
        boolDragging = false;
        stampMotherTouched = false;
        DragTarget = null;
    }


    // Set a specific object to be used as drag target for drag and drop interface, i.e. scrolling bars etc
    public void SetDragTarget(GameObject target)
    {
        dragTarget = target;
    }

    #region Clear UI

    // Shows clear dialog to request if user really wants to clear drawing
    public void askClear()
    {
        if(!boolCanvasClear)
        {
            StampManager.Instance.DeactivateStampEditMode();
            PopupManager.instance.ShowClearPopup(true);
        }
    }

    // Clears the drawing
    public void ClearCanvas()
    {
        ClearObjects();
        loadedDrawingGameObject.SetActive(false);
        ZoomContainer.Instance.ResetZoom();
        if(SettingsTheme.IsSimpleTheme)
        {
            MainColorBarController.Instance.ResetColorBar();
        }
         
    }

    //  Deletes all (drawn) Prefab-GameObjects on the canvas
    private void ClearObjects()
    {
        drawerFloodfill.ClearObjects();
        drawerSolidLine.ClearObjects();
        drawerStampLine.ClearObjects();
        drawerEraserLine.ClearObjects();
        MandalaCreator.Instance.ClearObjects();

        // Undo stack refernes the deleted game objects, so it has to be deleted too
        clearUndoStack();

        // Set initial sorting order (behind line drawings)
        SortingOrder["Background"] = 0;
        SortingOrder["Stamps"] = 0;

        boolCanvasClear = true;
        boolSaveNecessary = false;

        // Force garbage collection - otherwise memory increases every clear event by some MB due to texture loading
        StartCoroutine(GarbageCollectOnNextFrame());

		
	}

	/// <summary>
	/// Otherwise GC seems to burst MB,weird, but maybe related to texture assets might be loaded multiple times 
	/// while destroying and finishing queue asynchronously
	/// </summary>
	private IEnumerator GarbageCollectOnNextFrame()
	{
		// Waits one frame so the objects destroyed above are gone before assets are unloaded and
		// memory is collected.
		yield return 1;
		Resources.UnloadUnusedAssets();
		System.GC.Collect ();
	}
    #endregion

    #region Methods for changing drawing tools
    public void SetFloodfillEnabled(bool status)
    {
        if (status)
        {
            floodfillButton.SetActive(true);
        }
        else
        {
            floodfillButton.SetActive(false);

            // If fill is turned off while it is the active tool, the line tool is selected so no
            // hidden tool stays active.
            if(activeDrawer == drawerFloodfill)
            {
                WindowManager.instance.ActivateDrawingToolButton("Line", false);
            }
            ShowExtendBar.Instance.SetShown(false);
        }
    }

    public void ChangeDrawingModeToFill(bool on)
    {
        if (on)
        {
            StampManager.Instance.DeactivateStampEditMode();

            activeDrawingMode = DrawingModes.fill;
            activeDrawer = drawerFloodfill;
            activeDrawer.ActivateDrawer();
            // prevDrawer records only line or fill, because it tells which tool to return to after
            // the eraser.
            prevDrawer = drawerFloodfill;
            MainColorBarController.Instance.ActivateRainbowTool(false);

            ShowExtendBar.Instance.SetShown(false);
            System.GC.Collect();
            MainColorBarController.Instance.RebuildColorBar();
        }
    }

    public void ChangeDrawingModeToStamp(bool on)
    {
        if (on)
        {
           
			activeDrawingMode = DrawingModes.stamp; 
            activeDrawer = drawerStampLine;
            activeDrawer.ActivateDrawer();

            StartCoroutine(WindowManager.instance.ShowStampScrollExample());
            System.GC.Collect();
        }
    }

    public void ChangeDrawingModeToLine(bool on)
    {
        if (on)
        {
            StampManager.Instance.DeactivateStampEditMode();

            activeDrawingMode = DrawingModes.line;
            activeDrawer = drawerSolidLine;
            activeDrawer.ActivateDrawer();
            prevDrawer = drawerSolidLine;
            MainColorBarController.Instance.RebuildColorBar();
            MainColorBarController.Instance.ActivateRainbowTool(true);
            System.GC.Collect();
            
        }
    }

    public void ChangeDrawingModeToEraser(bool on)
    {
        if (on)
        {
            activeDrawingMode = DrawingModes.erase;
            activeDrawer = drawerEraserLine;
            activeDrawer.ActivateDrawer();
            ShowExtendBar.Instance.SetShown(false);
            System.GC.Collect();
        }
    }

    // Mandala Creation mode. drawing/mirror pencil drawer is used in combination with eraser to
    // handle mandala creator interactions during creation phase of modes
    public void ChangeDrawingModeToMandalaCreator(bool on)
    {
        if (on)
        {
            // Mandala creator mode is reported as erase, while the tool it uses comes from
            // MandalaCreator.
            activeDrawingMode = DrawingModes.erase;
            activeDrawer = MandalaCreator.Instance.ActiveCreatorDrawingTool;
            activeDrawer.ActivateDrawer();
            ShowExtendBar.Instance.SetShown(false);
            System.GC.Collect();
        }
    }
    #endregion

    #region Methods for changing color UI

    // Changes the cur color, if possible (simple) or if not - i.e. in complex menu
    public void ChangeCurColor(Color newColor)
    {
      
        curColor = newColor;
        changeColorFollowUp();
    }

    public void ChangeCurColor(GameObject newColorObject)
    {
        curColor = newColorObject.GetComponent<Image>().color;
        changeColorFollowUp();
    }


    // Things to do after color was changed - i.e. in every method that changes color, call this!
    private void changeColorFollowUp()
    {
        // The colour-bar scroll position is recorded before the tool colour and the bar are
        // refreshed.
        MainColorBarController.Instance.RegisterColorScrollPosition();

        activeDrawer.ChangeColor();

        // Set the various tool UI elements colors
        foreach(Image im in coloredImages)
        {
            if(im != null)
            {
                im.color = curColor;
            }
        }

        // Button backgrounds switch when the colour is near white, with grayscale above 0.9.
        WindowManager.instance.SetButtonbackgroundsOnWhiteColor(curColor.grayscale > 0.9f);

        // Picking a colour while erasing switches back to the last line or fill tool.
        if(activeDrawer == drawerEraserLine) //if eraser is active, switch back to previous tool
        {
            if(prevDrawer == drawerSolidLine)
            {
                WindowManager.instance.ActivateDrawingToolButton("Line", false);
            }
            else if(prevDrawer == drawerFloodfill)
            {
                WindowManager.instance.ActivateDrawingToolButton("Fill", false);
            }
            
        }
        MainColorBarController.Instance.RebuildColorBar();
    }

    public void ActivateRainbow()
    {
        if (activeDrawer == drawerEraserLine) //if eraser is active, switch back to previous tool
        {
            WindowManager.instance.ActivateDrawingToolButton("Line", false);
        }
    }
    #endregion

    #region Undo Redo pop push UI
    // Undoes the last draw, which is saved as "action" / object on undostack
    public void UndoLastDraw()
    {
        // An empty stack means nothing is left to undo, so the canvas counts as clear and needs no
        // save.
        if (undoStack.Count == 0)
        {
            boolCanvasClear = true;
            boolSaveNecessary = false;
            return;
        }

        UndoStackObject action = undoStack.Pop();

        if (undoStack.Count == 0)
        {
            boolCanvasClear = true;
        }

        if (action.action == UndoAction.Paint || action.action == UndoAction.CreateObject)
        {
            Destroy(action.undoObject);
        }

        if (action.action == UndoAction.CreateFloodfillObject)
        {
            action.undoObject.SetActive(false);
        }

        if (action.action == UndoAction.ChangeColorOfObject)
        {
            action.undoObject.GetComponent<SpriteRenderer>().color = action.prevColor;
        }

        if (action.action == UndoAction.MoveObject)
        {
            action.undoObject.transform.localPosition = action.prevPosition;
           

            // The stamp sorting order comes from its saved depth. Example: z of -0.05 gives order
            // 5.
            action.undoObject.GetComponent<SpriteRenderer>().sortingOrder = Mathf.RoundToInt(action.prevPosition.z * -100);

        }

        if (action.action == UndoAction.RemoveStamp)
        {
            action.undoObject.SetActive(true);
        }

        if (action.action == UndoAction.ChangeStamp)
        {
            RectTransform rect = action.undoObject.GetComponent<RectTransform>();
            // Assumes the stamp's StampObject is the second child of the container.
            StampObject stamp = action.undoObject.transform.GetChild(1).gameObject.GetComponent<StampObject>();

            stamp.SetStampContainerPosition(action.prevPosition);
            action.undoObject.transform.localScale = action.stampContainerScale;
            rect.sizeDelta = action.stampContainerSize;
            stamp.TemporaryWidth = action.stampContainerSize.x * action.stampContainerScale.x;
            stamp.gameObject.transform.localScale = action.flipXY;
            rect.eulerAngles = new Vector3(0, 0,action.prevRotationZ);
            stamp.SortingOrder = action.sortingOrder;
        }



        if (action.action == UndoAction.RemoveSymmetryLines)
        {
            for(int i = 0; i < action.numberOffLines; i++)
            {
                // Symmetry lines are hidden, not destroyed, and are found by name.
                GameObject.Find(action.firstPartOfLineName + i).SetActive(false);
            }

            if(action.isMirrorPencil)
            {
                // With the mirror pencil the paint entry pushed before this one is also undone, so
                // one user undo removes both.
                UndoLastDraw();
            }
            else
            {
                MandalaCreator.Instance.undoLastLinePoints(action.mandalaPointsUndoCounter);
            }
        }

        // After the last entry is undone the canvas is clear, nothing needs saving, and the
        // mandala OK button is turned off.
        if (undoStack.Count == 0)
        {
            boolCanvasClear = true;
            boolSaveNecessary = false;
            MandalaCreator.Instance.SetOkButtonStatus(false);
            return;
        }



    }

    // Pushes a new undo objects on the stack as soon as user started drawing
    public void addToUndoStack(UndoStackObject action)
    {
        // Entries are undone in reverse order of pushing; the stack has no size limit.
        undoStack.Push(action);
    }

    public void clearUndoStack()
    {
        undoStack.Clear();
    }
    #endregion
}
