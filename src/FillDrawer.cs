using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A tap fills the region of the page line art under the touch, bounded by dark pixels, as a new
/// sprite in the current colour laid exactly over the page; a tap on an earlier fill recolours it.
/// </summary>
public class FillDrawer : MonoBehaviour, IDrawer
{
    // The page line art; its sprite's texture holds the pixels that bound the fills.
    [SerializeField] private SpriteRenderer coloringPageRenderer;

    private List<SpriteRenderer> fillObjects = new List<SpriteRenderer>();
    private int fillCounter;
    private bool fillPending;
    private Vector3 pendingTouch;
    private int pendingSortingOrder;

    public string SortingLayer { get; set; }

    public void AppStart()
    {
    }

    public void ActivateDrawer()
    {
    }

    public void ChangeColor()
    {
    }

    // A fill is made when the touch ends; a touch that becomes a pan is cancelled before that.
    public void DrawBegin(Vector3 touchPosition, int sortingOrder)
    {
        pendingTouch = touchPosition;
        pendingSortingOrder = sortingOrder;
        fillPending = true;
    }

    private void Fill(Vector3 touchPosition, int sortingOrder)
    {
        Sprite page = coloringPageRenderer.sprite;
        if (page == null)
            return;

        Vector3 localTouch = coloringPageRenderer.transform.InverseTransformPoint(touchPosition);
        int x = Mathf.FloorToInt(localTouch.x * page.pixelsPerUnit + page.pivot.x + page.rect.x);
        int y = Mathf.FloorToInt(localTouch.y * page.pixelsPerUnit + page.pivot.y + page.rect.y);
        if (x < page.rect.x || x >= page.rect.x + page.rect.width || y < page.rect.y || y >= page.rect.y + page.rect.height)
            return;

        // Newest first, so the fill drawn on top is the one recoloured.
        for (int i = fillObjects.Count - 1; i >= 0; i--)
        {
            SpriteRenderer fill = fillObjects[i];
            if (fill.gameObject.activeSelf && fill.sprite.texture.GetPixel(x, y).a > 0f)
            {
                DrawerMain.Instance.addToUndoStack(new UndoStackObject(fill.gameObject, UndoAction.ChangeColorOfObject, fill.color));
                fill.color = DrawerMain.Instance.CurColor;
                return;
            }
        }

        Texture2D pageTexture = page.texture;
        int width = pageTexture.width;
        int height = pageTexture.height;
        Color32[] pagePixels = pageTexture.GetPixels32();
        if (IsBorder(pagePixels[y * width + x]))
            return;

        Color32[] fillPixels = FloodFill(pagePixels, width, height, x, y);

        Texture2D fillTexture = new Texture2D(width, height, TextureFormat.ARGB32, false);
        fillTexture.SetPixels32(fillPixels);
        fillTexture.Apply();

        GameObject fillObject = new GameObject("Floodfill-" + fillCounter);
        fillCounter++;
        SpriteRenderer fillRenderer = fillObject.AddComponent<SpriteRenderer>();
        fillRenderer.sprite = Sprite.Create(fillTexture, page.rect, new Vector2(page.pivot.x / page.rect.width, page.pivot.y / page.rect.height), page.pixelsPerUnit);
        fillRenderer.color = DrawerMain.Instance.CurColor;
        fillRenderer.sortingLayerName = "Background";
        fillRenderer.sortingOrder = sortingOrder;

        // The page is a child of the zoom container, so the same local placement lays the fill
        // exactly over it.
        fillObject.transform.SetParent(ZoomContainer.Instance.transform, false);
        fillObject.transform.localPosition = coloringPageRenderer.transform.localPosition;
        fillObject.transform.localScale = coloringPageRenderer.transform.localScale;

        fillObjects.Add(fillRenderer);
        DrawerMain.Instance.addToUndoStack(new UndoStackObject(fillObject, UndoAction.CreateFloodfillObject));
    }

    public void DrawMove(Vector3 touchPosition)
    {
    }

    public void DrawEnd()
    {
        if (fillPending)
            Fill(pendingTouch, pendingSortingOrder);
        fillPending = false;
    }

    public void CancelCurrentDrawingAction()
    {
        fillPending = false;
    }

    public void ClearObjects()
    {
        foreach (SpriteRenderer fill in fillObjects)
        {
            Destroy(fill.gameObject);
        }
        fillObjects.Clear();
    }

    // 4-neighbour fill over non-border pixels: white where filled, transparent elsewhere.
    private Color32[] FloodFill(Color32[] pagePixels, int width, int height, int startX, int startY)
    {
        Color32[] fillPixels = new Color32[width * height];
        Color32 filled = new Color32(255, 255, 255, 255);
        Stack<int> open = new Stack<int>();

        fillPixels[startY * width + startX] = filled;
        open.Push(startY * width + startX);
        while (open.Count > 0)
        {
            int index = open.Pop();
            int x = index % width;
            int y = index / width;
            if (x > 0) Visit(index - 1, pagePixels, fillPixels, filled, open);
            if (x < width - 1) Visit(index + 1, pagePixels, fillPixels, filled, open);
            if (y > 0) Visit(index - width, pagePixels, fillPixels, filled, open);
            if (y < height - 1) Visit(index + width, pagePixels, fillPixels, filled, open);
        }
        return fillPixels;
    }

    private void Visit(int index, Color32[] pagePixels, Color32[] fillPixels, Color32 filled, Stack<int> open)
    {
        if (fillPixels[index].a == 0 && !IsBorder(pagePixels[index]))
        {
            fillPixels[index] = filled;
            open.Push(index);
        }
    }

    // Dark, mostly opaque pixels are the line art.
    private bool IsBorder(Color32 pixel)
    {
        return pixel.a >= 128 && 0.299f * pixel.r + 0.587f * pixel.g + 0.114f * pixel.b < 128f;
    }
}
