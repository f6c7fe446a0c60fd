/*
 * Serializable record of one stamp's position, size, rotation, flips, sprite name and sort order,
 * which StampManager.InstantiateStamp reads to rebuild the stamp. The empty constructor leaves
 * every field at its default.
 */
using UnityEngine;

[System.Serializable]
public class StampSaveObject
{
    public float posX;
    public float posY;
    public float width;
    public float height;
    public float? rotZ;
    public float? flipX;
    public float? flipY;
    public string spriteName;
    public int sortingOrder;

    public StampSaveObject(float posX, float posY, float width, float height, float rotZ, float flipX, float flipY, string spriteName, int sortingOrder)
    {
        this.posX = posX;
        this.width = width;
        this.posY = posY;
        this.height = height;
        this.rotZ = rotZ;
        this.flipX = flipX;
        this.flipY = flipY;
        this.spriteName = spriteName;
        this.sortingOrder = sortingOrder;
    }

    public StampSaveObject() { }
}
