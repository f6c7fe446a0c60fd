using UnityEngine;

/// <summary>
/// A drawing tool driven by DrawerMain.
/// </summary>
public interface IDrawer
{
    // Key into DrawerMain.SortingOrder.
    string SortingLayer { get; set; }

    void AppStart();
    void ActivateDrawer();
    void ClearObjects();
    void ChangeColor();
    void DrawBegin(Vector3 touchPosition, int sortingOrder);
    void DrawMove(Vector3 touchPosition);
    void DrawEnd();
    void CancelCurrentDrawingAction();
}
