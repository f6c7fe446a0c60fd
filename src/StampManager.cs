/*
 * Tracks the single stamp selected for editing, sends move, flip and delete requests to it, and
 * creates stamps from a prefab under a shared parent. stampInEditMode and isStampInEditMode are
 * set together by ActivateStampEditMode and cleared together by DeactivateStampEditMode, which
 * also shows or hides the stamp tool bar. A stamp picked from the selection bar is selected at
 * once and becomes the drag target; a stamp rebuilt from saved data is not.
 * DoNotAllowInstantiating works once: it swallows the next creation request from a sprite.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class StampManager : Singleton<StampManager>
{
    #region variables/components/objects

    [SerializeField]
    private GameObject stampToolsBar = null;

    [SerializeField]
    private GameObject stampContainerPrefab = null;

    [SerializeField]
    private Transform stampContainerParent = null;


    private bool isStampInEditMode = false;

    private StampObject stampInEditMode = null;

    private bool doNotAllowInstantiating = false;
    #endregion variables/components/objects


    #region getters/setters
    public Transform StampContainerParent
    {
        get { return stampContainerParent; }
    }


    public bool IsStampInEditMode
    {
        get { return isStampInEditMode; }
        private set
        {
            isStampInEditMode = value;
        }
    }


    public StampObject StampInEditMode
    {
        get { return stampInEditMode; }
        private set { stampInEditMode = value; }
    }

    public bool DoNotAllowInstantiating
    {
        get { return doNotAllowInstantiating; }
        set { doNotAllowInstantiating = value; }
    }
    #endregion getters/setters


    #region methods
    void Start()
    {
        AdjustStampHandlesSizeAccordingToScreenHeight();
    }

    public void ActivateStampEditMode(StampObject pStamp)
    {
        // Selecting the stamp that is already selected does nothing, so it never plays its own
        // deselect animation.
        if (stampInEditMode == pStamp)
            return;

        // Any other selected stamp is deselected first: its deselect animation plays and the tool
        // bar is hidden, then shown again below.
        if (isStampInEditMode || stampInEditMode)
            DeactivateStampEditMode();

        stampInEditMode = pStamp;
        stampInEditMode.ToggleToolSet(true);
        isStampInEditMode = true;
        ToggleStampToolsBar(true);
    }

    public void DeactivateStampEditMode()
    {
        // Unity's overloaded bool check treats a destroyed stamp as null, so only a live stamp is
        // animated.
        if (stampInEditMode)
        {
            stampInEditMode.ToggleToolSet(false);
            stampInEditMode.DoDeselectAnimation();
        }

        stampInEditMode = null;
        isStampInEditMode = false;
        ToggleStampToolsBar(false);
    }

    public bool IsMouseOverTool()
    {
        return true;
    }

    public bool IsMouseOverSticker()
    {
        return true;
    }

    public void SetPosition(Vector3 pPosition)
    {

        if (stampInEditMode)
            stampInEditMode.SetStampContainerPosition(pPosition);
    }

    public void AddPosition(Vector3 pVector)
    {

        if (stampInEditMode)
            stampInEditMode.AddStampContainerPosition(pVector);
    }

    public void InstantiateStamp(string spriteName)
    {
        // GameObject.Find only finds active objects, so the stamp bar is shown just long enough to
        // find the button named spriteName and read the sprite of the Image on its second child.
        Singleton<SaveLoad>.Instance.ToggleStampBar(true);

        InstantiateStamp(GameObject.Find(spriteName).transform.GetChild(1).gameObject.GetComponent<Image>().sprite);

        Singleton<SaveLoad>.Instance.ToggleStampBar(false);
     }

    public void InstantiateStamp(Sprite sourceSprite)
    {
        if (doNotAllowInstantiating)
        {
            doNotAllowInstantiating = false;
            return;
        }

        GameObject pStampContainerObject = Instantiate(stampContainerPrefab, stampContainerParent);

        // The new container is handed to DrawerMain as its drag target.
        Singleton<DrawerMain>.Instance.DragTarget = pStampContainerObject;

        StampContainerObject pStampContainer = pStampContainerObject.GetComponent<StampContainerObject>();

        pStampContainer.StampImage.sprite = sourceSprite;

        RectTransform pContainerRect = pStampContainerObject.GetComponent<RectTransform>();
        // New stamps are square, 10% of screen height: 192 px on a 1920 px tall screen, placed at
        // the screen centre with z -2.
        float baseSize = Screen.height * 0.1f;
        pContainerRect.localScale = Vector3.one;
        pContainerRect.sizeDelta = new Vector2(baseSize, baseSize);

        pContainerRect.position = new Vector3(Screen.width / 2, Screen.height / 2, -2);

        ActivateStampEditMode(pStampContainer.Stamp);
    }

    public void InstantiateStamp(Sprite sourceSprite, Vector2 position)
    {
        // A swallowed request creates no stamp, so the selected one must not be moved either.
        bool swallowed = doNotAllowInstantiating;
        InstantiateStamp(sourceSprite);
        if (!swallowed)
            this.SetPosition(position);
    }

    public void InstantiateStamp(StampSaveObject pStamp)
    {
        GameObject pStampContainerObject = Instantiate(stampContainerPrefab, stampContainerParent);

        StampContainerObject pStampContainer = pStampContainerObject.GetComponent<StampContainerObject>();

        pStampContainer.Set(pStamp.posX, pStamp.posY, pStamp.width, pStamp.height, pStamp.rotZ, pStamp.flipX, pStamp.flipY, pStamp.spriteName, pStamp.sortingOrder);
    }

    public void ToggleStampToolsBar(bool pBool)
    {
        stampToolsBar.SetActive(pBool);
    }

    public void FlipActiveStampOnXAxis()
    {
        if (stampInEditMode)
            stampInEditMode.FlipOnXAxis();
    }

    public void FlipActiveStampOnYAxis()
    {
        if (stampInEditMode)
            stampInEditMode.FlipOnYAxis();
    }

    public void DeleteActiveStamp()
    {
        if (stampInEditMode)

            stampInEditMode.DeleteSelf();

        // Edit mode is left even if no stamp was selected, so the tool bar is hidden afterwards in
        // every case.
        DeactivateStampEditMode();
    }


    public void ClearObjects()
    {
        // Destroy takes effect at the end of the frame, so childCount stays the same during the
        // loop and every child is visited.
        for (int i = 0; i < stampContainerParent.childCount; i++)
        {
            Destroy(stampContainerParent.GetChild(i).gameObject);
        }
    }

    // this boosts the size of stamps to be more finger friendly for users on big devices
    //I modelled this derived formula on the one in mandala lines
    //Remember to update both if changes are to be made :)
    private void AdjustStampHandlesSizeAccordingToScreenHeight()
    {
        float lowerBoundInch = 3.0f;
        float upperBoundInch = 10.0f;

        float lowerBoundSize = 0.03F;
        float upperBoundSize = 0.05F;

        Vector2 heightWidthScreen = new Vector2(Screen.height, Screen.width);
        // If Screen.dpi reports 0, screenInch becomes infinite and the clamp below yields the
        // lower bound 0.03.
        var screenInch = heightWidthScreen.magnitude / Screen.dpi;
        // touchBorder falls linearly from 0.05 at a 3 inch diagonal to 0.03 at 10 inches and is
        // clamped outside that range. Example: 1080x1920 at 440 dpi gives a 2203 px diagonal,
        // about 5.0 inches, so touchBorder ≈ 0.03 + 5.0*0.02/7 ≈ 0.044, and each handle is about
        // 85 px (1920*0.044).
        float touchBorder = Mathf.Clamp(
                lowerBoundSize + (((upperBoundInch - screenInch) * (upperBoundSize - lowerBoundSize)) / (upperBoundInch - lowerBoundInch))
                , lowerBoundSize, upperBoundSize);
        float sizeDeltaBoundaryForScreen = Screen.height * touchBorder;
        // This edits the prefab asset that later stamps are instantiated from, so only stamps
        // created after Start get the adjusted handles.
        //we assert that the object at this standard location is rect that needs adjustment
        for (int i = 0; i < stampContainerPrefab.transform.GetChild(0).childCount; i++)
            stampContainerPrefab.transform.GetChild(0).GetChild(i).gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(sizeDeltaBoundaryForScreen, sizeDeltaBoundaryForScreen);
    }

    #endregion methods
}
