using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DG.Tweening;

/// <summary>
/// Handeling setup coloringpage index
/// </summary>
public class InitColoringpageIndex : Singleton<InitColoringpageIndex>
{
    /// <summary>
    /// Name of category showing created designs by user
    /// </summary>
    private const string myDesignsCategoryName = "My Designs";
    /// <summary>
    /// Name of category showing new coloring pages
    /// </summary>
    private const string newColoringPagesCategoryName = "New";

    /// <summary>
    /// The singleton reference
    /// </summary>
    private static InitColoringpageIndex _instance; 

    /// <summary>
    /// Container of index with coloringpages.
    /// </summary>
    [SerializeField]
    private GameObject IndexContainer;
    /// <summary>
    /// Prefab coloring page panel.
    /// </summary>
    [SerializeField]
    private GameObject CleanColoringpagePanel;
    /// <summary>
    /// Prefab category overivew panel.
    /// </summary>
    [SerializeField]
    private GameObject CategoryOverviewPanel;
    /// <summary>
    /// category panel overivew slider.
    /// </summary>
    [SerializeField]
    private GameObject CategoryOverviewSlider;
    /// <summary>
    /// Layoutgroup holding clear coloring pages.
    /// </summary>
    [SerializeField]
    private GameObject ClearColoringpageLayoutGroup;
    /// <summary>
    /// Layoutgroup holding saved drawings.
    /// </summary>
    [SerializeField]
    private GameObject SavedDrawingsLayoutGroup;
    /// <summary>
    /// Layoutgroup holding categories
    /// </summary>
    [SerializeField]
    private GameObject CategoryOverviewLayoutGroup;
    /// <summary>
    /// Prefab coloring page thumbnail.
    /// </summary>
    [SerializeField]
    private GameObject ClearColoringpagePrefab;
    /// <summary>
    /// Prefab saved drawing.
    /// </summary>
    [SerializeField]
    private GameObject SavedDrawingPrefab;
    /// <summary>
    /// Prefab category thumbnail.
    /// </summary>
    [SerializeField]
    private GameObject CategoryThumbPrefab;

    /// <summary>
    /// Slider of saved drawings list.
    /// </summary>
    [SerializeField]
    private GameObject sliderSavedDrawings;
    /// <summary>
    /// Container holding categories when theme supports categories.
    /// </summary>
    [SerializeField]
    private GameObject ClearColoringPagesContainer;
    /// <summary>
    /// GameObject containing back button.
    /// </summary>
    [SerializeField]
    private GameObject BackButton;

    /// <summary>
    /// Height of coloring page panel.
    /// </summary>
    private float coloringpagePanelHeight;
    /// <summary>
    /// Width of coloring page panel.
    /// </summary>
    private float coloringpagePanelWidth;
    /// <summary>
    /// Height of saved page thumbnail.
    /// </summary>
    private float savedPageThumbHeight;

    /// <summary>
    /// List of coloring page resources.
    /// </summary>
    private List<Sprite> listColoringPageResources = new List<Sprite>();
    /// <summary>
    /// All coloring page resources.
    /// </summary>
    private UnityEngine.Object[] coloringPageResources;
    /// <summary>
    /// Holding current created thumbnail.
    /// </summary>
    private Texture2D currentTexture;
    /// <summary>
    /// Holding current created thumbnail.
    /// </summary>
    private Sprite currentSprite;
    /// <summary>
    /// GameObject that contains saved drawings.
    /// </summary>
    [SerializeField]
    private GameObject SavedDrawingsScrollBox;
    /// <summary>
    /// GameObject that shows loading indicator.
    /// </summary>
    [SerializeField]
    private GameObject LoadingIndicator;
    /// <summary>
    /// Scrollrect that shows saved drawings.
    /// </summary>
    [SerializeField]
    private ScrollRect SavedDraweingsScrollRect;
    /// <summary>
    /// Scrollrect that shows reset coloring pages.
    /// </summary>
    [SerializeField]
    private ScrollRect CleanColoringPagesScrollRect;
    /// <summary>
    /// The saving name
    /// </summary>
    private string name;
    /// <summary>
    /// The filename
    /// </summary>
    private string filename;

    /// <summary>
    /// Holding category thumbnails.
    /// </summary>
    private Dictionary<string, GameObject> coloringThumbNails = new Dictionary<string, GameObject>();
    /// <summary>
    /// Holding saved drawing thumbnails.
    /// </summary>
    private Dictionary<string, GameObject> savedDrawingThumbnails = new Dictionary<string, GameObject>();
    /// <summary>
    /// Holding category panels.
    /// </summary>
    private Dictionary<string, GameObject> categoryPanels = new Dictionary<string, GameObject>();
    /// <summary>
    /// Holding category thumbnails.
    /// </summary>
    private Dictionary<string, GameObject> categoryThumbnails = new Dictionary<string, GameObject>();

