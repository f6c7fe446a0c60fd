using UnityEngine;

/// <summary>
/// The page being coloured: its name, type and gallery thumbnail, which SaveLoad reads and updates
/// when it saves. Opening a page clears the canvas, shows the page and enables drawing.
/// </summary>
public class Coloring : Singleton<Coloring>
{
    // The page line art on the canvas.
    [SerializeField]
    private SpriteRenderer pageArt;
    // The object of SaveLoad's loaded drawing renderer; ClearCanvas hides it.
    [SerializeField]
    private GameObject loadedDrawing;

    public ColoringPageTypes CurrentType { get; set; }

    public string Name { get; set; }

    public GameObject CurrentThumbnailObject { get; set; }

    /// <summary>
    /// A Loaded type opens the saved drawing of that name, which holds its own line art; a clean
    /// type shows the given page art, or none for a clear page.
    /// </summary>
    public void OpenColoringPage(string name, Sprite page, ColoringPageTypes type, GameObject thumbnail)
    {
        // Shown first, so what sits under the coloring page is active while the drawing loads.
        WindowManager.instance.ShowPage("coloring");
        StampManager.Instance.DeactivateStampEditMode();
        // Also seeds DrawerMain.SortingOrder.
        DrawerMain.Instance.ClearCanvas();

        Name = name;
        CurrentType = type;
        CurrentThumbnailObject = thumbnail;

        // No art is left behind for the fill tool to fill against.
        pageArt.sprite = page;
        pageArt.gameObject.SetActive(page != null);
        if (page != null)
        {
            // Fits the art into the canvas, centred, keeping its aspect ratio.
            float width = page.rect.width / page.pixelsPerUnit;
            float height = page.rect.height / page.pixelsPerUnit;
            float scale = Mathf.Min(Screen.width / width, CanvasBackground.Instance.CanvasHeight / height);
            pageArt.transform.localScale = new Vector3(scale, scale, 1);
            pageArt.transform.position = new Vector3(Screen.width / 2f, CanvasBackground.Instance.CanvasMinY + CanvasBackground.Instance.CanvasHeight / 2f, pageArt.transform.position.z);
        }

        if (type == ColoringPageTypes.LoadedColoringPage || type == ColoringPageTypes.LoadedClearPage || type == ColoringPageTypes.LoadedMysteryPage || type == ColoringPageTypes.ColoredLoadedMandala)
        {
            loadedDrawing.SetActive(true);
            SaveLoad.Instance.DrawDrawingOnCanvas(name);
        }

        DrawerMain.Instance.DrawingEnabled = true;
        // A page begun: the device reminds the user to come back and finish it.
        PushNotifier.ScheduleNotificationFinishColoringPage();
    }
}
