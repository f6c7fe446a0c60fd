using UnityEngine;

public class RotationCenter : Singleton<RotationCenter> {


	/// <summary>
	/// Zero anchors and size collapse the rect to a point, so rotations pivot on the screen centre;
	/// with Screen.width 1080 and canvasHeight 1600 that point is (540, 800).
	/// </summary>
	public void setInitialPosition(int canvasHeight) {

		//set the rotation point in the middle of the screen.
		GetComponent<RectTransform> ().anchorMax = new Vector3 (Screen.width / 2, canvasHeight / 2, 0);
		GetComponent<RectTransform> ().anchorMin = new Vector3 (Screen.width / 2, canvasHeight / 2, 0);
		GetComponent<RectTransform> ().localPosition = new Vector3 (0, 0, 0);
		GetComponent<RectTransform> ().sizeDelta = new Vector3 (0, 0, 0);
	}
}
