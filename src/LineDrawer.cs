/*
 * Draws freehand strokes as Vectrosity lines, driven by calls to DrawBegin, then DrawMove
 * repeatedly, then DrawEnd. Each stroke owns one entry at index lineCounter in three parallel
 * lists: the accepted raw points, the point list backing the VectorLine, and the VectorLine
 * itself. InitObject appends a fresh entry after every finished or cancelled stroke, so a line is
 * always ready for the next touch. DrawMove drops points that are too close together and bends
 * sharp turns. Once enough points exist, it rewrites a smoothed spline over the stroke's tail.
 * Texture, cap, join, thickness and color settings apply to the current line and to lines built
 * afterwards.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Vectrosity;

public class LineDrawer : MonoBehaviour, IDrawer  {

    /// <summary>
    /// One color per segment of the current line, used only in rainbow mode.
    /// </summary>
    private List<Color32> rainbowColors;
    private bool useRainbow;
    /// <summary>
    /// Accepted points of the current stroke, including the start point added by DrawStartLine.
    /// </summary>
    private int pointCounter;
    /// <summary>
    /// Index of the current line in linePoints, splinePoints and vectroLines; -1 means no line
    /// exists yet.
    /// </summary>
    private int lineCounter;

    private Texture2D lineCap, lineCapThickLine, lineCapRainbowLine, lineCapSpray, lineCapQuilt, lineCapCircles, lineCapHearts, 
        lineCapStars, lineCapGlow, lineCapStripes, lineCapSlingers;
    private Texture2D currentLineTexture, lineTextureThickline, lineTextureRainbowLine, lineTextureSpray, lineTextureQuilt, 
        lineTextureCircles, lineTextureHearts, lineTextureStars, lineTextureGlow, lineTextureStripes, lineTextureSlingers;

    private string currentEndCap;

    private Color curColor = Color.blue;
    private Color rainbowColor = Color.red;

    private List<List<Vector3>> linePoints = new List<List<Vector3>>();
    private List<List<Vector3>> splinePoints = new List<List<Vector3>>();
    private List<VectorLine> vectroLines = new List<VectorLine>();

    private int maxNumberOffPointsPerLine = 300;
    private float lineThickness = 0.02f * Screen.height;
    private Vector3 prevPoint, prevPrevPoint;
    private int lineThicknessPromilOffScreenHeight = 10;//100 is 100/1000=0.1 -> 10% of screen height
    private int lineThicknessRelativePercentage = 100; //100 is 100% thickness, 300 would result in 300% thickness

    private float timeStartTouch;
    private Vector3 pointStartTouch;
    private int sortingOrderStartTouch;

    /// <summary>
    /// Backing-list index where the next spline is written; it advances by one point's worth of
    /// segments per accepted point.
    /// </summary>
    private int splineStartIndex;
	/// <summary>
	/// optimizeAngle sets cornerIncreasedOnThisPoint, and DrawMove shifts it into
	/// cornerIncreasedOnPreviousPoint after each spline.
	/// </summary>
	private bool busyWithDrawing, startLineDrawn, currentLineOrderSet, cornerIncreasedOnThisPoint, cornerIncreasedOnPreviousPoint;
    private bool useEndcap = true, VectroPerformanceInitDone = false;

	private GameObject currentLineGameObject;




	/// <summary>
	/// Number of most recent raw points fed into each spline; below this count DrawMove draws
	/// straight segments instead.
	/// </summary>
	[SerializeField] private int noOfPointsForSplineCalculation=3;

	[SerializeField] private int numberOfSegmentsBetweenPoints;
	[SerializeField] private int numberOfSegmentsBetweenPointsOnOptimizedCorner;
	[SerializeField] private float maxWeldDistanceAsFactorOfLineThickness;
    [SerializeField] private Joins currentJoinType;
	[SerializeField] private float minLineSegmentLengthAsFactorOfThickness;
	[SerializeField] private int minOptimizationAngle;
	[SerializeField] private int maxOptimizationAngle;

	private int performanceCounter;


	public bool UseRainbow
	{
		get{
			return useRainbow;
		}
	}

	public int LineThicknessPromilOffScreenHeight
	{
		set{			
			lineThicknessPromilOffScreenHeight = value;
			SetThickness();
		}
	}

	public int LineThicknessRelativePercentage
	{
		set{			
			lineThicknessRelativePercentage = value;
			SetThickness();
		}
	}

    public string SortingLayer { get; set; }

    public void AppStart()
	{
		// Sized to maxNumberOffPointsPerLine minus one, because N points in a continuous line form
		// N-1 segments.
		rainbowColors = new List<Color32>(new Color32[(maxNumberOffPointsPerLine-1)]);

		lineTextureThickline = Resources.Load("LineTextures/thickline") as Texture2D;
        lineCapThickLine = Resources.Load("LinecapTextures/thickLine") as Texture2D;
        // Each texture pair is registered under a cap name; SetPropertiesOffCurrentLine and
        // DrawEnd later assign these names to endCap.
        VectorLine.SetEndCap("RoundedEnd_Thick", EndCap.Both, new Texture2D[2] { lineTextureThickline, lineCapThickLine });

        lineTextureSpray = Resources.Load("LineTextures/spray") as Texture2D;
        lineCapSpray = Resources.Load("LinecapTextures/spray") as Texture2D;
        VectorLine.SetEndCap("RoundedEnd_spray", EndCap.Both, new Texture2D[2] { lineTextureSpray, lineCapSpray });

        lineTextureGlow = Resources.Load("LineTextures/glow") as Texture2D;
        lineCapGlow = Resources.Load("LinecapTextures/glow") as Texture2D;
        VectorLine.SetEndCap("RoundedEnd_glow", EndCap.Both, new Texture2D[2] { lineTextureGlow, lineCapGlow });

		lineTextureStripes = Resources.Load("LineTextures/stripes") as Texture2D;
		lineCapStripes = Resources.Load("LinecapTextures/stripes") as Texture2D;
		VectorLine.SetEndCap("RoundedEnd_stripes", EndCap.Both, new Texture2D[2] { lineTextureStripes, lineCapStripes });

		lineTextureHearts = Resources.Load("LineTextures/hearts") as Texture2D;
		lineCapHearts = Resources.Load("LinecapTextures/hearts") as Texture2D;
		VectorLine.SetEndCap("RoundedEnd_hearts", EndCap.Both, new Texture2D[2] { lineTextureHearts, lineCapHearts });

		lineTextureStars = Resources.Load("LineTextures/stars") as Texture2D;
		lineCapStars = Resources.Load("LinecapTextures/stars") as Texture2D;
		VectorLine.SetEndCap("RoundedEnd_stars", EndCap.Both, new Texture2D[2] { lineTextureStars, lineCapStars });

		lineTextureCircles = Resources.Load("LineTextures/circles") as Texture2D;
		lineCapCircles = Resources.Load("LinecapTextures/circles") as Texture2D;
		VectorLine.SetEndCap("RoundedEnd_circles", EndCap.Both, new Texture2D[2] { lineTextureCircles, lineCapCircles });

		lineTextureSlingers = Resources.Load("LineTextures/slingers") as Texture2D;
		lineCapSlingers = Resources.Load("LinecapTextures/slingers") as Texture2D;
		VectorLine.SetEndCap("RoundedEnd_slingers", EndCap.Both, new Texture2D[2] { lineTextureSlingers, lineCapSlingers });

        useEndcap = true;
        currentEndCap = "RoundedEnd_glow";
        currentLineTexture = lineTextureGlow;
        currentJoinType = Joins.Weld;
        // InitDrawer runs before SetThickness, so lineCounter is already 0 and the computed
        // thickness reaches the new line.
        InitDrawer();
		SetThickness();
	}

	public void ActivateDrawer(){        
		// ChangeColor also turns rainbow mode off, so reactivating with a changed global color
		// ends rainbow drawing.
		if(curColor != DrawerMain.Instance.CurColor)
		{
			ChangeColor();
		}
	}

	private void InitDrawer()
	{
		// Every list is cleared and lineCounter is reset to -1 so that InitObject's increment
		// lands on 0 as it appends the first entries, keeping the lists aligned.
		VectorLine.Destroy(vectroLines);		
		splinePoints.Clear();
		linePoints.Clear();
		vectroLines.Clear();

		pointCounter = 0;
		lineCounter = -1;

		// The warm-up runs once; its flag is set before it calls InitDrawer again, which keeps it
		// from restarting itself.
		if(!VectroPerformanceInitDone)
			StartCoroutine(VectroPerformanceInit());

		InitObject();
	}

	/// <summary>
	/// Waits one frame, then draws five throwaway strokes through the normal DrawBegin, DrawMove
	/// and DrawEnd path. The InitDrawer call after the next wait destroys them.
	/// </summary>
	IEnumerator VectroPerformanceInit()
	{
		yield return 1;
		InitObject();
		for(int i = 0; i < 5; i++)
		{
			DrawBegin(new Vector3(10f, Screen.width/2,0f), 10);
			DrawMove(new Vector3(Screen.height/2f, Screen.width/2 ,0f));
			DrawMove(new Vector3(Screen.height/2f, 10 ,0f));
			DrawEnd();
		}		
		VectroPerformanceInitDone = true;
		yield return 2;
		InitDrawer();
	}

	public void InitObject()
	{
		if(busyWithDrawing)
			DrawEnd();

		lineCounter++;
		linePoints.Add(new List<Vector3>());
		splinePoints.Add(new List<Vector3>(maxNumberOffPointsPerLine));
		// The name MyLine-n is how DrawStartLine later finds this line's GameObject.
		vectroLines.Add(new VectorLine("MyLine-" + lineCounter, splinePoints[lineCounter], lineThickness, LineType.Continuous, currentJoinType));

		SetPropertiesOffCurrentLine(false);
	}

    public void SetPropertiesOffCurrentLine(bool recreate)
    {
        // Builds a new line with the current join type and destroys the line before it;
        // lineCounter then points at the new one.
        if (recreate)
        {
            lineCounter++;
            linePoints.Add(new List<Vector3>());
            splinePoints.Add(new List<Vector3>(maxNumberOffPointsPerLine));
            vectroLines.Add(new VectorLine("MyLine-" + lineCounter, splinePoints[lineCounter], lineThickness, LineType.Continuous, currentJoinType));
            var line = vectroLines[lineCounter - 1];
            VectorLine.Destroy(ref line);
        }

        // Without caps, endCap is not touched here; DrawEnd assigns the cap only to single-tap
        // dots.
        if (useEndcap)
        {
            vectroLines[lineCounter].texture = currentLineTexture;
            vectroLines[lineCounter].endCap = currentEndCap;
        }
        else
        {
            vectroLines[lineCounter].texture = currentLineTexture;
        }

        vectroLines[lineCounter].textureScale = 1;

        if (UseRainbow)
        {
            vectroLines[lineCounter].SetColors(rainbowColors);
            vectroLines[lineCounter].smoothColor = true;
        }
        else
        {
            vectroLines[lineCounter].color = curColor;
        }

        vectroLines[lineCounter].lineWidth = lineThickness;
        // Vectrosity's endPointsUpdate limits updates to the line's last points. For example, 10
        // segments per point and a 3-point spline window give 10 × 4 = 40 points.
        vectroLines[lineCounter].endPointsUpdate = numberOfSegmentsBetweenPoints * (noOfPointsForSplineCalculation + 1);
        // Scales with thickness; for example, thickness 11 and factor 2 give a weld distance of
        // 22.
        vectroLines[lineCounter].maxWeldDistance = lineThickness * maxWeldDistanceAsFactorOfLineThickness;
    }

	public void ClearObjects(){
		// lineCounter 0 means no stroke has been completed since the last reset, so there is
		// nothing to clear.
		if(lineCounter == 0)
			return;
		VectorLine.Destroy(vectroLines);
		InitDrawer();
	}

	private void SetThickness(){	
		// Per-mille of canvas height times a relative percentage, rounded. For example, 10
		// per-mille of a 1080 canvas at 100% gives 10.8, which rounds to 11.
		lineThickness = Mathf.Round(lineThicknessPromilOffScreenHeight / 1000f * CanvasBackground.Instance.CanvasHeight * lineThicknessRelativePercentage / 100);
        // Before AppStart's InitDrawer there is no line to update.
        if (lineCounter > -1)
            SetPropertiesOffCurrentLine(false);
	}

	public void ChangeColor() {
		curColor = DrawerMain.Instance.CurColor;
		// Only the current line is recolored; finished lines keep their colors.
		if(lineCounter > -1)
			vectroLines[lineCounter].color = curColor;
		useRainbow = false;
	}

    public void ActivateRainbow()
    {
        useRainbow = true;
        // The join type only reaches lines constructed afterwards, because this call does not
        // rebuild the line.
        currentJoinType = Joins.Weld;
        SetPropertiesOffCurrentLine(false);
    }

	public void SetMaterial(string materialName){
        // A name that matches none of the cases changes no setting, but the current line is still
        // rebuilt.
        if (materialName == "ThickLine")
        {
            useEndcap = true;
            currentEndCap = "RoundedEnd_Thick";
            currentJoinType = Joins.Fill;
            currentLineTexture = lineTextureThickline;
        }
		if(materialName == "spray")
		{
			useEndcap = true;
			currentEndCap = "RoundedEnd_spray";
			currentJoinType = Joins.Weld;
			currentLineTexture = lineTextureSpray;
		}
		if(materialName == "glow")
		{
			useEndcap = true;
			currentEndCap = "RoundedEnd_glow";
			currentJoinType = Joins.Weld;
			currentLineTexture = lineTextureGlow;
		}
		if(materialName == "stripes")
		{
			useEndcap = true;
			currentEndCap = "RoundedEnd_stripes";
			currentJoinType = Joins.Weld;
			currentLineTexture = lineTextureStripes;
		}
		if(materialName == "hearts")
		{
			// Cap-less materials still store their cap name, which DrawEnd applies when a tap
			// produces a dot.
			useEndcap = false;
			currentEndCap = "RoundedEnd_hearts";
			currentJoinType = Joins.Weld;
			currentLineTexture = lineTextureHearts;
		}
		if(materialName == "stars")
		{
			useEndcap = false;
			currentEndCap = "RoundedEnd_stars";
			currentJoinType = Joins.Weld;
			currentLineTexture = lineTextureStars;
		}
		if(materialName == "circles")
		{
			useEndcap = false;
			currentEndCap = "RoundedEnd_circles";
			currentJoinType = Joins.Weld;
			currentLineTexture = lineTextureCircles;
		}
		if(materialName == "slingers")
		{
			useEndcap = false;
			currentEndCap = "RoundedEnd_slingers";
			currentJoinType = Joins.Weld;
			currentLineTexture = lineTextureSlingers;
		}

		SetPropertiesOffCurrentLine(true);
	}

	/// <summary>
	/// Only records the start; the stroke itself begins on the first DrawMove or DrawEnd.
	/// </summary>
	public void DrawBegin(Vector3 touchPosition, int sortingOrder)
	{
		pointStartTouch = touchPosition;
		sortingOrderStartTouch = sortingOrder;
	}

	public void DrawMove(Vector3 touchPosition)
	{		
		performanceCounter++;
		// Splits long strokes before the backing list runs out. With 10 segments per point and a
		// 300-point list, the condition is 10 × pointCounter > 280, so the stroke ends when
		// pointCounter reaches 29.
		if(pointCounter * numberOfSegmentsBetweenPoints > splinePoints[lineCounter].Count - 2 * numberOfSegmentsBetweenPoints)
		{
			DrawEnd();
			// The new stroke starts at the last accepted point with the same sorting order, so it
			// continues seamlessly.
			DrawBegin(prevPoint, sortingOrderStartTouch);
		}	

		int noOfCalculatedSegmentsInDrawMove = 0;

		// The first move seeds the stroke with the start point recorded by DrawBegin.
		if (!startLineDrawn)
		{
			DrawStartLine();
		}

		// The conversion to Vector2 drops z, so the distance is measured in the XY plane.
		Vector2 vectorToPrevPoint = prevPoint - touchPosition;
		
		if(vectorToPrevPoint.magnitude > lineThickness * minLineSegmentLengthAsFactorOfThickness)//only add a new point if the minimum line segment distance is reached or surpassed
		{
            var point = touchPosition;

            // Corner bending needs two previous points. Because the start point counts as 1, it
            // applies from the stroke's fourth point onward.
            if (pointCounter > 2)
            {
                point = optimizeAngle(prevPrevPoint, prevPoint, touchPosition);
            }
            linePoints[lineCounter].Add(point);
            prevPrevPoint = prevPoint;
            prevPoint = point;
            pointCounter++;

			// Until the spline window is full, raw points are copied straight into the backing
			// list and drawn up to drawEnd.
			if(pointCounter < noOfPointsForSplineCalculation)
			{
				for(int i = 0; i < pointCounter; i++)
				{
					splinePoints[lineCounter][i] = linePoints[lineCounter][i];
				}
				
				if(useRainbow)
				{
					// The current rainbow color is repeated here, not advanced.
					rainbowColors[pointCounter-1] = rainbowColor;
					vectroLines[lineCounter].SetColors(rainbowColors);
				}			

				vectroLines[lineCounter].drawEnd = pointCounter-1;
				vectroLines[lineCounter].Draw3D();
			}
			else if(pointCounter >= noOfPointsForSplineCalculation)
			{
				// Splines the last points into the backing list from splineStartIndex. For
				// example, 3 points with 10 segments each give (3 − 1) × 10 = 20 segments, so
				// drawEnd becomes start + 20.
				Vector3[] pointsForSplineCalculation = getPointsForSplineCalculation(lineCounter);

				// If a bent point is in the window, the corner segment count is used for both
				// spline density and the index advance.
				bool sharpAngle = cornerIncreasedOnThisPoint || cornerIncreasedOnPreviousPoint;
				if(sharpAngle)
				{
					noOfCalculatedSegmentsInDrawMove = (pointsForSplineCalculation.Length - 1) * numberOfSegmentsBetweenPointsOnOptimizedCorner;
				}
				else
				{
				    noOfCalculatedSegmentsInDrawMove = (pointsForSplineCalculation.Length - 1) * numberOfSegmentsBetweenPoints;
				}

				vectroLines[lineCounter].MakeSpline(pointsForSplineCalculation, noOfCalculatedSegmentsInDrawMove, splineStartIndex);
				vectroLines[lineCounter].drawEnd = splineStartIndex + noOfCalculatedSegmentsInDrawMove;

                if (useRainbow)
				{				
					if(sharpAngle)
					{
						setNextRainbowColor(splineStartIndex, numberOfSegmentsBetweenPointsOnOptimizedCorner, noOfCalculatedSegmentsInDrawMove);
					}
					else
					{
					    setNextRainbowColor(splineStartIndex, numberOfSegmentsBetweenPoints, noOfCalculatedSegmentsInDrawMove);
					}					

					vectroLines[lineCounter].SetColors(rainbowColors);				
				}
				vectroLines[lineCounter].Draw3D();

				// The start advances by only one point's worth of segments, so the next spline
				// overwrites and recomputes the overlapping stretch with the newer point.
				if(sharpAngle)
				{
					splineStartIndex += numberOfSegmentsBetweenPointsOnOptimizedCorner;
				}
				else
				{
				    splineStartIndex += numberOfSegmentsBetweenPoints;
				}

				cornerIncreasedOnPreviousPoint = cornerIncreasedOnThisPoint;
				cornerIncreasedOnThisPoint = false;
			}
			
            
			// The sorting layer and order are set once per stroke, on its first accepted point,
			// using the order given at DrawBegin.
			if(!currentLineOrderSet)
			{
				currentLineGameObject.GetComponent<MeshRenderer>().sortingLayerName = "Background";
				currentLineGameObject.GetComponent<MeshRenderer>().sortingOrder = sortingOrderStartTouch;
				currentLineOrderSet = true;	
			}
		}
	}

	public void DrawEnd() {
	
		if(!startLineDrawn)
		{
			DrawStartLine();
		}		

		// A tap, or a stroke with no accepted moves, is drawn as a two-point segment 0.001 units
		// long, so a dot appears.
		if(pointCounter <= 1)
		{
			//GameObject small rectangle
			splinePoints[lineCounter][0] = pointStartTouch + new Vector3(-0.001f, 0f, 0f);
			splinePoints[lineCounter][1] = pointStartTouch;

			vectroLines[lineCounter].drawEnd = 1; 
			if(!useEndcap)
				vectroLines[lineCounter].endCap = currentEndCap;
			
			if(UseRainbow)
			{
				rainbowColors[0] = NextRainbowColor();
				rainbowColors[1] = rainbowColors[0];
			}			
			vectroLines[lineCounter].Draw3D();

			
			currentLineGameObject.GetComponent<MeshRenderer>().sortingLayerName = "Background";
			currentLineGameObject.GetComponent<MeshRenderer>().sortingOrder = sortingOrderStartTouch;
		}
		// The finished line is parented under the zoom container, so it follows that container's
		// transform.
		currentLineGameObject.transform.parent = ZoomContainer.Instance.transform;
		pointCounter = 0;
		splineStartIndex = 0;
		// The flags are cleared before InitObject, so InitObject does not call DrawEnd again.
		startLineDrawn = currentLineOrderSet = busyWithDrawing = false;		
		InitObject();
	}

	private void DrawStartLine()
	{
		// If a previous stroke is still open, it is ended before this one starts.
		if(busyWithDrawing)
			DrawEnd();

		busyWithDrawing = true;

		// Finds the GameObject by the name that InitObject gave the VectorLine.
		currentLineGameObject = GameObject.Find("MyLine-" + lineCounter);
		linePoints[lineCounter].Add(pointStartTouch);
		pointCounter++;
		prevPoint = pointStartTouch;

		// Each stroke pushes one create-object undo entry.
		DrawerMain.Instance.addToUndoStack (new UndoStackObject (currentLineGameObject, UndoAction.CreateObject));			
		startLineDrawn = true;

		if(UseRainbow)
		{
			rainbowColors[0] = NextRainbowColor();
		}
	}

	private Vector3[] getPointsForSplineCalculation(int lineCounter)
	{
		// Takes the newest points in order. For example, with 5 points and a window of 3, it
		// returns indices 2, 3 and 4.
		int noOfPointsForSplining = Mathf.Min(noOfPointsForSplineCalculation, linePoints[lineCounter].Count);
		Vector3[] pointsForSpline = new Vector3[noOfPointsForSplining];
		for(int i = 0; i < noOfPointsForSplining; i++)
		{
			pointsForSpline[i] = linePoints[lineCounter][linePoints[lineCounter].Count - noOfPointsForSplining + i];
		}		
		return pointsForSpline;
	}

	private Vector3 optimizeAngle(Vector3 prevPrevPoint, Vector3 prevPoint, Vector3 point)
	{		
		Vector3 newLine = point - prevPoint;
		Vector3 prevLine = prevPoint - prevPrevPoint;
		
		float newMagnitude = newLine.magnitude;
		
		// For points in the XY plane, z is the turn from the previous segment to the new one, in
		// the range 0–360.
		Quaternion quat = Quaternion.FromToRotation(prevLine, newLine);
		Vector3 quatEuler = quat.eulerAngles;
		
		Vector3 returnPoint = point;
		
		// For example, with min 10 and max 60, a turn z = 200 lies in (190, 240) and is rotated by
		// 40 to 240. In the mirrored branch, z = 150 is rotated to 120.
		if (quatEuler.z > 180 + minOptimizationAngle && quatEuler.z < 180 + maxOptimizationAngle)
		{   
		    cornerIncreasedOnThisPoint = true;
		    newLine = Quaternion.Euler(new Vector3(0, 0, 180 + maxOptimizationAngle - quatEuler.z)) * newLine;
		    // The bent segment gets a fixed length of 0.8 × thickness; for example, thickness 11
		    // gives 8.8.
		    newLine *= lineThickness*0.8f / newMagnitude;
		    returnPoint = prevPoint + newLine;
		}
		else if (quatEuler.z < 180 - minOptimizationAngle && quatEuler.z > 180 - maxOptimizationAngle)
		{   
            cornerIncreasedOnThisPoint = true;
		    newLine = Quaternion.Euler(new Vector3(0, 0, 180 - maxOptimizationAngle - quatEuler.z)) * newLine;
		    newLine *= lineThickness*0.8f / newMagnitude;
		    returnPoint = prevPoint + newLine;
        }
			
		return returnPoint;
	}

	public void CancelCurrentDrawingAction() {

		// The flags are reset before InitObject, so the cancelled stroke is not committed through
		// DrawEnd. The current line is destroyed and replaced.
		pointCounter = 0;
		splineStartIndex = 0;
        startLineDrawn = currentLineOrderSet = busyWithDrawing = false;
        var line = vectroLines[lineCounter];
        VectorLine.Destroy(ref line);
        InitObject();
	}

	private void setNextRainbowColor(int startID, int noOfSegmentsTillNextPoint, int noOfSegmentsTotal)
	{
		Color32 oldRainbowColor = rainbowColor;
		Color32 newRainbowColor = NextRainbowColor();

		// Fades across the first segments toward the new color. For example, with start 0, 10
		// segments till the next point and 20 in total, indices 0–9 fade and indices 10–20 are
		// filled solid.
		for(int i = 1; i <= noOfSegmentsTillNextPoint; i++)
		{
			float t = (float)i / noOfSegmentsTillNextPoint;
			rainbowColors[startID + i-1] = Color32.Lerp(oldRainbowColor, newRainbowColor, t);
		}

		for(int i = noOfSegmentsTillNextPoint; i <= noOfSegmentsTotal; i++)
		{
			rainbowColors[startID + i] = newRainbowColor;
		}
	}

	private Color NextRainbowColor()
	{
		// Cycles red, yellow, green, blue, magenta, then back to red; any other stored color
		// restarts at red.
		if(rainbowColor == Color.red)
		{
			rainbowColor = Color.yellow;
			return rainbowColor;
		}
		if(rainbowColor == Color.yellow)
		{
			rainbowColor = Color.green;
			return rainbowColor;
		}
		if(rainbowColor == Color.green)
		{
			rainbowColor = Color.blue;
			return rainbowColor;
		}
		if(rainbowColor == Color.blue)
		{
			rainbowColor = Color.magenta;
			return rainbowColor;
		}
		rainbowColor = Color.red;
		return rainbowColor;
	}
}
