/*
 * Sets the EventSystem's drag threshold from screen density when the component starts.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class SetDragTreshold : MonoBehaviour {

	public Text message;

	void Start () {
		if (Screen.dpi > 0) {
			// For example, 320 dpi gives 10.67, which rounds to 11 pixels.
			gameObject.GetComponent<EventSystem>().pixelDragThreshold = Mathf.RoundToInt (Screen.dpi / 30);
		}
	}

	void Update () {
	
	}
}
