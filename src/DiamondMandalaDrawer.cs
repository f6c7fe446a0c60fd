/*
 * Draws mandala ellipses that repeat as rotated copies around the centre of the zoom container.
 * InitObject prepares an empty point list and one VectorLine per symmetry segment for the next
 * line. DrawBegin stores the start point. The first DrawMove or DrawEnd calls DrawStartLine, which
 * finds the segment objects by name, rotates them and records undo. DrawMove reshapes the ellipse
 * on each call. DrawEnd finishes the line, hands it to MandalaCreator and calls InitObject again,
 * so an empty line slot is ready for the next touch.
 */
using System.Collections.Generic;
using UnityEngine;

public class DiamondMandalaDrawer : MasterMandalaDrawer, IDrawer
{
    /// <summary>
    /// Init for MandalaLineDrawer
    /// </summary>
    public override void AppStart()
    {
        // Segment objects are named baseLineName-lineCounter-segment and are found again by that
        // name in DrawStartLine.
        baseLineName = "DiamondMandalaLine";
        base.AppStart();
    }

    /// <summary>
    /// each new Line has to be inited first
    /// </summary>
    public override void InitObject()
    {
        // Advancing lineCounter first makes it the index of the list entries added on the next two
        // lines.
        lineCounter++;
        linePoints.Add(new List<Vector3>(5));
        vectroLines.Add(new List<Vectrosity.VectorLine>());
        for (int i = 0; i < numberOfSymmetrySegments; i++)
        {
            // Every segment line is built on the same linePoints entry, so the ellipse written
            // through segment 0 in DrawMove is what each rotated copy draws.
            vectroLines[lineCounter].Add(new Vectrosity.VectorLine(baseLineName + "-" + lineCounter + "-" + i, linePoints[lineCounter], LineThickness, Vectrosity.LineType.Continuous, Vectrosity.Joins.Fill));
        }
        SetPropertiesOffCurrentLine();
    }

    /// <summary>
    /// set start of a line
    /// </summary>
    /// <param name="touchPosition">from last touch</param>
    public void DrawBegin(Vector3 touchPosition, int sortingOrder)
    {
        // Keeps the start point as an offset from the zoom container's position, the same space
        // the line objects use.
        touchPosition -= Singleton<ZoomContainer>.Instance.transform.position;
        pointStartTouch = touchPosition;
        // Screen.height / 25 is integer division: on a 1000 px tall screen, a start within 40 px
        // of the container snaps to (0,0,0), so the mandala is centred exactly.
        if (pointStartTouch.magnitude < Screen.height / 25)
        {
            Debug.Log("Unitytest: snap to centre");
            pointStartTouch = new Vector3(0f, 0f, 0f);
        }
    }

    /// <summary>
    /// visualising of MandalaLine
    /// </summary>
    /// <param name="touchPosition">current touch position</param>
    public void DrawMove(Vector3 touchPosition)
    {
        touchPosition -= Singleton<ZoomContainer>.Instance.transform.position;
        // The line objects are looked up and rotated on the first move, not in DrawBegin.
        if (!startLineDrawn)
        {
            DrawStartLine();
        }

        pointCounter++;
        // The start point is the centre and the touch's x and y offsets are the radii: a drag from
        // (0,0) to (120,50) gives radii 120 and 50.
        vectroLines[lineCounter][0].MakeEllipse(pointStartTouch, touchPosition.x - pointStartTouch.x, touchPosition.y - pointStartTouch.y);

        //make symmetry
        {
            for (int i = 0; i < numberOfSymmetrySegments; i++)
                vectroLines[lineCounter][i].Draw3D();
        }
        setLinesToCorrectPosition();
        foreach (GameObject g in currentLineGameObjects)
        {
            // Sorting order 2 keeps the line being drawn above finished lines, which DrawEnd
            // lowers to 1.
            g.GetComponent<MeshRenderer>().sortingLayerName = "ColoringPage";
            g.GetComponent<MeshRenderer>().sortingOrder = 2;
        }
    }

