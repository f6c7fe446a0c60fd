// Stand-in for Vectrosity's VectorLine (outside code): keeps the caller's point list, owns a GameObject, computes spline and ellipse points; the mesh itself is not drawn.
using System.Collections.Generic;
using UnityEngine;

namespace Vectrosity
{
    /// <summary>
    /// Settings such as width, texture, joins and weld distance are only stored and read back, and
    /// a destroyed line ignores later Draw3D calls. Draw3D here only adds a MeshRenderer to the
    /// line's object and builds no mesh, unlike Vectrosity's Draw3D, which draws the line.
    /// MakeSpline and MakeEllipse write their points into the very list given to the constructor,
    /// so the caller sees them there.
    /// </summary>
    public class VectorLine
    {
        private static readonly Dictionary<string, Texture2D[]> capDictionary = new Dictionary<string, Texture2D[]>();

        private readonly List<Vector3> points;
        private readonly GameObject lineObject;
        private List<Color32> lineColors;
        private Color32 lineColor = new Color32(255, 255, 255, 255);
        private string capName;
        private bool destroyed;

        public VectorLine(string name, List<Vector3> points, float width, LineType lineType, Joins joins)
        {
            this.points = points;
            int capacity = points.Count == 0 ? points.Capacity : 0;
            while (points.Count < capacity)
            {
                points.Add(Vector3.zero);
            }
            lineWidth = width;
            drawEnd = points.Count > 0 ? points.Count - 1 : 0;
            lineObject = new GameObject(name, typeof(RectTransform));
            lineObject.GetComponent<RectTransform>().pivot = Vector2.zero;
        }

        public string name
        {
            get { return lineObject.name; }
        }

        public List<Vector3> points3
        {
            get { return points; }
        }

        public float lineWidth { get; set; }

        public int drawEnd { get; set; }

        public Texture texture { get; set; }

        public float textureScale { get; set; }

        public bool smoothColor { get; set; }

        public int endPointsUpdate { get; set; }

        public float maxWeldDistance { get; set; }

        public Color32 color
        {
            get { return lineColor; }
            set { SetColor(value); }
        }

        public string endCap
        {
            get { return capName; }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    capName = null;
                    return;
                }
                if (!capDictionary.ContainsKey(value))
                {
                    Debug.LogError("VectorLine: an end cap called \"" + value + "\" is not registered");
                    return;
                }
                capName = value;
            }
        }

        /// <summary>
        /// This stub ignores capType and only stores the textures under the name, while Vectrosity
        /// uses the cap type to decide how the textures form the caps.
        /// </summary>
        public static void SetEndCap(string name, EndCap capType, params Texture2D[] textures)
        {
            capDictionary[name] = textures;
        }

        public void SetColor(Color32 color)
        {
            lineColor = color;
            lineColors = null;
        }

        public void SetColors(List<Color32> colors)
        {
            lineColors = new List<Color32>(colors);
        }

        // The colour of segment index: its own from SetColors, else the line colour.
        public Color32 GetColor(int index)
        {
            return lineColors != null && index < lineColors.Count ? lineColors[index] : lineColor;
        }

        public void Draw3D()
        {
            if (destroyed)
            {
                return;
            }
            if (lineObject.GetComponent<MeshRenderer>() == null)
            {
                lineObject.AddComponent<MeshRenderer>();
            }
        }

        public void MakeSpline(Vector3[] splinePoints, int segments, int index)
        {
            int pointsLength = splinePoints.Length;
            if (pointsLength < 2 || segments < 1)
            {
                Debug.LogError("VectorLine.MakeSpline needs at least 2 points and 1 segment");
                return;
            }
            if (index < 0 || index + segments + 1 > points.Count)
            {
                Debug.LogError("VectorLine.MakeSpline: the line has " + points.Count + " points, which is not enough for " + segments + " segments from index " + index);
                return;
            }
            int sections = pointsLength - 1;
            for (int k = 0; k <= segments; k++)
            {
                float t = (float)k * sections / segments;
                int j = System.Math.Min((int)t, sections - 1);
                float u = t - j;
                Vector3 p0 = splinePoints[System.Math.Max(j - 1, 0)];
                Vector3 p1 = splinePoints[j];
                Vector3 p2 = splinePoints[j + 1];
                Vector3 p3 = splinePoints[System.Math.Min(j + 2, sections)];
                points[index + k] = CatmullRom(p0, p1, p2, p3, u);
            }
        }

        public void MakeEllipse(Vector3 origin, float xRadius, float yRadius)
        {
            int segments = points.Count - 1;
            if (segments < 1)
            {
                Debug.LogError("VectorLine.MakeEllipse needs a line with at least 2 points");
                return;
            }
            double step = 2.0 * System.Math.PI / segments;
            for (int i = 0; i < segments; i++)
            {
                double angle = i * step;
                points[i] = origin + new Vector3((float)System.Math.Cos(angle) * xRadius, (float)System.Math.Sin(angle) * yRadius, 0f);
            }
            points[segments] = points[0];
        }

        public static void Destroy(ref VectorLine line)
        {
            if (line != null)
            {
                line.DestroyObject();
            }
            line = null;
        }

        public static void Destroy(List<VectorLine> lines)
        {
            foreach (VectorLine line in lines)
            {
                if (line != null)
                {
                    line.DestroyObject();
                }
            }
        }

        private void DestroyObject()
        {
            if (destroyed)
            {
                return;
            }
            destroyed = true;
            Object.Destroy(lineObject);
        }

        private static Vector3 CatmullRom(Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, float t)
        {
            float t2 = t * t;
            float t3 = t2 * t;
            return 0.5f * (2f * p1 + (p2 - p0) * t + (2f * p0 - 5f * p1 + 4f * p2 - p3) * t2 + (3f * p1 - p0 - 3f * p2 + p3) * t3);
        }
    }
}
