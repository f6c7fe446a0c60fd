using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows one page at a time and keeps the tool buttons, their backgrounds and the gallery button
/// in step with the drawing.
/// </summary>
public class WindowManager : MonoBehaviour
{
    public static WindowManager instance;

    // Page objects, found by name; "coloring" is the coloring page, "mandalacreator" the creator.
    [SerializeField]
    private GameObject[] pages;
    // Named "Line", "Fill", "Stamp", "Eraser"; each one's listener is DrawerMain's mode method.
    [SerializeField]
    private Toggle[] toolToggles;
    [SerializeField]
    private GameObject stampScrollExample;
    [SerializeField]
    private Image[] buttonBackgrounds;
    [SerializeField]
    private Color buttonBackgroundColor = Color.white;
    [SerializeField]
    private Color buttonBackgroundColorOnWhite = Color.grey;
    [SerializeField]
    private GameObject galleryButton;

    [SerializeField]
    private string activePage = string.Empty;
    private bool stampScrollExampleShown = false;

    public string ActivePage
    {
        get { return activePage; }
    }

    void Awake()
    {
        instance = this;
    }

    public void ShowPage(string page)
    {
        foreach (GameObject pageObject in pages)
        {
            pageObject.SetActive(pageObject.name == page);
        }
        activePage = page;
    }

    public void ActivateDrawingToolButton(string tool, bool unused)
    {
        foreach (Toggle toggle in toolToggles)
        {
            // A Toggle calls its listener only on a change, so the tool's own toggle is turned off
            // first: its mode method then runs even when it was already on.
            toggle.isOn = false;
            if (toggle.name == tool)
            {
                toggle.isOn = true;
            }
        }
    }

    public IEnumerator ShowStampScrollExample()
    {
        if (stampScrollExampleShown)
        {
            yield break;
        }
        stampScrollExampleShown = true;
        stampScrollExample.SetActive(true);
        yield return new WaitForSeconds(2f);
        stampScrollExample.SetActive(false);
    }

    public void SetButtonbackgroundsOnWhiteColor(bool onWhite)
    {
        foreach (Image background in buttonBackgrounds)
        {
            background.color = onWhite ? buttonBackgroundColorOnWhite : buttonBackgroundColor;
        }
    }

    public void MakeGalleryButtonActive(bool active)
    {
        galleryButton.SetActive(active);
    }
}
