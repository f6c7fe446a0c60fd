using UnityEngine;

/// <summary>
/// Pans and zooms the drawing: the zoom is the uniform localScale, and transform.position is the
/// container's centre in screen space.
/// </summary>
public class ZoomContainer : Singleton<ZoomContainer>
{
    public event System.Action OnZoomChanged;

    public bool Zooming { get; set; }

    private Vector3 startPosition;

    private Vector2 multitouchStartCentre;
    private float multitouchStartDistance;
    private float multitouchStartScale;
    private Vector3 multitouchStartPosition;

    private Vector3 dragStartTouch;
    private Vector3 dragStartPosition;

    void Awake()
    {
        startPosition = transform.position;
    }

    public void SetStartMultitouchValues(Vector2 touch0, Vector2 touch1)
    {
        multitouchStartCentre = (touch0 + touch1) / 2f;
        multitouchStartDistance = (touch0 - touch1).magnitude;
        multitouchStartScale = transform.localScale.x;
        multitouchStartPosition = transform.position;
    }

    public void Zoom(Vector2 touch0, Vector2 touch1)
    {
        float scale = multitouchStartScale * (touch0 - touch1).magnitude / multitouchStartDistance;
        Vector2 centre = (touch0 + touch1) / 2f;
        // The container point that was under the start centre stays under the current centre.
        Vector2 startOffset = (Vector2)multitouchStartPosition - multitouchStartCentre;
        Vector2 position = centre + startOffset * (scale / multitouchStartScale);

        transform.localScale = new Vector3(scale, scale, scale);
        transform.position = new Vector3(position.x, position.y, transform.position.z);
        ZoomChanged();
    }

    public void SetStartDragingPosition(Vector3 touchPosition)
    {
        dragStartTouch = touchPosition;
        dragStartPosition = transform.position;
    }

    public void HandleSingleFingerDraging(Vector3 touchPosition)
    {
        Vector3 movement = touchPosition - dragStartTouch;
        transform.position = new Vector3(dragStartPosition.x + movement.x, dragStartPosition.y + movement.y, transform.position.z);
        ZoomChanged();
    }

    public void ResetZoom()
    {
        transform.localScale = Vector3.one;
        transform.position = startPosition;
        ZoomChanged();
    }

    private void ZoomChanged()
    {
        if (OnZoomChanged != null)
        {
            OnZoomChanged();
        }
    }
}
