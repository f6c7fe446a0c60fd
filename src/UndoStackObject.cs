/*
 * Records one undoable drawing action for DrawerMain's undo stack. addToUndoStack pushes a value,
 * and UndoLastDraw pops it and reads only the fields its UndoAction needs; cancelling a non-fill
 * stroke pops its entry unread. Each constructor sets every field and gives unused ones neutral
 * defaults, so one struct covers paint, fill, recolour, move, stamp edits and symmetry lines.
 */
using UnityEngine;

public struct UndoStackObject
{
    public GameObject undoObject;
    public UndoAction action;
    public Color prevColor;

    /// <summary>
    /// For RemoveSymmetryLines, undo finds objects named this prefix plus an index from 0 to
    /// numberOffLines - 1 and hides them.
    /// </summary>
    public string firstPartOfLineName;
    public int numberOffLines;

    /// <summary>
    /// If isMirrorPencil is true, undo also pops the next entry; otherwise this counter goes to
    /// MandalaCreator to drop that many line points.
    /// </summary>
    public int mandalaPointsUndoCounter;
    public bool isMirrorPencil;
    /// <summary>
    /// MoveObject undo restores this as localPosition and derives the sorting order from z: z =
    /// 0.05 gives RoundToInt(-5) = -5. For ChangeStamp it is the container position.
    /// </summary>
    public Vector3 prevPosition;

    /// <summary>
    /// ChangeStamp undo restores scale, size and rotation, and sets the stamp width to size.x times
    /// scale.x: a 200-wide container at scale 0.5 gets width 100.
    /// </summary>
    public Vector3 stampContainerScale;
    public Vector2 stampContainerSize;
    public Vector3 flipXY;
    public float prevRotationZ;
    public int sortingOrder;

    public UndoStackObject(GameObject undoObject, UndoAction action)
    {
        this.undoObject = undoObject;
        this.action = action;
        this.prevColor = Color.white;
        this.prevPosition = new Vector3(0, 0, 0);
        this.firstPartOfLineName = string.Empty;
        this.numberOffLines = 0;
        this.mandalaPointsUndoCounter = 0;
        this.isMirrorPencil = false;
        this.stampContainerScale = Vector3.zero;
        this.stampContainerSize = Vector2.zero;
        this.flipXY = Vector2.one;
        this.prevRotationZ = 0;
        this.sortingOrder = 0;
    }

    public UndoStackObject(GameObject undoObject, UndoAction action, Vector3 prevPosition)
    {
        this.undoObject = undoObject;
        this.action = action;
        this.prevPosition = prevPosition;
        this.prevColor = Color.white;
        this.firstPartOfLineName = string.Empty;
        this.numberOffLines = 0;
        this.mandalaPointsUndoCounter = 0;
        this.isMirrorPencil = false;
        this.stampContainerScale = Vector3.zero;
        this.stampContainerSize = Vector2.zero;
        this.flipXY = Vector2.one;
        this.prevRotationZ = 0;
        this.sortingOrder = 0;
    }

    public UndoStackObject(GameObject undoObject, UndoAction action, Color prevColor)
    {
        this.undoObject = undoObject;
        this.action = action;
        this.prevColor = prevColor;
        this.prevPosition = new Vector3(0, 0, 0);
        this.firstPartOfLineName = string.Empty;
        this.numberOffLines = 0;
        this.mandalaPointsUndoCounter = 0;
        this.isMirrorPencil = false;
        this.stampContainerScale = Vector3.zero;
        this.stampContainerSize = Vector2.zero;
        this.flipXY = Vector2.one;
        this.prevRotationZ = 0;
        this.sortingOrder = 0;
    }

    /// <summary>
    /// Leaves undoObject null because symmetry-line undo finds its lines by name, not through a
    /// reference.
    /// </summary>
    public UndoStackObject(UndoAction action, string firstPartOfName, int numberOffLines, int mandalaPointsUndoCounter, bool isMirrored)
    {
        this.undoObject = null;
        this.action = action;
        this.prevColor = Color.white;
        this.prevPosition = new Vector3(0, 0, 0);
        this.firstPartOfLineName = firstPartOfName;
        this.numberOffLines = numberOffLines;
        this.mandalaPointsUndoCounter = mandalaPointsUndoCounter;
        this.isMirrorPencil = isMirrored;
        this.stampContainerScale = Vector3.zero;
        this.stampContainerSize = Vector2.zero;
        this.flipXY = Vector2.one;
        this.prevRotationZ = 0;
        this.sortingOrder = 0;
    }

    /// <summary>
    /// Copies the stamp state captured before an edit, so a ChangeStamp undo can put the container
    /// back.
    /// </summary>
    public UndoStackObject(GameObject undoObject, UndoAction action, StampUndoStackObject stampUndoStackObject)
    {
        this.undoObject = undoObject;
        this.action = action;
        this.prevColor = Color.white;
        this.firstPartOfLineName = string.Empty;
        this.numberOffLines = 0;
        this.mandalaPointsUndoCounter = 0;
        this.isMirrorPencil = false;
        this.prevPosition = stampUndoStackObject.position;
        this.stampContainerScale = stampUndoStackObject.containerScale;
        this.stampContainerSize = stampUndoStackObject.containerSize;
        this.flipXY = stampUndoStackObject.flipXY;
        this.prevRotationZ = stampUndoStackObject.prevRotationZ;
        this.sortingOrder = stampUndoStackObject.sortOrder;
    }

}
