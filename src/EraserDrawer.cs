using System.Collections.Generic;
using UnityEngine;
using Vectrosity;

/// <summary>
/// Erases by drawing strokes in the canvas background colour on the Background layer, so they
/// cover the colouring but stay under the page line art.
/// </summary>
public class EraserDrawer : MonoBehaviour, IDrawer
{
    [SerializeField] private Color eraserColor = Color.white;
    // Per mille of canvas height: 20 on a 1280 px canvas gives a 26 px stroke.
    [SerializeField] private int lineThicknessPromilOffScreenHeight = 20;

    private List<VectorLine> eraserLines = new List<VectorLine>();
    private VectorLine currentLine;
    private List<Vector3> currentPoints;
    private GameObject currentLineGameObject;
    private int lineCounter;
    private float lineThickness;

    public string SortingLayer { get; set; }

    public void AppStart()
    {
        lineThickness = Mathf.Round(lineThicknessPromilOffScreenHeight / 1000f * CanvasBackground.Instance.CanvasHeight);
    }

    public void ActivateDrawer()
    {
    }

    public void ChangeColor()
    {
    }

    public void DrawBegin(Vector3 touchPosition, int sortingOrder)
    {
        string lineName = "EraserLine-" + lineCounter;
        lineCounter++;

        currentPoints = new List<Vector3>();
        currentLine = new VectorLine(lineName, currentPoints, lineThickness, LineType.Continuous, Joins.Weld);
        // Starts as a tiny two-point line, so a tap alone still erases a dot.
        currentPoints.Add(touchPosition + new Vector3(-0.001f, 0f, 0f));
        currentPoints.Add(touchPosition);
        currentLine.color = eraserColor;
        currentLine.drawEnd = 1;
        currentLine.Draw3D();
        eraserLines.Add(currentLine);

        currentLineGameObject = GameObject.Find(lineName);
        currentLineGameObject.GetComponent<MeshRenderer>().sortingLayerName = "Background";
        currentLineGameObject.GetComponent<MeshRenderer>().sortingOrder = sortingOrder;

        DrawerMain.Instance.addToUndoStack(new UndoStackObject(currentLineGameObject, UndoAction.CreateObject));
    }

    public void DrawMove(Vector3 touchPosition)
    {
        if (touchPosition == currentPoints[currentPoints.Count - 1])
            return;
        currentPoints.Add(touchPosition);
        currentLine.drawEnd = currentPoints.Count - 1;
        currentLine.Draw3D();
    }

    public void DrawEnd()
    {
        // Finished strokes move under the zoom container so they follow pan and zoom.
        currentLineGameObject.transform.parent = ZoomContainer.Instance.transform;
        currentLine = null;
    }

    public void CancelCurrentDrawingAction()
    {
        eraserLines.Remove(currentLine);
        VectorLine.Destroy(ref currentLine);
    }

    public void ClearObjects()
    {
        VectorLine.Destroy(eraserLines);
        eraserLines.Clear();
        currentLine = null;
    }
}
