/*
 * Implements the drawer interface for stamps. Only DrawBegin, which places the selected stamp's
 * sprite at the touch, DrawFromObject and ClearObjects do any work.
 */
using UnityEngine;

public class StampDrawer : MonoBehaviour, IDrawer {

	public GameObject stampMother;

	public GameObject StampMother
	{
		set{stampMother = value;}
	}

    public string SortingLayer { get; set; }

	public void InitObject()
	{
		
	}

	public void AppStart(){

	}
	public void ActivateDrawer()
	{

	}

	public void ClearObjects() {
		// Destroys the tagged stamp objects in the scene, then has StampManager clear its own
		// records.
		foreach(GameObject stamp in GameObject.FindGameObjectsWithTag("StampObject"))
		{
			Destroy(stamp);
		}
		StampManager.Instance.ClearObjects ();
	}
	public void ChangeColor() {

	}

	//from IDrawer

	public void DrawBegin(Vector3 touchPosition, int sortingOrder) 
	{
		// Nothing is placed until a stamp source has been assigned.
		if(stampMother != null)
			StampManager.Instance.InstantiateStamp(stampMother.transform.GetChild(1).gameObject.GetComponent<UnityEngine.UI.Image> ().sprite, touchPosition);
	}

	public void DrawMove(Vector3 touchPosition){}

	public void DrawEnd() {}

	public void CancelCurrentDrawingAction() {}

	public void DrawFromObject(StampSaveObject stamp)
	{
		StampManager.Instance.InstantiateStamp (stamp);
	}
}
