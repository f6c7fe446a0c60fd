using System.Collections.Generic;
using UnityEngine;
using Vectrosity;

/// <summary>
/// The mandala creator page: owns the mandala drawer, records the drawn lines and their points
/// for undo, and saves the new mandala on OK.
/// </summary>
public class MandalaCreator : Singleton<MandalaCreator>
{
    [SerializeField] private DiamondMandalaDrawer drawer;
    [SerializeField] private GameObject okButton;
    // The symmetry guide lines shown while designing.
    [SerializeField] private GameObject helperLines;

    private List<List<Vector3>> mandalaLinePoints = new List<List<Vector3>>();
    private List<List<VectorLine>> mandalaLines = new List<List<VectorLine>>();

    public IDrawer ActiveCreatorDrawingTool
    {
        get { return drawer; }
    }

    // DrawerMain starts only its own drawers, so the creator starts its drawer itself.
    void Start()
    {
        drawer.SortingLayer = "Background";
        drawer.AppStart();
    }

    public void OpenCreator()
    {
        Coloring.Instance.OpenColoringPage("", null, ColoringPageTypes.CleanCreatedMandala, null);
        WindowManager.instance.ShowPage("mandalacreator");
        DrawerMain.Instance.ChangeDrawingModeToMandalaCreator(true);
        ShowHelperLines(true);
        SetOkButtonStatus(false);
    }

    public void OnOkButton()
    {
        SaveLoad.Instance.SaveCreatedMandala();
        // The design is saved once: the canvas is cleared so leaving the app saves nothing more,
        // and the line tool is back for the next page.
        DrawerMain.Instance.ClearCanvas();
        DrawerMain.Instance.DrawingEnabled = false;
        ShowHelperLines(false);
        WindowManager.instance.ActivateDrawingToolButton("Line", false);
        WindowManager.instance.ShowPage("index");
    }

    // The points counter lets undo drop the points of this line, which are recorded at its end.
    public void addLineToUndoStackBeforeAddingPoints(string firstPartOfLineName, int numberOfLines)
    {
        DrawerMain.Instance.addToUndoStack(new UndoStackObject(UndoAction.RemoveSymmetryLines, firstPartOfLineName, numberOfLines, mandalaLinePoints.Count, false));
    }

    public void addLinePoints(List<Vector3> points)
    {
        mandalaLinePoints.Add(points);
    }

    public void undoLastLinePoints(int counter)
    {
        if (counter < mandalaLinePoints.Count)
        {
            mandalaLinePoints.RemoveRange(counter, mandalaLinePoints.Count - counter);
        }
    }

    public void registerNewMandalaLines(List<VectorLine> lines)
    {
        mandalaLines.Add(lines);
    }

    public void ClearObjects()
    {
        mandalaLinePoints.Clear();
        mandalaLines.Clear();
        drawer.ClearObjects();
    }

    public void SetOkButtonStatus(bool status)
    {
        okButton.SetActive(status);
    }

    public void ShowHelperLines(bool show)
    {
        helperLines.SetActive(show);
    }
}
