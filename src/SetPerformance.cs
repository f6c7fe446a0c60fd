/*
 * Caps the app's target frame rate at 30 when this component awakes.
 */
using UnityEngine;

public class SetPerformance : MonoBehaviour {

	void Awake() {
		Application.targetFrameRate = 30;
	}

}