    /// <summary>
    /// Vector with only ones.
    /// </summary>
    private Vector3 unitVector = new Vector3(1f, 1f, 1f);

    /// <summary>
    /// Name of active category
    /// </summary>
    private string activeCategory;
    /// <summary>
    /// Flag to know if the saved thumbnails already loaded/
    /// </summary>
    private bool savedDrawingsLoaded = false;
    /// <summary>
    /// Flag to know if category is open
    /// </summary>
    private bool isCategoryOpen = false;
    /// <summary>
    /// Reference to visible anchor positions for category panel
    /// </summary>
    private Vector2 categoryPanelVisibleAnchorPositionMax;
    /// <summary>
    /// Reference to visible anchor positions for category panel
    /// </summary>
    private Vector2 categoryPanelVisibleAnchorPositionMin;

    public static InitColoringpageIndex instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<InitColoringpageIndex>();
            }
            return _instance;
        }
    }
    /// <summary>
    /// Gets the height of the coloringpage panel.
    /// </summary>
    /// <value>
    /// The height of the coloringpage panel.
    /// </value>
    public float ColoringpagePanelHeight
    {
        get
        {
            return coloringpagePanelHeight;
        }
    }
    /// <summary>
    /// Gets the coloringpage resources.
    /// </summary>
    /// <value>
    /// The coloringpage resources.
    /// </value>
    public UnityEngine.Object[] ColoringPageResources
    {
        get
        {
            return coloringPageResources;
        }
    }
    /// <summary>
    /// Gets the list coloringpage resources.
    /// </summary>
    /// <value>
    /// The list coloringpage resources.
    /// </value>
    public List<Sprite> ListColoringPageResources
    {
        get
        {
            return listColoringPageResources;
        }
    }
    /// <summary>
    /// Gets a value indicating whether saved drawings already loaded.
    /// </summary>
    /// <value>
    ///   <c>true</c> if [saved drawings loaded]; otherwise, <c>false</c>.
    /// </value>
    public bool SavedDrawingsLoaded
    {
        get
        {
            return savedDrawingsLoaded;
        }
    }
    /// <summary>
    /// Gets a value indicating whether [is category open].
    /// </summary>
    /// <value>
    ///   <c>true</c> if [is category open]; otherwise, <c>false</c>.
    /// </value>
    public bool IsCategoryOpen
    {
        get
        {
            return isCategoryOpen;
        }
    }    
    /// <summary>
    /// If categories not used in theme, all coloringpage thumbnails placed on one screen.
    /// In theme with caterogies, coloring pages placed in categories.
    /// Decide what method to call here.
    /// </summary>
    private void Start()
    {
        if (SettingsTheme.UseCategories)
        {
            loadColoringPagesInCategories();
        }
        else
        {
            loadColoringPagesInOneList();
            CleanColoringpagePanel.SetActive(true);
        }

        if (SettingsTheme.UseCategories)
        {
            // These are captured after the load call, which only activates the panel. They are the
            // resting anchors that both slide animations return to.
            categoryPanelVisibleAnchorPositionMax = CategoryOverviewPanel.GetComponent<RectTransform>().anchorMax;
            categoryPanelVisibleAnchorPositionMin = CategoryOverviewPanel.GetComponent<RectTransform>().anchorMin;
        }        
    }
    /// <summary>
    /// Loading coloringpages in categories. Showing new coloringpages in category new.
    /// </summary>
    private void loadColoringPagesInCategories()
    {
        //Append my designs category and empty slider.
        Dictionary<string, DateTime> fileNames = Singleton<SaveLoad>.Instance.getCreatedColoringpageFileNames();
        if (fileNames.Count > 0)
        {
            //Sorted all the entries by the datetime values from the dictionary and loop throug them.
            Texture2D texture;
            Sprite sprite;
            foreach (KeyValuePair<string, DateTime> item in fileNames.OrderByDescending(p => p.Value))
            {
                if (item.Key.Contains("_thumb"))
                {
                    texture = Singleton<SaveLoad>.Instance.GetTextureFromDisk(item.Key);
                    sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));

                    if (!categoryPanels.ContainsKey(myDesignsCategoryName))
                    {
                        addCategory(myDesignsCategoryName, sprite);
                    }
                    // Strips the 10-character suffix "_thumb.png" to get the design's name, e.g.
                    // "abc_thumb.png" becomes "abc". This assumes every key containing "_thumb"
                    // ends in exactly that suffix; any other ending would cut the name wrongly.
                    AddColoringPageThumbnail(sprite, item.Key.Substring(0, item.Key.Length - 10), categoryPanels[myDesignsCategoryName].transform.GetChild(1).gameObject, true);
                }
            }
        }

        //Proceed with coloringpages in Resources.
        coloringPageResources = Resources.LoadAll("ColoringPagesSheet/");
        foreach (KeyValuePair<string, string> item in SettingsTheme.ColoringPagesInCategory)
        {
            if (!isColoringPageStillBlocked(item.Key))
            {
                foreach (UnityEngine.Object ColoringTexture in coloringPageResources)
                {
                    if (ColoringTexture.name == item.Key && IsColoringPageSuitableForDevice(ColoringTexture.name))
                    {
                        if (isColoringPageNew(ColoringTexture.name))
                        {
                            if (!categoryPanels.ContainsKey(newColoringPagesCategoryName))
                            {
                                addCategory(newColoringPagesCategoryName, ColoringTexture as Sprite);
                                // The New category is created lazily when its first page is found,
                                // and is then moved to the front of the category overview.
                                categoryThumbnails[newColoringPagesCategoryName].transform.SetAsFirstSibling();
                            }

                            AddColoringPageThumbnail(ColoringTexture as Sprite, ColoringTexture.name, categoryPanels[newColoringPagesCategoryName].transform.GetChild(1).gameObject, false);
                        }
                        else
                        {
                            if (!categoryPanels.ContainsKey(item.Value))
                            {
                                addCategory(item.Value, ColoringTexture as Sprite);
                            }

                            AddColoringPageThumbnail(ColoringTexture as Sprite, ColoringTexture.name, categoryPanels[item.Value].transform.GetChild(1).gameObject, false);
                        }
                        // Only the first resource whose name matches is used per entry, so
                        // duplicate names in Resources add a single thumbnail.
                        break;
                    }
                }
            }
        }
        CategoryOverviewPanel.SetActive(true);
        CleanColoringpagePanel.SetActive(false);
        setStatusGalleryButton(); //Check if we must hide the button.
        Resources.UnloadUnusedAssets();
    }
    /// <summary>
    /// Add a category panel.
    /// </summary>
    private void addCategory(string name, Sprite thumbSprite)
    {
        int ImageChildIndex = 0;
        categoryThumbnails[name] = Instantiate(CategoryThumbPrefab);

        categoryThumbnails[name].transform.GetChild(ImageChildIndex).gameObject.GetComponent<Image>().sprite = thumbSprite;
        categoryThumbnails[name].GetComponent<CategoryThumbnail>().CategoryName = name;
        categoryThumbnails[name].transform.parent = CategoryOverviewLayoutGroup.transform;
        categoryThumbnails[name].SetActive(true);
        categoryThumbnails[name].GetComponent<RectTransform>().localScale = unitVector;
        if (!SettingsTheme.IsSimpleTheme)
        {
            // Width follows the sprite's aspect ratio at panel height. For example, a 200x100
            // sprite at height 300 gets minWidth 600. coloringpagePanelHeight is only set by the
            // one-list loader, so in category mode it stays 0 here.
            categoryThumbnails[name].GetComponent<LayoutElement>().minWidth = thumbSprite.rect.width / thumbSprite.rect.height * coloringpagePanelHeight;
        }

        categoryPanels[name] = Instantiate(CleanColoringpagePanel);
        categoryPanels[name].name = name;
        categoryPanels[name].transform.parent = ClearColoringPagesContainer.transform;
        categoryPanels[name].GetComponent<RectTransform>().offsetMax = unitVector;
        categoryPanels[name].GetComponent<RectTransform>().offsetMin = unitVector;
        categoryPanels[name].GetComponent<RectTransform>().localScale = unitVector;
        categoryPanels[name].SetActive(false);
    }
    /// <summary>
    /// Open the given category.
    /// </summary>
    public void OpenCategory(string name)
    {
        categoryPanels[name].SetActive(true);
        CategoryOverviewSlider.SetActive(false);

        //Animation
        CategoryOverviewPanel.GetComponent<RectTransform>().DOAnchorMax(new Vector2(-1.2f, categoryPanelVisibleAnchorPositionMax.y), 0.5f);
        CategoryOverviewPanel.GetComponent<RectTransform>().DOAnchorMin(new Vector2(-1.2f, categoryPanelVisibleAnchorPositionMin.y), 0.5f);

        // The panel is placed 1.2 anchor units to the right before tweening in, matching the
        // overview sliding out to -1.2. Both tweens must keep the same 0.5s duration so the panels
        // move together.
        categoryPanels[name].GetComponent<RectTransform>().anchorMax = new Vector2(categoryPanelVisibleAnchorPositionMax.x + 1.2f, categoryPanelVisibleAnchorPositionMax.y);
        categoryPanels[name].GetComponent<RectTransform>().anchorMin = new Vector2(categoryPanelVisibleAnchorPositionMin.x + 1.2f, categoryPanelVisibleAnchorPositionMin.y);
        categoryPanels[name].GetComponent<RectTransform>().DOAnchorMax(categoryPanelVisibleAnchorPositionMax, 0.5f);
        // The back button only appears once the slide-in has finished, so it cannot be pressed
        // mid-animation.
        categoryPanels[name].GetComponent<RectTransform>().DOAnchorMin(categoryPanelVisibleAnchorPositionMin, 0.5f).OnComplete(EnableBackButtonOnCategory);

        activeCategory = name;
        isCategoryOpen = true;
    }
    /// <summary>
    /// The user will walk to the category overview, close the current category.
    /// </summary>
    public void GoToCategoryOverview()
    {
        // Guarded so that activeCategory is only indexed after OpenCategory has set it. Calling
        // this without an open category is a no-op.
        if (SettingsTheme.UseCategories && isCategoryOpen)
        {
            // The overview slider is reactivated only when the return tween completes.
            // OpenCategory hides it before sliding away.
            CategoryOverviewPanel.GetComponent<RectTransform>().DOAnchorMax(categoryPanelVisibleAnchorPositionMax, 0.5f).OnComplete(EnableSliderOfCategoryOverview);
            CategoryOverviewPanel.GetComponent<RectTransform>().DOAnchorMin(categoryPanelVisibleAnchorPositionMin, 0.5f);

            categoryPanels[activeCategory].GetComponent<RectTransform>().DOAnchorMax(new Vector2(categoryPanelVisibleAnchorPositionMax.x + 1.2f, categoryPanelVisibleAnchorPositionMax.y), 0.5f);
            categoryPanels[activeCategory].GetComponent<RectTransform>().DOAnchorMin(new Vector2(categoryPanelVisibleAnchorPositionMin.x + 1.2f, categoryPanelVisibleAnchorPositionMin.y), 0.5f);

            DisableBackButtonOnCategory();
            isCategoryOpen = false;
        }
    }
    /// <summary>
    /// Function to activate slider. (Called in tween function)
    /// </summary>
    private void EnableSliderOfCategoryOverview()
    {
        CategoryOverviewSlider.SetActive(true);
    }
    /// <summary>
    /// Function to activate backbutton. (Called in tween function)
    /// </summary>
    private void EnableBackButtonOnCategory()
    {
        BackButton.SetActive(true);
    }
    /// <summary>
    /// Function to deactivate backbutton.
    /// </summary>
    private void DisableBackButtonOnCategory()
    {
        BackButton.SetActive(false);
    }

    /// <summary>
    /// Load coloringpages
    /// </summary>
    private void loadColoringPagesInOneList()
    {
        //Dublicate reset thumbnails from disk as sprites.
        Texture2D texture;
        Dictionary<string, DateTime> fileNames = Singleton<SaveLoad>.Instance.getCreatedColoringpageFileNames();

        //Sorted all the entries by the datetime values from the dictionary and loop throug them.
        foreach (KeyValuePair<string, DateTime> item in fileNames.OrderByDescending(p => p.Value))
        {
            if (item.Key.Contains("_thumb"))
            {
                texture = Singleton<SaveLoad>.Instance.GetTextureFromDisk(item.Key);
                listColoringPageResources.Add(Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f)));
                // Same 10-character cut as in the category loader, so the sprite's name is the
                // design name without "_thumb.png". That name is later matched against
                // SubDirectoryCreatedMandalaCleanPage to flag the page as a created design.
                listColoringPageResources[listColoringPageResources.Count - 1].name = item.Key.Substring(0, item.Key.Length - 10);
            }
        }

        coloringPageResources = Resources.LoadAll("ColoringPagesSheet/");
        // The panel size is read from the layout group's grandparent RectTransform, so the
        // hierarchy depth of the prefab must stay the same.
        coloringpagePanelHeight = ClearColoringpageLayoutGroup.transform.parent.parent.GetComponent<RectTransform>().sizeDelta.y;
        coloringpagePanelWidth = ClearColoringpageLayoutGroup.transform.parent.parent.GetComponent<RectTransform>().sizeDelta.x;
        // Saved thumbnails use 85% of their area's height, e.g. 200 becomes 170.
        savedPageThumbHeight = SavedDrawingsLayoutGroup.transform.parent.parent.GetComponent<RectTransform>().sizeDelta.y * 0.85f;
        // Pages listed in sortedColoringPages are added first, in that order. The loop below then
        // appends the remaining sprites in resource order.
        for (int i = 0; i < SettingsTheme.sortedColoringPages.Length; i++)
        {
            foreach (UnityEngine.Object coloringPageSheet in coloringPageResources)
            {
                if(coloringPageSheet.name == SettingsTheme.sortedColoringPages[i] && IsColoringPageSuitableForDevice(coloringPageSheet.name))
                {
                    listColoringPageResources.Add(coloringPageSheet as Sprite);            
                    break;
                }
            }
        }
        foreach (UnityEngine.Object TexureListResources in coloringPageResources)
        {
            // On screens shorter than smallScreenHeight, the list stops growing at
            // maxColoringPagesOnSmallScreenHeight. The cap is only checked in this loop, so the
            // sorted pages above can already exceed it.
            if (listColoringPageResources.Count >= SettingsTheme.maxColoringPagesOnSmallScreenHeight && SettingsTheme.smallScreenHeight > Screen.height)
            {
                break;
            }
            // Non-sprite assets and names already in the list are skipped, so sorted pages and
            // user designs are never added twice.
            if (TexureListResources.GetType() == typeof(Sprite) && !listColoringPageResources.Exists(x => x.name == TexureListResources.name) && IsColoringPageSuitableForDevice(TexureListResources.name))
            {                                
                listColoringPageResources.Add(TexureListResources as Sprite);
            }
        }
        // The "new" label's child index depends on the theme: the simple theme prefab keeps it at
        // child 2, the others at child 1.
        int NewTextImageIndex = 1;
        if (SettingsTheme.IsSimpleTheme)
        {
            NewTextImageIndex = 2;
        }
        foreach (Sprite listColoringPageSprite in listColoringPageResources)
        {
            if (!isColoringPageStillBlocked(listColoringPageSprite.name))
            {
                AddColoringPageThumbnail(listColoringPageSprite, listColoringPageSprite.name, ClearColoringpageLayoutGroup, listColoringPageSprite.name.StartsWith(Singleton<SaveLoad>.Instance.SubDirectoryCreatedMandalaCleanPage));

                // Only pages in a release batch can show the new label.
                if (SettingsTheme.ColoringPagesInBatch.ContainsKey(listColoringPageSprite.name))
                {
                    //Activate new coloring page text.
                    if(isColoringPageNew(listColoringPageSprite.name))
                    {
                        coloringThumbNails[listColoringPageSprite.name].transform.GetChild(NewTextImageIndex).gameObject.SetActive(true);
                    }
                }
            }
        }
        setStatusGalleryButton(); //Check if we must hide the button.
        Resources.UnloadUnusedAssets();
    }
    /// <summary>
    /// Creating a clear of saved thumnail clear coloringpages.
    /// </summary>
    private void AddColoringPageThumbnail(Sprite thumbSprite, string name, GameObject parentObject, bool isCreateMandala)
    {
        int ImageChildIndex = 0; //0 is image.
        int NewTextImageIndex = 1;
        if (SettingsTheme.IsSimpleTheme)
        {
            NewTextImageIndex = 2;
        }
        coloringThumbNails[name] = Instantiate(ClearColoringpagePrefab);
        coloringThumbNails[name].transform.GetChild(ImageChildIndex).gameObject.GetComponent<Image>().sprite = thumbSprite;
        coloringThumbNails[name].GetComponent<ColoringPageThumbnail>().ColoringPageName = name;
        coloringThumbNails[name].transform.parent = parentObject.transform;
        coloringThumbNails[name].SetActive(true);
        coloringThumbNails[name].GetComponent<RectTransform>().localScale = unitVector;
        coloringThumbNails[name].GetComponent<ColoringPageThumbnail>().IsCreatedMandala = isCreateMandala;
        if (!SettingsTheme.IsSimpleTheme)
        {
            coloringThumbNails[name].GetComponent<LayoutElement>().minWidth = thumbSprite.rect.width / thumbSprite.rect.height * coloringpagePanelHeight;
        }
        if (isCreateMandala)
        {
            coloringThumbNails[name].GetComponent<ColoringPageThumbnail>().SetDeleteButtonForCreatedMandala();
        }
        // The lock state is only written when a store is active and premium has not been bought.
        // Otherwise the prefab's default is kept. User designs are never locked.
        if (Singleton<ColoringPageStore>.Instance.ActiveStoreMode != StoreMode.None && !Singleton<ColoringPageStore>.Instance.IsPremiumBought)
        {
            if (Array.IndexOf(SettingsTheme.unlockedColoringPages, name) == -1 && !isCreateMandala)
            {
                coloringThumbNails[name].GetComponent<ColoringPageThumbnail>().IsLocked = true;
            }
            else
            {
                coloringThumbNails[name].GetComponent<ColoringPageThumbnail>().IsLocked = false;
            }
        }
    }
    /// <summary>
    /// Add when user created mandala back to index.
    /// </summary>
    /// <param name="name"></param>
    public void AddCreatedMandalaToIndex(string name)
    {
        Texture2D tex = Singleton<SaveLoad>.Instance.GetTextureFromDisk(name + "_thumb.png");
        Sprite sprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
        if (SettingsTheme.UseCategories)
        {
            if (!categoryPanels.ContainsKey(myDesignsCategoryName))
            {
                addCategory(myDesignsCategoryName, sprite);
                // My Designs goes to the front, then New is moved ahead of it, so New ends up
                // first and My Designs second.
                categoryThumbnails[myDesignsCategoryName].transform.SetAsFirstSibling(); //Make it first sibling
                if (categoryPanels.ContainsKey(newColoringPagesCategoryName))
                {
                    categoryThumbnails[newColoringPagesCategoryName].transform.SetAsFirstSibling(); //new designs must bet thumb 1.
                }
            }
            else
            {
                //Set the thumbnail of category again in order to come first in coloringpage overview.
                categoryThumbnails[myDesignsCategoryName].transform.GetChild(0).gameObject.GetComponent<Image>().sprite = sprite;
            }
            AddColoringPageThumbnail(sprite, name, categoryPanels[myDesignsCategoryName].transform.GetChild(1).gameObject, true);
        }
        else
        {
            AddColoringPageThumbnail(sprite, name, ClearColoringpageLayoutGroup, true);
            CleanColoringPagesScrollRect.normalizedPosition = new Vector2(0, 1); //Set the position at top.            
        }
        // The new design is placed before the existing thumbnails in whichever container it was
        // added to.
        coloringThumbNails[name].transform.SetAsFirstSibling(); //Make it first sibling
    }
    /// <summary>
    /// Lock all the coloringpages.
    /// </summary>
    /// <param name="locked"></param>
    public void LockAllColoringPages(bool locked)
    {
        foreach(KeyValuePair<string, GameObject> coloringThumb in coloringThumbNails)
        {
            // Pages in unlockedColoringPages keep their current state. Every other thumbnail,
            // including user designs, is set to the given state.
            if (Array.IndexOf(SettingsTheme.unlockedColoringPages, coloringThumb.Key) == -1)
            {
                coloringThumb.Value.GetComponent<ColoringPageThumbnail>().IsLocked = locked;
            }
        }
    }
    
    /// <summary>
    /// Determine if coloringpage should still be hidden.
    /// </summary>
    /// <param name="name"></param>
    private bool isColoringPageStillBlocked(string name)
    {
        // A page is hidden while its batch's release day is still ahead of the days since first
        // start. For example, with a batch day of 7 and 5 days since first start, 7 > 5 so the
        // page stays hidden. Pages not in any batch are never hidden.
        if (SettingsTheme.ColoringPagesInBatch.ContainsKey(name) && SettingsTheme.DaysBeforeReleaseBatchOffColoringPages[SettingsTheme.ColoringPagesInBatch[name]] > Singleton<DayTool>.Instance.NumberOfDaysSinceFirstStart)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Determine if coloringpage still in new batch.
    /// </summary>
    /// <param name="name"></param>
    private bool isColoringPageNew(string name)
    {
        // A page counts as new from its release day through DaysNewNotifierVisible days after it,
        // inclusive. For example, with a batch day of 7 and a window of 3, it is new on days 7 to
        // 10. Callers check isColoringPageStillBlocked first, so earlier days never reach this.
        if (SettingsTheme.ColoringPagesInBatch.ContainsKey(name) && SettingsTheme.DaysBeforeReleaseBatchOffColoringPages[SettingsTheme.ColoringPagesInBatch[name]] + SettingsTheme.DaysNewNotifierVisible >= Singleton<DayTool>.Instance.NumberOfDaysSinceFirstStart)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Determine if coloringpage is suitable for device.
    /// </summary>
    /// <param name="filenameColoringPage">The filename of coloringpage.</param>
    /// <returns></returns>
    private bool IsColoringPageSuitableForDevice(string filenameColoringPage)
    {
        //Check if device has large screen                
        if (Screen.height > SettingsTheme.smallScreenHeight || SettingsTheme.notSuitedForSmallScreensColoringPages.Length < 1)
        {
            return true;
        }
        else
        {
            //device has small screen, now we must check if this one is not suitable for small screens.
            if (Array.IndexOf(SettingsTheme.notSuitedForSmallScreensColoringPages, filenameColoringPage) == -1)
            {
                return true;
            }
        }        
        return false;
    }
    /// <summary>
    /// Load the saved thumbnails after a small pause.
    /// </summary>
    public void LoadSavedThumbsAfter()
    {
        // The coroutine runs only while the flag is unset. The flag is set only at the coroutine's
        // end, so a second call made before then starts another load and adds duplicate
        // thumbnails.
        if (!savedDrawingsLoaded)
        {
            StartCoroutine(LoadSavedThumbs());
        }
    }
    /// <summary>
    /// Loading of saved thumnails.
    /// </summary>
    /// <returns></returns>
    IEnumerator LoadSavedThumbs()
    {
        if (SettingsTheme.IsSimpleTheme)
        {
            // In the simple theme, loading is delayed by 1.2 seconds.
            yield return new WaitForSeconds(1.2f);
        }
        Dictionary<string, DateTime> CleanFiles = Singleton<SaveLoad>.Instance.getSavedDrawingFileNames();

        //Sorted all the entries by the datetime values from the dictionary and loop throug them.
        foreach (KeyValuePair<string, DateTime> item in CleanFiles.OrderByDescending(p => p.Value))
        {
            // Saved drawing keys are cut by 10 characters as well, e.g. "x_total.png" becomes "x".
            // AddSavedThumb then appends "_total.png" and "_share.png" to this name, so the suffix
            // length must stay at 10.
            name = item.Key.Substring(0, item.Key.Length - 10);
            
            // The order of these checks matters: a name is classified by the first sub-directory
            // string it contains. Putting a broader match earlier would assign the wrong page
            // type.
            if (name.Contains(Singleton<SaveLoad>.Instance.SubDirectoryMystery))
            {
                AddSavedThumb(name, ColoringPageTypes.LoadedMysteryPage, false);
            }
            else if (name.Contains(Singleton<SaveLoad>.Instance.SubDirectoryClear))
            {
                AddSavedThumb(name, ColoringPageTypes.LoadedClearPage, false);
            }
            else if (name.Contains(Singleton<SaveLoad>.Instance.SubDirectoryCreatedMandalaColoredPage) || name.Contains(Singleton<SaveLoad>.Instance.SubDirectoryCreatedMandalaCleanPage))
            {
                AddSavedThumb(name, ColoringPageTypes.ColoredLoadedMandala, false);
            }
            else
            {                
                AddSavedThumb(name, ColoringPageTypes.LoadedColoringPage, false);
            }            
        }
        SavedDrawingsScrollBox.SetActive(true);
        LoadingIndicator.SetActive(false);
        if (SettingsTheme.IsSimpleTheme)
        {
            sliderSavedDrawings.SetActive(true);
        }
        // Waits one frame so the layout can rebuild with the new thumbnails before the scroll
        // position is reset.
        yield return 1;
        SetScrollrectToBeginning();
        savedDrawingsLoaded = true;
    }
    /// <summary>
    /// Creating a thumnail in gallery saved coloringpages.
    /// </summary>
    /// <param name="naam">Name of created drawing.</param>
    /// <param name="type">Type of saved drawing.</param>
    /// <param name="addedAfterSave">Flag to see if added after save.</param>
    public void AddSavedThumb(string naam, ColoringPageTypes type, bool addedAfterSave)
    {
        //Adding the sprite.
        currentTexture = Singleton<SaveLoad>.Instance.GetTextureFromDisk(naam + "_total.png");
        currentTexture.wrapMode = TextureWrapMode.Clamp;
        currentSprite = Sprite.Create(currentTexture, new Rect(0, 0, currentTexture.width, currentTexture.height), new Vector2(0.5f, 0.5f));
        savedDrawingThumbnails[naam] = Instantiate(SavedDrawingPrefab);
        ColoringPageThumbnail coloringPageThumb = savedDrawingThumbnails[naam].GetComponent<ColoringPageThumbnail>();

        //Set parameters thumbnail.
        savedDrawingThumbnails[naam].transform.GetChild(0).gameObject.GetComponent<Image>().sprite = currentSprite;
        coloringPageThumb.ColoringPageName = naam;
        coloringPageThumb.IsSavedDrawing = true;                
        if (type != ColoringPageTypes.CleanClearPage && type != ColoringPageTypes.LoadedClearPage)
        {
            coloringPageThumb.IsColoringPage = true;
        }
        if (type == ColoringPageTypes.CleanMysteryPage || type == ColoringPageTypes.LoadedMysteryPage)
        {
            coloringPageThumb.IsMysteryColoringPage = true;
        }
        if (type == ColoringPageTypes.CleanCreatedMandala || type == ColoringPageTypes.CleanLoadedMandala || type == ColoringPageTypes.ColoredLoadedMandala)
        {
            coloringPageThumb.IsCreatedMandala = true;
        }        
        savedDrawingThumbnails[naam].transform.parent = SavedDrawingsLayoutGroup.transform;
        savedDrawingThumbnails[naam].SetActive(true);
        savedDrawingThumbnails[naam].GetComponent<RectTransform>().localScale = unitVector;
        if (addedAfterSave)
        {
            Singleton<Coloring>.Instance.CurrentThumbnailObject = savedDrawingThumbnails[naam];
        }
        if (SettingsTheme.IsSimpleTheme)
        {
            //Make the minwidth and minheight.                        
            savedDrawingThumbnails[naam].GetComponent<LayoutElement>().minWidth = 424f;            
            // The simple theme uses a fixed width of 424 and derives the height from the aspect
            // ratio. For example, an 800x600 texture gives a minHeight of 318.
            savedDrawingThumbnails[naam].GetComponent<LayoutElement>().minHeight = ((float)currentSprite.texture.height / currentSprite.texture.width) * 424f;
        }
        else
        {
            // In other themes the width follows the aspect ratio at the saved thumbnail height.
            // For example, 800x600 at 170 gives about 226.7.
            savedDrawingThumbnails[naam].GetComponent<LayoutElement>().minWidth = (float)currentSprite.texture.width / currentSprite.texture.height * savedPageThumbHeight;
        }
        //Deactivate sharing when not ready.        
        if (!UnifiedIO.File.Exists(naam + "_share.png"))
        {
            savedDrawingThumbnails[naam].transform.Find("share").gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Setting a saved thumb as first in scrollrect.
    /// </summary>
    /// <param name="naam"></param>
    public void SetAsFirstInSavedScrollrect(string naam)
    {
        savedDrawingThumbnails[naam].transform.SetAsFirstSibling();
    }
    /// <summary>
    /// Setting the copy from the saved thumbnails at the beginning.
    /// </summary>
    public void SetScrollrectToBeginning()
    {
        //Set the scrollrect to beginning.
        SavedDraweingsScrollRect.normalizedPosition = new Vector2(0, 1);
        PlayerPrefs.SetFloat("ColoringScrollrectPosition", 0);
    }
    /// <summary>
    /// Delete saved created drawing from gallery.
    /// </summary>
    public void DeleteSavedDrawingFromGallery()
    {
        string name = ColoringPageThumbnail.activeThumbnail.ColoringPageName;
        // The three image deletions share one try, so a failure on one skips the deletions after
        // it. The xml deletion has its own try, as a legacy drawing keeps its stamps in a .csl.
        try
        {
            //We use try here because when we are going to move saved drawings to other folder, some files may not exists.            
            UnifiedIO.File.Delete(name + "_clean.png");
            UnifiedIO.File.Delete(name + "_total.png");    
            UnifiedIO.File.Delete(name + "_share.png");        
        }
        catch
        {
        }
        try
        {
            UnifiedIO.File.Delete(name + ".xml");
        }
        catch
        {
        }
        ColoringPageThumbnail.activeThumbnail.gameObject.SetActive(false);
        setStatusGalleryButton(); //Check if we must hide the gallery button.
        // A tiny change to the scroll position makes the content size fitter re-layout after the
        // thumbnail is hidden.
        SavedDraweingsScrollRect.horizontalNormalizedPosition *= 0.999f; //To animate content sizefilter in horizontal direction.
    }
    /// <summary>
    /// Remove created mandala from gallery.
    /// </summary>
    public void RemoveCreatedMandalaFromGallery()
    {
        UnifiedIO.File.Delete(ColoringPageThumbnail.activeThumbnail.ColoringPageName + "_thumb.png");        
        // Along with deleting the thumbnail file, a per-name PlayerPrefs flag records that the
        // design was deleted.
        PlayerPrefs.SetInt("Deletedflag_" + ColoringPageThumbnail.activeThumbnail.ColoringPageName, 1);        
        ColoringPageThumbnail.activeThumbnail.gameObject.SetActive(false);
    }
    /// <summary>
    /// Hide the gallery icon if saved directory or created colored mandala directory is empty
    /// </summary>
    private static void setStatusGalleryButton()
    {
        bool isEmpty = true;
        // The gallery button is hidden only if none of the four directories holds an entry ending
        // in "png", checked case-insensitively. Each later directory is scanned only while nothing
        // has been found. Entry paths shorter than 3 characters would make Substring throw.
        string[] entries = Directory.GetFileSystemEntries(MonkeysPath.SavingDataPath);
        foreach (string path in entries)
        {
            if (path.Substring(path.Length - 3).ToLower() == "png")
            {
                isEmpty = false;
                break;
            }
        }
        
         if (isEmpty)
         {
            entries = Directory.GetFileSystemEntries(MonkeysPath.SavingDataPath + "/" + Singleton<SaveLoad>.Instance.SubDirectoryCreatedMandalaColoredPage);
            foreach (string path in entries)
            {
                if (path.Substring(path.Length - 3).ToLower() == "png")
                {
                    isEmpty = false;
                    break;
                }
            }
        }
          
        if (isEmpty)
        {
            entries = Directory.GetFileSystemEntries(MonkeysPath.SavingDataPath + "/" + Singleton<SaveLoad>.Instance.SubDirectoryClear).Concat(Directory.GetFileSystemEntries(MonkeysPath.SavingDataPath + "/" + Singleton<SaveLoad>.Instance.SubDirectoryMystery)).ToArray();
            foreach (string path in entries)
            {
                if (path.Substring(path.Length - 3).ToLower() == "png")
                {
                    isEmpty = false;
                    break;
                }
            }
        }
         if (isEmpty)
         {           
            // This method only ever hides the gallery button and never shows it again.
            WindowManager.instance.MakeGalleryButtonActive(false);
         }
    }
}
