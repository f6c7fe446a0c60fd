using System.Collections.Generic;
using UnityEngine;
using Vectrosity;

/// <summary>
/// Shared state of the mandala line drawers: one entry in linePoints and vectroLines per line,
/// indexed by lineCounter, with one VectorLine per symmetry segment.
/// </summary>
public class MasterMandalaDrawer : MonoBehaviour
{
    [SerializeField] protected int numberOfSymmetrySegments = 8;

    protected string baseLineName;
    // Starts at -1 because InitObject increments before adding, making the first line index 0.
    protected int lineCounter = -1;
    protected List<List<Vector3>> linePoints = new List<List<Vector3>>();
    protected List<List<VectorLine>> vectroLines = new List<List<VectorLine>>();

    protected Vector3 pointStartTouch;
    protected int pointCounter;
    protected bool startLineDrawn;
    protected GameObject[] currentLineGameObjects;

    private float lineThickness;

    protected float LineThickness
    {
        get { return lineThickness; }
    }

    // Must be a key of DrawerMain.SortingOrder.
    public string SortingLayer { get; set; } = "Background";

    public virtual void AppStart()
    {
        SetThickness();
        ClearObjects();
    }

    public virtual void InitObject()
    {
    }

    public void ActivateDrawer()
    {
    }

    public void ChangeColor()
    {
    }

    public void ClearObjects()
    {
        foreach (List<VectorLine> lines in vectroLines)
        {
            VectorLine.Destroy(lines);
        }
        linePoints.Clear();
        vectroLines.Clear();
        lineCounter = -1;
        pointCounter = 0;
        startLineDrawn = false;
        InitObject();
    }

    protected void SetPropertiesOffCurrentLine()
    {
        foreach (VectorLine line in vectroLines[lineCounter])
        {
            line.color = Color.black;
            line.lineWidth = LineThickness;
        }
    }

    // The line points are relative to the zoom container's centre, so the segment lines sit on it.
    protected void setLinesToCorrectPosition()
    {
        foreach (GameObject g in currentLineGameObjects)
        {
            g.transform.parent = ZoomContainer.Instance.transform;
            g.transform.position = ZoomContainer.Instance.transform.position;
        }
    }

    // Same kind of formula as the stamp handles in StampManager: the width falls linearly from
    // 0.8% of screen height at a 3 inch diagonal to 0.4% at 10 inches, clamped outside that range;
    // e.g. 1080x1920 at 420 dpi (5.2 inches) gives 0.67%, or 13 px.
    private void SetThickness()
    {
        float lowerBoundInch = 3.0f;
        float upperBoundInch = 10.0f;

        float lowerBoundSize = 0.004f;
        float upperBoundSize = 0.008f;

        Vector2 heightWidthScreen = new Vector2(Screen.height, Screen.width);
        float screenInch = heightWidthScreen.magnitude / Screen.dpi;
        float size = Mathf.Clamp(
                lowerBoundSize + (((upperBoundInch - screenInch) * (upperBoundSize - lowerBoundSize)) / (upperBoundInch - lowerBoundInch))
                , lowerBoundSize, upperBoundSize);
        lineThickness = Mathf.Round(Screen.height * size);
    }
}
