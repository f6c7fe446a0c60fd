using UnityEngine;

/// <summary>
/// The drawing canvas's rect on screen. Measured in Awake so it is valid in every Start; the
/// canvas captures and the rotation centre are set up from it in Start.
/// </summary>
public class CanvasBackground : Singleton<CanvasBackground>
{
    private int canvasMinY;
    private int canvasHeight;

    public int CanvasMinY
    {
        get { return canvasMinY; }
    }

    public int CanvasHeight
    {
        get { return canvasHeight; }
    }

    void Awake()
    {
        Vector3[] corners = new Vector3[4];
        GetComponent<RectTransform>().GetWorldCorners(corners);
        canvasMinY = Mathf.RoundToInt(corners[0].y);
        canvasHeight = Mathf.RoundToInt(corners[1].y - corners[0].y);
    }

    void Start()
    {
        SaveLoad.Instance.handleCanvasSizeChange();
        RotationCenter.Instance.setInitialPosition(canvasHeight);
    }
}
