/*
 * Drives a scripted scene through text commands and then inspects the scene objects, vector lines
 * and undo count that result. The commands are "open", "down/move/up" touches, "touch2"/"release"
 * pinches, "frames" and "call Object Method args". Small helpers find lines by object name, the
 * newest child of the zoom container, the stamp count, a renderer's sort order and whether an
 * object hangs directly under the zoom container. Most tests open one page in the default scene.
 * The fill and eraser tests write their own page image so that region coordinates are known
 * exactly. Every test ends by requiring that the engine logged no errors.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Vectrosity;
using Xunit;

// Lines, colours, line styles, pan and zoom, undo, clear, fill and eraser.
public class DrawingTests
{
    /// <summary>
    /// StartOnOwnPage writes a PNG under this same name, so the same "open" command loads the
    /// generated image instead of the bundled one.
    /// </summary>
    private const string Page = "Marlo_Venter_MandalaC1-01";
    /// <summary>
    /// Stroke ends its "up" where its last "move" was. Undo is one undo call, so concatenating it
    /// several times undoes several steps in one run.
    /// </summary>
    private const string Stroke = "down 300 1200\nmove 500 1300\nmove 700 1250\nup 700 1250\n", Undo = "call DrawerMain UndoLastDraw\n";

    /// <summary>
    /// Lines are found through their object names, such as MyLine-0 and MyLine-1, which the asserts
    /// show are numbered in creation order.
    /// </summary>
    private static VectorLine Line(string name) { return Scene.VectorLineOf(Scene.Find(name)); }

    /// <summary>
    /// Relies on each new drawing being appended as the last child of the zoom container, so
    /// anything added after a stroke would be returned instead.
    /// </summary>
    private static VectorLine LastLine() { Transform z = ZoomContainer.Instance.transform; return Line(z.GetChild(z.childCount - 1).name); }

    /// <summary>
    /// childCount also counts inactive children, so deactivated stamps are still included.
    /// </summary>
    private static int Stamps() { return Scene.Find("StampContainerParent").transform.childCount; }

    private static int Order(string name) { return Scene.Find(name).GetComponent<Renderer>().sortingOrder; }

    /// <summary>
    /// The null-conditional makes a missing object compare a null parent, which yields false, so
    /// destroyed lines and lines never made both read as off the canvas.
    /// </summary>
    private static bool OnCanvas(string name) { return Scene.Find(name)?.transform.parent == ZoomContainer.Instance.transform; }

    // 200x200 white, black squares A (pixels 20..90) and B (110..180); pixel p is at screen
    // 540 + (p - 100) * 5.4 across, 1280 + (p - 100) * 5.4 up: inside A (297,1037), inside B (783,1523).
    private static Scene StartOnOwnPage()
    {
        // Row-major pixels: the index of pixel (x, y) is y * 200 + x, and everything starts opaque
        // white.
        Color32[] px = Enumerable.Repeat(new Color32(255, 255, 255, 255), 200 * 200).ToArray();
        // Each square spans o..o+70 (71 pixels). A pixel turns black when its distance to the
        // nearest edge is under 3, which leaves a 3-pixel ring. For A, x 20..22 and 88..90 are
        // border, so 87 is inside and 21 is on the line.
        foreach (int o in new[] { 20, 110 })
            for (int y = o; y <= o + 70; y++)
                for (int x = o; x <= o + 70; x++)
                    if (Math.Min(Math.Min(x - o, o + 70 - x), Math.Min(y - o, o + 70 - y)) < 3) px[y * 200 + x] = new Color32(0, 0, 0, 255);
        Texture2D tex = new Texture2D(200, 200);
        tex.SetPixels32(px);
        // A unique temp folder per call keeps generated pages from different tests apart.
        string res = Path.Combine(Path.GetTempPath(), "coloringbook-page-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Path.Combine(res, "ColoringPagesSheet"));
        File.WriteAllBytes(Path.Combine(res, "ColoringPagesSheet", Page + ".png"), tex.EncodeToPNG());
        // The folder becomes the resource root, so "open Page" resolves to
        // ColoringPagesSheet/Page.png written just above.
        Scene scene = TestScene.Start(res);
        // Fill mode is on from the start, so plain taps in these tests flood-fill instead of
        // drawing.
        scene.Run("open " + Page + "\ncall DrawerMain ChangeDrawingModeToFill true");
        return scene;
    }

    [Fact]
    public void FreehandStrokesAndTapsDrawSplineLinesButNotFromTheBars()
    {
        Scene scene = TestScene.Start();
        // After Stroke, a tap at 400,900 still makes MyLine-1. The third stroke starts at 300,500,
        // which the test name places on a bar, so it must not reach the canvas.
        scene.Run("open " + Page + "\n" + Stroke + "down 400 900\nup 400 900\ndown 300 500\nmove 600 1000\nmove 700 1200\nup 700 1200");

        VectorLine line = Line("MyLine-0");
        Assert.True(OnCanvas("MyLine-0") && OnCanvas("MyLine-1") && !OnCanvas("MyLine-2"));
        // The raw touch positions must be among the drawn points up to drawEnd, so the spline adds
        // points between touches rather than moving them.
        foreach (Vector3 touch in new[] { new Vector3(300, 1200), new Vector3(500, 1300), new Vector3(700, 1250) })
            Assert.Contains(touch, line.points3.Take(line.drawEnd + 1));
        // Default blue at width 13. A tap gives drawEnd 1, which means two points.
        Assert.Equal((new Color32(0, 0, 255, 255), 13f, 1), (line.color, line.lineWidth, Line("MyLine-1").drawEnd));
        // Each newer stroke must sort above the previous one.
        Assert.True(Order("MyLine-1") > Order("MyLine-0"));

        // A straight stroke stays straight: 11 points in 20 px steps, 4 segments between each.
        scene.Run("down 200 1000\n" + string.Concat(Enumerable.Range(1, 11).Select(i => "move " + (200 + 20 * i) + " 1000\n")) + "up 420 1000");
        VectorLine straight = LastLine();
        // The 10 gaps between the 11 points, times 4 segments each, give indices 0..40, which is
        // why 41 points are checked for a flat y.
        Assert.Equal(40, straight.drawEnd);
        Assert.All(straight.points3.Take(41), p => Assert.InRange(p.y, 999f, 1001f));
        // Engine.Errors collects everything logged as an error during the run.
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void AColourButtonColoursStrokesToolsBarAndHistory()
    {
        Scene scene = TestScene.Start();
        // The colour is picked while eraser mode is on. MyLine-1, drawn afterwards, is an ordinary
        // red line, so picking a colour leaves the eraser.
        scene.Run("open " + Page + "\ncall DrawerMain ChangeDrawingModeToEraser true\ncall DrawerMain ChangeCurColor Color1\n" + Stroke + "down 300 1000\nmove 500 1100\nup 500 1100");

        Color red = new Color(1, 0, 0);
        Assert.Equal(new Color32(255, 0, 0, 255), Line("MyLine-1").color);
        // Both the Line tool button and the first history slot take the picked colour.
        Assert.Equal((red, red), (Scene.Find("Line").GetComponent<Image>().color, Scene.Find("History0").GetComponent<Image>().color));
        // The selected colour button shows its first child. History1 stays hidden because only one
        // colour has been used.
        Assert.True(Scene.Find("Color1").transform.GetChild(0).gameObject.activeSelf && !Scene.Find("History1").activeSelf);

        // A colour can also be given as comma-separated components. White here must turn the
        // toolbar grey rather than white.
        scene.Run("call DrawerMain ChangeCurColor 1,1,1");
        Assert.Equal(Color.grey, Scene.Find("ToolBar").GetComponent<Image>().color);
        // Fill, then eraser, then a colour: the mode returns to fill, the one active before the
        // eraser, and the rainbow button hides.
        scene.Run("call DrawerMain ChangeDrawingModeToFill true\ncall DrawerMain ChangeDrawingModeToEraser true\ncall DrawerMain ChangeCurColor Color3");
        Assert.True(DrawerMain.Instance.ActiveDrawingMode == DrawingModes.fill && !Scene.Find("RainbowButton").activeSelf);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void LineStylesThicknessAndRainbowApplyToTheNextStroke()
    {
        Scene scene = TestScene.Start();
        scene.Run("open " + Page);
        string[] styles = { "spray", "hearts" }; // with and without an end cap
        foreach (string style in styles)
        {
            scene.Run("call lineDrawerObject SetMaterial " + style + "\n" + Stroke);
            // The comparison ignores case, so a style name matches its texture whatever the
            // capitalisation.
            Assert.Equal(style.ToLowerInvariant(), LastLine().texture.name.ToLowerInvariant());
        }

        // Properties are set by calling their generated setter through "call"; only the next
        // stroke's width is checked.
        scene.Run("call lineDrawerObject set_LineThicknessPromilOffScreenHeight 20\n" + Stroke);
        Assert.Equal(26f, LastLine().lineWidth);
        // Rainbow is switched on in both the line drawer and DrawerMain. The zigzag makes a long
        // line so the colour cycle can repeat.
        scene.Run("call lineDrawerObject set_LineThicknessRelativePercentage 300\ncall lineDrawerObject ActivateRainbow\ncall DrawerMain ActivateRainbow\n" +
                  "down 100 800\nmove 200 900\nmove 300 800\nmove 400 900\nmove 500 800\nmove 600 900\nmove 700 800\nmove 800 900\nup 800 900");
        VectorLine rainbow = LastLine();
        Assert.Equal(77f, rainbow.lineWidth);
        Color32[] cycle = { Color.red, Color.yellow, Color.green, Color.blue, Color.magenta };
        // Only points whose colour is exactly one of the five cycle colours are kept, which drops
        // blended colours between them.
        var pure = Enumerable.Range(0, rainbow.drawEnd).Select(rainbow.GetColor).Where(c => cycle.Contains(c)).ToList();
        // Consecutive equal colours collapse into runs, so runs lists colour changes in order.
        var runs = pure.Where((c, i) => i == 0 || !c.Equals(pure[i - 1])).ToList();
        // At least five runs means one whole cycle is seen.
        Assert.True(runs.Count >= 5);
        for (int i = 1; i < runs.Count; i++)
            Assert.Equal(cycle[(Array.IndexOf(cycle, runs[i - 1]) + 1) % 5], runs[i]);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void TwoFingersZoomAStartedStrokeBecomesAZoomAndAFillOrHeldDragPans()
    {
        Scene scene = TestScene.Start();
        scene.Run("open " + Page + "\n" + Stroke);
        int changes = 0;
        // Counts zoom-change events, so the three pinch frames below can be checked to report
        // three changes.
        ZoomContainer.Instance.OnZoomChanged += () => changes++;
        Transform zoom = ZoomContainer.Instance.transform;

        // The fingers go from 200 apart to 400 apart (scale 2), then both move by 50,100 while
        // keeping their spacing.
        scene.Run("touch2 400 1200 600 1200\ntouch2 300 1200 700 1200\ntouch2 350 1300 750 1300");
        Assert.True(ZoomContainer.Instance.Zooming);
        scene.Run("release");
        Assert.False(ZoomContainer.Instance.Zooming);
        Assert.Equal((new Vector3(2, 2, 2), new Vector3(630, 1460, 0), 3), (zoom.localScale, zoom.position, changes));
        // The line sits at local -540,-1280, so in world space it lands at 630 - 2*540 = -450 and
        // 1460 - 2*1280 = -1100.
        Assert.Equal(new Vector3(-450, -1100, 0), Scene.Find("MyLine-0").transform.position);

        // A stroke already under way when a second finger arrives turns into a zoom, so MyLine-1
        // never reaches the canvas.
        scene.Run("call ZoomContainer ResetZoom\ndown 400 1200\nmove 450 1250\nmove 500 1300\ntouch2 500 1300 600 1300\ntouch2 450 1300 650 1300\nrelease");
        Assert.False(OnCanvas("MyLine-1"));
        Assert.Equal((new Vector3(2, 2, 2), new Vector3(530, 1260, 0)), (zoom.localScale, zoom.position));

        // A line-mode finger held still past the multi-touch window pans instead of drawing.
        scene.Run("call ZoomContainer ResetZoom\ndown 300 1200\nframes 12\nmove 310 1200\nmove 400 1200\nmove 500 1200\nup 500 1200");
        // The pan moves the container from 540 to 740, the finger's 200 px, and the undo count
        // still holds only the first stroke.
        Assert.Equal((new Vector3(740, 1280, 0), 1), (zoom.position, Scene.UndoCount()));

        scene.Run("call ZoomContainer ResetZoom\ncall DrawerMain ChangeDrawingModeToFill true\ndown 500 1000\nmove 550 1050\nmove 600 1100\nmove 700 1200\nup 700 1200");
        // A drag in fill mode pans too, and it makes neither a fill object nor an undo step.
        Assert.Equal((new Vector3(640, 1380, 0), 1), (zoom.position, Scene.UndoCount()));
        Assert.Null(Scene.Find("Floodfill-0"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void AStrokeCancelledByASecondFingerLeavesNoUndoStep()
    {
        Scene scene = TestScene.Start();
        // A stroke that a second finger interrupts, followed by the pinch's release.
        const string Cancelled = "down 300 1000\nmove 400 1050\nmove 500 1100\ntouch2 500 1100 700 1100\nrelease\n";
        // A single undo removes MyLine-0, so the cancelled stroke left no undo step of its own.
        scene.Run("open " + Page + "\n" + Stroke + Cancelled + Undo);
        Assert.Null(Scene.Find("MyLine-0"));

        // The same holds in the mandala creator: the undo removes the one real mandala line and
        // hides the OK button again.
        scene.Run("call MandalaCreator OpenCreator\ndown 560 1300\nmove 580 1320\nmove 640 1360\nup 640 1360\n" + Cancelled + Undo);
        Assert.False(Scene.Find("DiamondMandalaLine-0-0").activeSelf || Scene.Find("MandalaOkButton").activeSelf);
        // One more stroke and two undos bring the count to zero, which again leaves no step from
        // the cancelled stroke.
        scene.Run("down 400 1000\nmove 420 1020\nmove 450 1100\nup 450 1100\n" + Undo + Undo);
        Assert.Equal(0, Scene.UndoCount());
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void UndoRemovesStrokesNewestFirst()
    {
        Scene scene = TestScene.Start();
        scene.Run("open " + Page + "\n" + Stroke + "down 300 1000\nmove 500 1100\nup 500 1100\n");
        scene.Run(Undo);
        Assert.True(OnCanvas("MyLine-0") && Scene.Find("MyLine-1") == null);
        scene.Run(Undo);
        Assert.Null(Scene.Find("MyLine-0"));
        scene.Run(Undo);
        // An undo with nothing left reports the canvas clear and no save needed.
        Assert.True(Scene.UndoCount() == 0 && DrawerMain.Instance.BoolCanvasClear && !DrawerMain.Instance.BoolSaveNecessary);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void ClearAsksOnlyWhenDrawnAndRemovesEverything()
    {
        Scene scene = TestScene.Start();
        GameObject popup = Scene.Find("ClearPopup");
        // On an untouched page askClear shows no popup.
        scene.Run("open " + Page + "\ncall DrawerMain askClear");
        Assert.False(popup.activeSelf);

        // A line, a fill at the page centre, a stamp and a zoom are all made before asking, so the
        // clear has everything to remove.
        scene.Run("call DrawerMain ChangeCurColor Color4\n" + Stroke + "call DrawerMain ChangeDrawingModeToFill true\ndown 540 1280\nup 540 1280\n" +
                  "call DrawerMain ChangeDrawingModeToStamp true\ncall stampDrawerObject set_StampMother stamp1\ndown 500 1500\nup 500 1500\n" +
                  "touch2 400 1200 600 1200\ntouch2 300 1200 700 1200\nrelease\ncall DrawerMain askClear");
        Assert.True(popup.activeSelf);
        Assert.NotNull(Scene.Find("Floodfill-0"));

        scene.Run("call PopupManager ConfirmClear");
        Assert.False(popup.activeSelf || OnCanvas("MyLine-0") || Scene.Find("Floodfill-0") != null);
        // Stamps and undo steps must both be gone, so their sum has to be zero.
        Assert.Equal(0, Stamps() + Scene.UndoCount());
        Assert.Equal(Vector3.one, ZoomContainer.Instance.transform.localScale);
        // Clearing also resets the colour to blue and selects Color0.
        Assert.True(DrawerMain.Instance.CurColor == new Color(0, 0, 1) && Scene.Find("Color0").transform.GetChild(0).gameObject.activeSelf);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void FillFillsTheTappedRegionAndRecoloursAnEarlierFill()
    {
        Scene scene = StartOnOwnPage();
        // Pixel 55 maps to 540 - 45*5.4 = 297 and 1280 - 243 = 1037, and pixel 145 maps to
        // 783,1523. The tap at 116 hits A's border (pixel x about 21.5), and the tap at y 700
        // falls below the image, so neither adds a fill.
        scene.Run("call DrawerMain ChangeCurColor Color1\ndown 297 1037\nup 297 1037\n" +
                  "call DrawerMain ChangeCurColor Color3\ndown 783 1523\nup 783 1523\ndown 116 1037\nup 116 1037\ndown 500 700\nup 500 700");
        SpriteRenderer a = Scene.Find("Floodfill-0").GetComponent<SpriteRenderer>(), b = Scene.Find("Floodfill-1").GetComponent<SpriteRenderer>();
        // Fills sit on the Background sorting layer.
        Assert.Equal((new Color(1, 0, 0), new Color(0, 1, 0), "Background"), (a.color, b.color, a.sortingLayerName));
        Assert.True(b.sortingOrder > a.sortingOrder);
        Assert.Equal(ZoomContainer.Instance.transform, a.transform.parent);
        // Filled (white) inside A only: not on its border, outside it, or in B.
        Assert.Equal(new[] { 1f, 1f, 0f, 0f, 0f }, new[] { 55, 87, 21, 100, 145 }.Select(p => a.sprite.texture.GetPixel(p, p == 87 ? 23 : p).a));

        // A second tap inside A recolours Floodfill-0 green and creates no Floodfill-2.
        scene.Run("down 300 1040\nup 300 1040");
        Assert.True(a.color == new Color(0, 1, 0) && Scene.Find("Floodfill-2") == null);
        scene.Run(Undo);
        // Undoing a recolour restores the earlier colour rather than removing the fill.
        Assert.Equal(new Color(1, 0, 0), a.color);
        scene.Run(Undo);
        Assert.False(b.gameObject.activeSelf);

        // Turning fill off hides the Fill button and falls back to line mode.
        scene.Run("call DrawerMain SetFloodfillEnabled false");
        Assert.True(!Scene.Find("Fill").activeSelf && DrawerMain.Instance.ActiveDrawingMode == DrawingModes.line);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void EraserStrokesInTheBackgroundColourUnderTheLineArt()
    {
        Scene scene = StartOnOwnPage();
        // A is filled first in the default blue, then the eraser stroke crosses it.
        scene.Run("down 297 1037\nup 297 1037\ncall DrawerMain ChangeDrawingModeToEraser true\n" +
                  "down 250 1000\nmove 300 1050\nmove 350 1000\nup 350 1000");
        VectorLine eraser = Line("EraserLine-0");
        // Eraser lines use the white page background.
        Assert.True(OnCanvas("EraserLine-0") && eraser.color.Equals(new Color32(255, 255, 255, 255)));
        Assert.Contains(new Vector3(350, 1000), eraser.points3.Take(eraser.drawEnd + 1));
        Assert.Equal("Background", Scene.Find("EraserLine-0").GetComponent<Renderer>().sortingLayerName);
        // The eraser must sort above the fill on the same Background layer.
        Assert.True(Order("EraserLine-0") > Order("Floodfill-0"));

        scene.Run(Undo);
        Assert.Null(Scene.Find("EraserLine-0"));
        // EraserLine-1 shows the numbering continues after an undo. Picking a colour returns to
        // fill, the mode in use before the eraser.
        scene.Run("down 250 1000\nmove 300 1050\nup 300 1050\ncall DrawerMain ChangeCurColor Color2");
        Assert.True(DrawerMain.Instance.ActiveDrawingMode == DrawingModes.fill && OnCanvas("EraserLine-1"));
        // ClearCanvas also removes eraser lines.
        scene.Run("call DrawerMain ClearCanvas");
        Assert.Null(Scene.Find("EraserLine-1"));
        Assert.Empty(Engine.Errors);
    }
}
