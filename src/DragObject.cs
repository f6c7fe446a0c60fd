/*
 * Makes this object's parent the shared drawer's current drag target.
 */
using UnityEngine;

public class DragObject : MonoBehaviour {

	public void SetThisObjectAsDragObject()
	{
		DrawerMain.Instance.DragTarget = gameObject.transform.parent.gameObject;
	}
}
