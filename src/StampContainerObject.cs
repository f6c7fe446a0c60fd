/*
 * Wraps one placed stamp's RectTransform, StampObject and Image. It exposes their position,
 * rotation, size, sorting order and sprite name, and restores all of these from stored values
 * through Set.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;



public class StampContainerObject : MonoBehaviour {

	[SerializeField] private RectTransform rectTransform;
	[SerializeField] private StampObject stamp;
	[SerializeField] private Image stampImage;

	private int sortingOrder;

	public StampObject Stamp
	{
        get{return stamp;}
        set{stamp = value;}
    }

    public Image StampImage
    {
    	get { return stampImage;}
    	set{stampImage = value;}
    }

	public float PosX
	{
		get{ return rectTransform.position.x;}
	}

	public float PosY
	{
		get{ return rectTransform.position.y;}
	}

	public float RotZ
	{
		get{ return rectTransform.eulerAngles.z;}
	}

	public float Width
	{
		get{ return rectTransform.sizeDelta.x;}
	}

	public float Height
	{
		get{ return rectTransform.sizeDelta.y;}
	}

	public int SortingOrder
	{
		get{ return stamp.SortingOrder;}
	}

	public string SpriteName
	{
		get{ return stampImage.sprite.name;}
	}

	public void Set(float pX, float pY, float pW, float pH, float? pRZ, float? pFlipX, float? pFlipY, string pName, int pSortingOrder)
	{
		
		bool hasRotation = pRZ.HasValue;


		stampImage.sprite = GetSprite(pName);
		stamp.SortingOrder = pSortingOrder;
		
		rectTransform.eulerAngles = new Vector3(0, 0, hasRotation ? pRZ.Value : 0);
		
		rectTransform.localScale = Vector3.one;
		
		// Only a value of exactly -1 means flipped; null or any other value means not flipped.
		stamp.FlipXOnLoad = pFlipX.HasValue ? pFlipX.Value == -1 ? true : false : false ;
				
		stamp.FlipYOnLoad = pFlipY.HasValue ? pFlipY.Value == -1 ? true : false : false ;
				
		// Stamps are placed at z = -2.
		rectTransform.position = new Vector3(pX, pY, -2);
		
		stamp.LoadedSizeDelta = new Vector2(pW, pH);
		
		if (!hasRotation)
		{
			// Records saved without rotation are enlarged by 2 × (1 + screen height / 2000); for
			// example, a 1000-pixel screen gives a factor of 3.
			stamp.LoadedSizeDelta *= 2f * (1 + Screen.height / 2000f);
		}
	}
	private Sprite GetSprite(string pSpriteName)
	{
		Sprite x = null;
		try
		{
			// Uses the sprite on the second child of a scene object with this name. If that lookup
			// throws, it searches the deprecated stamp sheet by name instead.
			x = GameObject.Find (pSpriteName).transform.GetChild (1).gameObject.GetComponent<Image> ().sprite;
		}
		catch
		{
			x = Resources.LoadAll<Sprite>("Stampsheet/Deprecated").Where(s => s.name == pSpriteName).First();
		}
		return x;
	}
}