    /// <summary>
    /// end of line
    /// </summary>
    public void DrawEnd()
    {
        if (!startLineDrawn)
        {
            DrawStartLine();
        }

        // pointCounter is 1 after DrawStartLine alone and at least 2 once DrawMove has run, so
        // this branch handles a tap with no drag.
        if (pointCounter <= 1)
        {
            // A tap becomes a segment one unit long from the start point, so it shows as a dot.
            linePoints[lineCounter][0] = pointStartTouch + new Vector3(0f, 0f, 0.0f);
            linePoints[lineCounter][1] = pointStartTouch + new Vector3(1f, 0f, 0.0f);
            for (int i = 0; i < numberOfSymmetrySegments; i++)
            {
                vectroLines[lineCounter][i].drawEnd = 1; //so there will not be two points drawn for the point mandala
                vectroLines[lineCounter][i].SetColor(Color.black);
                vectroLines[lineCounter][i].Draw3D();
            }
            foreach (GameObject g in currentLineGameObjects)
            {
                g.GetComponent<MeshRenderer>().sortingLayerName = "ColoringPage";
                g.GetComponent<MeshRenderer>().sortingOrder = 1;
                g.layer = LayerMask.NameToLayer("CreatedColoringPage");
            }
        }
        else
        {
            for (int i = 0; i < numberOfSymmetrySegments; i++)
            {
                vectroLines[lineCounter][i].SetColor(Color.black);
                vectroLines[lineCounter][i].Draw3D();
            }
            foreach (GameObject g in currentLineGameObjects)
            {
                g.GetComponent<MeshRenderer>().sortingOrder = 1;
                g.layer = LayerMask.NameToLayer("CreatedColoringPage");
            }
            // Only dragged lines pass their points to MandalaCreator; a tap dot is registered
            // below as lines but not as points.
            Singleton<MandalaCreator>.Instance.addLinePoints(linePoints[lineCounter]);
        }

        setLinesToCorrectPosition();
        // Resetting pointCounter and startLineDrawn before InitObject lets the next touch run
        // DrawStartLine for the new lineCounter.
        pointCounter = 0;
        startLineDrawn = false;
        Singleton<MandalaCreator>.Instance.registerNewMandalaLines(vectroLines[lineCounter]);
        InitObject();
        Singleton<MandalaCreator>.Instance.SetOkButtonStatus(true);
    }

    private void DrawStartLine()
    {
        currentLineGameObjects = new GameObject[numberOfSymmetrySegments];
        for (int i = 0; i < numberOfSymmetrySegments; i++)
        {
            currentLineGameObjects[i] = GameObject.Find(baseLineName + "-" + lineCounter + "-" + i);
            currentLineGameObjects[i].GetComponent<RectTransform>().pivot = new Vector2(0.5f, 0.5f);
            // Each copy is rotated by i*360/n degrees about its centre: with 8 segments the copies
            // sit at 0, 45, … 315 degrees.
            currentLineGameObjects[i].GetComponent<RectTransform>().Rotate(new Vector3(0f, 0f, i * 360f / numberOfSymmetrySegments));
        }
        setLinesToCorrectPosition();
        pointCounter++;
        // Undo is recorded by name prefix and segment count before the line's points are final.
        Singleton<MandalaCreator>.Instance.addLineToUndoStackBeforeAddingPoints(baseLineName + "-" + lineCounter + "-", numberOfSymmetrySegments);
        startLineDrawn = true;
    }

    /// <summary>
    /// when user wants to cancel the line or something has crashed (Initial Problem(tm))
    /// </summary>
    public void CancelCurrentDrawingAction()
    {
        for (int i = 0; i < numberOfSymmetrySegments; i++)
        {
            Vectrosity.VectorLine line = vectroLines[lineCounter][i];
            Vectrosity.VectorLine.Destroy(ref line);
        }
        linePoints[lineCounter] = new List<Vector3>(5);
        startLineDrawn = false;
        pointCounter = 0;
        vectroLines[lineCounter].Clear();
        //make Symmetry
        {
            // The lines are rebuilt under the same names on a new point list, so lineCounter stays
            // the same and the next DrawStartLine finds the new objects.
            for (int i = 0; i < numberOfSymmetrySegments; i++)
                vectroLines[lineCounter].Add(new Vectrosity.VectorLine(baseLineName + "-" + lineCounter + "-" + i, linePoints[lineCounter], LineThickness, Vectrosity.LineType.Continuous, Vectrosity.Joins.Fill));
        }
        SetPropertiesOffCurrentLine();
    }
}
