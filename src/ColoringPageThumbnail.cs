using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A thumbnail in the index (a page, the clear page, a mystery page or a created mandala) or in the
/// gallery (a saved drawing). A click opens it on the canvas unless it is locked.
/// </summary>
public class ColoringPageThumbnail : MonoBehaviour
{
    // The thumbnail the user acted on last.
    public static ColoringPageThumbnail activeThumbnail;

    [SerializeField]
    private GameObject lockObject;
    [SerializeField]
    private GameObject deleteButton;

    // Set in the prefab or scene as well: true for index pages with line art, false for the clear page.
    [SerializeField]
    private bool isColoringPage;
    [SerializeField]
    private bool isMysteryColoringPage;
    [SerializeField]
    private bool isLocked;

    private string coloringPageName;
    private bool isCreatedMandala;
    private bool isSavedDrawing;

    public string ColoringPageName
    {
        get { return coloringPageName; }
        set { coloringPageName = value; }
    }

    public bool IsCreatedMandala
    {
        set { isCreatedMandala = value; }
    }

    public bool IsLocked
    {
        set
        {
            isLocked = value;
            lockObject.SetActive(value);
        }
    }

    public bool IsSavedDrawing
    {
        set { isSavedDrawing = value; }
    }

    public bool IsColoringPage
    {
        set { isColoringPage = value; }
    }

    public bool IsMysteryColoringPage
    {
        set { isMysteryColoringPage = value; }
    }

    public void SetDeleteButtonForCreatedMandala()
    {
        deleteButton.SetActive(true);
    }

    public void OnClick()
    {
        if (isLocked)
        {
            return;
        }
        activeThumbnail = this;

        if (isSavedDrawing)
        {
            // The saved drawing holds its line art; this thumbnail is the one a save updates.
            Coloring.Instance.OpenColoringPage(coloringPageName, null, SavedType(), gameObject);
        }
        else if (isCreatedMandala)
        {
            // The thumbnail is a reduced copy; the full design lies next to it on disk.
            Texture2D texture = SaveLoad.Instance.GetTextureFromDisk(coloringPageName + ".png");
            Sprite page = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
            Coloring.Instance.OpenColoringPage(coloringPageName, page, ColoringPageTypes.CleanLoadedMandala, null);
        }
        else if (isMysteryColoringPage)
        {
            Coloring.Instance.OpenColoringPage(coloringPageName, transform.GetChild(0).gameObject.GetComponent<Image>().sprite, ColoringPageTypes.CleanMysteryPage, null);
        }
        else if (isColoringPage)
        {
            Coloring.Instance.OpenColoringPage(coloringPageName, transform.GetChild(0).gameObject.GetComponent<Image>().sprite, ColoringPageTypes.CleanColoringPage, null);
        }
        else
        {
            Coloring.Instance.OpenColoringPage(coloringPageName, null, ColoringPageTypes.CleanClearPage, null);
        }
    }

    private ColoringPageTypes SavedType()
    {
        if (isCreatedMandala)
        {
            return ColoringPageTypes.ColoredLoadedMandala;
        }
        if (isMysteryColoringPage)
        {
            return ColoringPageTypes.LoadedMysteryPage;
        }
        return isColoringPage ? ColoringPageTypes.LoadedColoringPage : ColoringPageTypes.LoadedClearPage;
    }
}
