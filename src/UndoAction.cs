public enum UndoAction
{
    Paint,
    CreateObject,
    CreateFloodfillObject,
    ChangeColorOfObject,
    MoveObject,
    RemoveStamp,
    ChangeStamp,
    RemoveSymmetryLines
}
