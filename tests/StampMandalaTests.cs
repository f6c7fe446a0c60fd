/*
 * Places, edits, undoes and saves stamps, and drives the mandala creator, through scripted
 * touches. Stamps() snapshots the container's children in sibling order, so order asserts follow
 * drawing order, and "to the front" means last. At compares world positions to one decimal.
 * DragStamp2 and PlaceSecond build a common start of two stamp2 copies, A at 500,1000 and B at
 * 800,1500, with edit mode ended.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Stamps and the mandala creator, through the scene as the example builds it.
public class StampMandalaTests
{
    // Stamp tool on, then stamp2 pressed, left gradually over its top (y 220) and dragged onto the canvas at 500,1000.
    private const string DragStamp2 = "open Marlo_Venter_MandalaC1-01\ncall WindowManager ActivateDrawingToolButton Stamp false\n"
        + "down 400 120\nmove 400 200\nmove 400 235\nmove 400 300\nmove 400 800\nmove 500 1000\nup 500 1000\n";
    // Tap on empty canvas (ends edit mode), tap again (places stamp2 at 800,1500), tap (ends edit mode).
    private const string PlaceSecond = "down 800 1500\nup 800 1500\ndown 800 1500\nup 800 1500\ndown 800 1500\nup 800 1500\nframes 20\n";

    /// <summary>
    /// Inactive children are included, so deleted or hidden stamps keep their places in the list.
    /// </summary>
    private static List<GameObject> Stamps()
    {
        Transform parent = StampManager.Instance.StampContainerParent;
        return Enumerable.Range(0, parent.childCount).Select(i => parent.GetChild(i).gameObject).ToList();
    }

    private static void At(GameObject stamp, float x, float y)
    {
        // Precision 1 compares to one decimal place.
        Assert.Equal(x, stamp.transform.position.x, 1);
        Assert.Equal(y, stamp.transform.position.y, 1);
    }

    [Fact]
    public void PickAndPlace()
    {
        Scene scene = TestScene.Start();
        // A tap on stamp1 picks nothing, and a later drag from beside it out over its top does not either.
        scene.Run("open Marlo_Venter_MandalaC1-01\ncall WindowManager ActivateDrawingToolButton Stamp false\ndown 150 120\nup 150 120\n"
            + "down 275 120\nmove 150 150\nmove 150 300\nmove 150 800\nmove 500 1000\nup 500 1000");
        Assert.Empty(Stamps());
        scene.Run(DragStamp2);
        // Dragging stamp2 out selects its toggle.
        Assert.True(Scene.Find("stamp2").GetComponent<Toggle>().isOn);
        GameObject a = Assert.Single(Stamps());
        At(a, 500, 1000);
        // A stamp's default width is 192.
        Assert.Equal(192f, a.GetComponent<RectTransform>().sizeDelta.x, 1);
        Assert.Equal("stamp2", a.GetComponent<StampContainerObject>().SpriteName);
        // The first child is shown while the stamp is being edited.
        Assert.True(a.transform.GetChild(0).gameObject.activeSelf);

        // The first tap on empty canvas only ends edit mode and adds no stamp.
        scene.Run("down 800 1500\nup 800 1500");
        Assert.Single(Stamps());
        Assert.False(a.transform.GetChild(0).gameObject.activeSelf);

        // The next tap places a new stamp2 at the tap point, already in edit mode.
        scene.Run("down 800 1500\nup 800 1500");
        Assert.Equal(2, Stamps().Count);
        At(Stamps()[1], 800, 1500);
        Assert.True(Stamps()[1].transform.GetChild(0).gameObject.activeSelf);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void EditMovesRotatesResizesFlipsAndDeletes()
    {
        Scene scene = TestScene.Start();
        scene.Run(DragStamp2 + PlaceSecond);
        GameObject a = Stamps()[0];
        // Undo count before editing, so each edit's snapshots can be counted.
        int undo = Scene.UndoCount();

        // Touch A: to the front, one snapshot; drag it by (-100, 100).
        scene.Run("down 500 1000\nmove 502 1002\nmove 450 1050\nmove 402 1102\nup 402 1102");
        // The touched stamp moves to the end of the container, drawn in front.
        Assert.Equal(a, Stamps()[1]);
        Assert.Equal(undo + 1, Scene.UndoCount());
        // The first 2 px move is taken up, and the drag from 502,1002 to 402,1102 moves A by
        // -100,+100 to 400,1100.
        At(a, 400, 1100);

        // Corner handle (angle 45) from 125,125 off the centre to 250 straight above: 45 degrees, 192 * 250 / 176.8.
        scene.Run("down 525 1225\nmove 520 1230\nmove 440 1320\nmove 400 1350\nup 400 1350");
        Assert.Equal(45f, a.transform.eulerAngles.z, 1);
        Assert.Equal(271.5f, a.GetComponent<RectTransform>().sizeDelta.x, 0);

        scene.Run("call StampManager FlipActiveStampOnXAxis\ncall StampManager FlipActiveStampOnYAxis");
        Transform image = a.transform.GetChild(1);
        // Child 1 holds the image, and flipping both axes makes its scale -1,-1.
        Assert.Equal(new Vector3(-1, -1, 1), image.localScale);

        // Dragged past the top left: kept on the page border.
        scene.Run("down 400 1100\nmove 402 1102\nmove 200 1500\nmove 0 1900\nmove -200 2100\nup -200 2100");
        // x is held at 0 and y at 1280 + 1920 * 0.33 = 1913.6.
        At(a, 0, 1280 + 1920 * 0.33f);

        // Leaving edit mode punches the stamp, then its scale is back.
        scene.Run("down 800 900\nup 800 900");
        // Leaving edit mode animates the image's scale. After 20 frames it returns to the flipped
        // scale.
        Assert.NotEqual(new Vector3(-1, -1, 1), image.localScale);
        scene.Run("frames 20");
        Assert.Equal(new Vector3(-1, -1, 1), image.localScale);

        // The tap brings B to the end, so index 1 is B when it is deleted. Deleting only
        // deactivates it.
        scene.Run("down 800 1500\nup 800 1500\ncall StampManager DeleteActiveStamp");
        Assert.False(Stamps()[1].activeSelf);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void UndoNewestFirst()
    {
        Scene scene = TestScene.Start();
        scene.Run(DragStamp2 + PlaceSecond);
        GameObject a = Stamps()[0], b = Stamps()[1];
        scene.Run("down 500 1000\nmove 502 1002\nmove 402 1102\nup 402 1102\ncall StampManager FlipActiveStampOnXAxis");
        scene.Run("down 800 1500\nup 800 1500\ncall StampManager DeleteActiveStamp\nframes 20");
        // After B is deleted and inactive, the order is back to A, B.
        Assert.Equal(new[] { a, b }, Stamps());

        scene.Run("call DrawerMain UndoLastDraw");
        // The first undo brings the deleted B back.
        Assert.True(b.activeSelf);
        scene.Run("call DrawerMain UndoLastDraw");
        // Undoing B's touch puts it back behind A.
        Assert.Equal(new[] { b, a }, Stamps());
        scene.Run("call DrawerMain UndoLastDraw");
        // Undoing A's edit restores its order, position and unflipped scale together.
        Assert.Equal(new[] { a, b }, Stamps());
        At(a, 500, 1000);
        Assert.Equal(Vector3.one, a.transform.GetChild(1).localScale);
        // One frame lets the removed stamp disappear from the container before the count.
        scene.Run("call DrawerMain UndoLastDraw\nframes 1");
        Assert.Equal(new[] { a }, Stamps());
        scene.Run("call DrawerMain UndoLastDraw\nframes 1");
        Assert.Empty(Stamps());
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void InstantiateStampByName()
    {
        Scene scene = TestScene.Start();
        // Instantiating by name places the stamp at screen centre 540,960 and closes the stamp
        // bar.
        scene.Run("open Marlo_Venter_MandalaC1-01\ncall StampManager InstantiateStamp stamp3");
        GameObject stamp = Assert.Single(Stamps());
        Assert.Equal("stamp3", stamp.GetComponent<StampContainerObject>().SpriteName);
        At(stamp, 540, 960);
        Assert.False(Scene.Find("StampBar").activeSelf);
        Assert.True(Scene.Find("ToolBar").activeInHierarchy && Scene.Find("ColorBar").activeInHierarchy);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void AStampFollowsThePageUnderZoomAndIsSavedAtItsPagePoint()
    {
        Scene scene = TestScene.Start();
        scene.Run(DragStamp2);
        GameObject a = Stamps()[0];
        RectTransform handle = (RectTransform)a.transform.GetChild(0).GetChild(0);
        // The handle's on-screen size, which must not change under zoom.
        float handleSize = handle.sizeDelta.x * handle.lossyScale.x;
        // x2 about 510,1200: the page point under 500,1000 goes to 490,800.
        scene.Run("touch2 500 1200 520 1200\ntouch2 490 1200 530 1200\nrelease");
        At(a, 490, 800);
        // On screen the stamp doubles from 192 to 384, while the handle keeps its size.
        Assert.Equal(384f, a.GetComponent<RectTransform>().sizeDelta.x * a.transform.lossyScale.x, 1);
        Assert.Equal(handleSize, handle.sizeDelta.x * handle.lossyScale.x, 1);

        // Placed at x2 on screen 800,1500 (the zoom ended edit mode): page point 655,1350.
        scene.Run("down 800 1500\nup 800 1500\ncall SaveLoad SaveTotalDrawing");
        string xml = File.ReadAllText(Path.Combine(Application.persistentDataPath, Coloring.Instance.Name + ".xml"));
        // Carriage returns are stripped so the match works whatever line ending the XML has. The
        // saved width is the unzoomed 192.
        Assert.Contains("<posX>655</posX>\n    <posY>1350</posY>\n    <width>192</width>", xml.Replace("\r", ""));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void AnUndoneResizeLastsThroughTheSave()
    {
        Scene scene = TestScene.Start();
        // Out of edit mode and back in (one snapshot), then a corner handle drags it larger.
        scene.Run(DragStamp2 + "down 800 1500\nup 800 1500\ndown 500 1000\nup 500 1000\ndown 596 1096\nmove 600 1100\nmove 660 1170\nup 660 1170");
        // The second drag on a corner handle grows the stamp past 300.
        Assert.True(Stamps()[0].GetComponent<RectTransform>().sizeDelta.x > 300);
        scene.Run("call DrawerMain UndoLastDraw\ncall SaveLoad SaveTotalDrawing");
        // After the resize is undone, the save records the original width.
        Assert.Contains("<width>192</width>", File.ReadAllText(Path.Combine(Application.persistentDataPath, Coloring.Instance.Name + ".xml")));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void MandalaCreatorDrawsUndoesAndSaves()
    {
        Scene scene = TestScene.Start();
        scene.Run("call MandalaCreator OpenCreator");
        Assert.Equal("mandalacreator", WindowManager.instance.ActivePage);
        Assert.Equal(ColoringPageTypes.CleanCreatedMandala, Coloring.Instance.CurrentType);
        Assert.False(Scene.Find("MandalaOkButton").activeSelf);

        // A drag starting 28 px from the centre: snapped, an ellipse of radii 160, 120 in 8 rotated copies.
        string dump = scene.Run("down 560 1300\nmove 580 1320\nmove 640 1360\nmove 700 1400\nup 700 1400\ndump ZoomContainer");
        for (int i = 0; i < 8; i++)
        {
            GameObject copy = Scene.Find("DiamondMandalaLine-0-" + i);
            // Copy i is turned i * 45 degrees, and every copy is centred at 540,1280.
            Assert.Equal(i * 45f, copy.transform.eulerAngles.z, 1);
            Assert.Equal(new Vector3(540, 1280, 0), copy.transform.position);
        }
        List<Vector3> points = Scene.VectorLineOf(Scene.Find("DiamondMandalaLine-0-0")).points3;
        Assert.Equal(new Vector3(160, 0, 0), points[0]);
        Assert.Equal(-160f, points[2].x, 1);
        Assert.Contains("DiamondMandalaLine-0-7 pos=(540,1280) scale=(1.00,1.00) rot=315", dump);
        Assert.True(Scene.Find("MandalaOkButton").activeSelf);

        // A tap makes a dot; a second drag, then undo hides its copies and drops its points.
        scene.Run("down 700 1600\nup 700 1600\ndown 400 1000\nmove 420 1020\nmove 450 1100\nup 450 1100");
        // A tap draws a dot line with drawEnd 1, meaning two points.
        Assert.Equal(1, Scene.VectorLineOf(Scene.Find("DiamondMandalaLine-1-0")).drawEnd);
        scene.Run("call DrawerMain UndoLastDraw");
        // The undo hides all eight copies of the second drag and keeps the dot and the OK button.
        Assert.All(Enumerable.Range(0, 8), i => Assert.False(Scene.Find("DiamondMandalaLine-2-" + i).activeSelf));
        Assert.True(Scene.Find("DiamondMandalaLine-1-0").activeSelf && Scene.Find("MandalaOkButton").activeSelf);

        scene.Run("call MandalaCreator OnOkButton");
        string dir = Path.Combine(Application.persistentDataPath, "createdMandala");
        string png = Assert.Single(Directory.GetFiles(dir, "mandala_*.png"), f => !f.EndsWith("_thumb.png"));
        string name = "createdMandala/" + Path.GetFileNameWithoutExtension(png);
        Assert.True(File.Exists(Path.Combine(dir, Path.GetFileNameWithoutExtension(png) + "_thumb.png")));
        // The new design is listed under My Designs. The search includes inactive thumbnails.
        Assert.Contains(Scene.Find("My Designs").GetComponentsInChildren<ColoringPageThumbnail>(true), t => t.ColoringPageName == name);
        Assert.Empty(Engine.Errors);
    }
}
