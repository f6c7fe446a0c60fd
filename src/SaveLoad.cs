using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.IO;
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

/// <summary>
/// Writes colored pages, stamps and thumbnails to disk through UnifiedIO, and captures the canvas
/// for sharing and puzzles through savingCamera and renderTexture.
/// </summary>
public class SaveLoad : Singleton<SaveLoad> {

	[SerializeField]
	private SpriteRenderer loadedDrawingRenderer;
	[SerializeField]
	private GameObject waitPanel;
	[SerializeField]
	private GameObject clearCamera;
	[SerializeField]
	private GameObject coloringGUICanvas;
	[SerializeField]
	private GameObject stampBar;
	[SerializeField]
	private Coloring coloringPage;

	private int canvasMinY;
	private int canvasMinX;
	private int canvasSizeX;
	private int canvasSizeY;

	private bool doSaveTotal=false;
	private string sharingMode;
	private float time;

	private int ThumbScaleFactor = 3; 

	[SerializeField]
	private StampDrawer stampDrawer;

	private string subDirectoryClear;
	private string subDirectoryMystery;
	private string subDirectoryCreatedMandalaCleanPage;
	private string subDirectoryCreatedMandalaColoredPage;

	private RenderTexture renderTexture;
	[SerializeField]
	private Camera savingCamera;
	[SerializeField]
	private Camera mainCamera;

	public Texture2D savingTextureClean;
	public Texture2D loadingTextureClean;
	public Texture2D sharingTexture;
	public Texture2D puzzleTexture;
	private Sprite backgroundImage;

	public string SubDirectoryClear {
		get{ return subDirectoryClear; }
	}

	public string SubDirectoryMystery {
		get{ return subDirectoryMystery; }
	}

	public string SubDirectoryCreatedMandalaCleanPage {
		get{ return subDirectoryCreatedMandalaCleanPage; }
	}
	public string SubDirectoryCreatedMandalaColoredPage {
		get{ return subDirectoryCreatedMandalaColoredPage; }
	}

	Rect CanvasRectangle = new Rect();
	Rect CanvasShareRectangle;
	Rect CanvasPuzzleRectangle;

	public Texture2D SavingTextureClean {
		get { return savingTextureClean; }
	}

	void Awake() {

		subDirectoryClear = "clear";
		subDirectoryMystery = "mystery";
		subDirectoryCreatedMandalaCleanPage = "createdMandala";
		subDirectoryCreatedMandalaColoredPage = "coloredMandala";

		if(!UnifiedIO.Directory.Exists(subDirectoryClear)) {UnifiedIO.Directory.Create(subDirectoryClear);}
		if(!UnifiedIO.Directory.Exists(subDirectoryMystery)) {UnifiedIO.Directory.Create(subDirectoryMystery);}
		if(!UnifiedIO.Directory.Exists(subDirectoryCreatedMandalaCleanPage)) {UnifiedIO.Directory.Create(subDirectoryCreatedMandalaCleanPage);}
		if(!UnifiedIO.Directory.Exists(subDirectoryCreatedMandalaColoredPage)) {UnifiedIO.Directory.Create(subDirectoryCreatedMandalaColoredPage);}

	}

	void Start () {
		
	}

	public void handleCanvasSizeChange() {
		canvasMinY = CanvasBackground.Instance.CanvasMinY;
		canvasSizeY = CanvasBackground.Instance.CanvasHeight;
		canvasSizeX = Screen.width;

		// Substring(0, 7) throws if the OS string is shorter than seven characters.
		if (SystemInfo.operatingSystem.Substring (0, 7) == "Windows") {
			CanvasRectangle.x = 0;
			CanvasRectangle.y = -1;
		}
		else {
			CanvasRectangle.x = 0;
			CanvasRectangle.y = canvasMinY;
		}
		CanvasRectangle.width = canvasSizeX;
		CanvasRectangle.height = canvasSizeY;

		// Leaves a 2% margin on each side; for a 1000 px wide screen x = 20 and width = 960.
		CanvasShareRectangle = new Rect (Mathf.RoundToInt (0.02f * canvasSizeX), canvasMinY, Mathf.RoundToInt (Screen.width * 0.96f), Mathf.RoundToInt (Screen.height * 0.973f - canvasMinY));

		if (canvasSizeX > canvasSizeY) {
			// The border is at most half the gap between width and height; for 1200x1000 that is
			// min(24, 100) = 24.
			float xTopBottomBorders = Mathf.Min (0.02f * canvasSizeX, (canvasSizeX- canvasSizeY)/2f);
			CanvasPuzzleRectangle = new Rect (Mathf.RoundToInt (xTopBottomBorders), canvasMinY, Mathf.RoundToInt (Screen.width - 2 * xTopBottomBorders), (Screen.height - canvasMinY));
		} else if (canvasSizeY / (float)canvasSizeX < 1.05f) {
			//has square-ish aspect ratio
			float yLeftrightBorders = Mathf.Min (0.02f * Screen.height, canvasSizeY - canvasSizeX);
			CanvasPuzzleRectangle = new Rect (0, canvasMinY, Screen.width, (canvasSizeY - Mathf.RoundToInt (yLeftrightBorders)));
		} else {
			CanvasPuzzleRectangle = new Rect (0, canvasMinY + Mathf.RoundToInt (0.01f * Screen.height), Screen.width, (canvasSizeY - Mathf.RoundToInt (0.04f * Screen.height)));
		}

		// These textures must match canvasSizeX by canvasSizeY, or the ReadPixels calls on
		// CanvasRectangle go out of bounds.
		savingTextureClean = new Texture2D(canvasSizeX, canvasSizeY, TextureFormat.RGB24, false);
		savingTextureClean.filterMode = FilterMode.Point;
		loadingTextureClean = new Texture2D(canvasSizeX, canvasSizeY, TextureFormat.RGB24, false);
		loadingTextureClean.filterMode = FilterMode.Point;
		sharingTexture = new Texture2D (Mathf.RoundToInt(CanvasShareRectangle.size.x), Mathf.RoundToInt( CanvasShareRectangle.size.y), TextureFormat.RGB24, false);
		puzzleTexture = new Texture2D (Mathf.RoundToInt(CanvasPuzzleRectangle.size.x), Mathf.RoundToInt( CanvasPuzzleRectangle.size.y), TextureFormat.RGB24, false);

		renderTexture = new RenderTexture (Screen.width, Screen.height, 0);

		savingCamera.targetTexture = renderTexture;
		RenderTexture.active = renderTexture;	
		// The sprite wraps loadingTextureClean, so LoadImage into that texture in
		// DrawDrawingOnCanvas updates what this sprite shows.
		backgroundImage = Sprite.Create(loadingTextureClean, new Rect(0, 0, canvasSizeX, canvasSizeY), new Vector2(0.5f, 0.5f), 1f);
		
	}

	void OnApplicationPause(bool pauseStatus) {

		// Saves on pause unless the canvas is empty, an interstitial is showing, or the mandala
		// creator is open.
		if (pauseStatus && !DrawerMain.Instance.BoolCanvasClear && !AdvertisingManager.Instance.BusyWithInterstitial && WindowManager.instance.ActivePage!="mandalacreator") {

			SaveTotalDrawing ();

		}
		PopupManager.instance.ShowWait (false);
	}

	public  void SaveTotalDrawing() {		
	

		bool savingToDisk = false;

		// A CleanCreatedMandala is saved even when no change is flagged, because it still has to
		// be written to the createdMandala folder.
		if (!DrawerMain.Instance.BoolSaveNecessary && coloringPage.CurrentType!=ColoringPageTypes.CleanCreatedMandala) {return;} //Don't save if that's not needed (both for updating the drawing and the colormixer)
	

		// Zoom and stamp edit mode are reset first so the capture matches the unzoomed canvas.
		ZoomContainer.Instance.ResetZoom ();
		StampManager.Instance.DeactivateStampEditMode ();
	
		string directoryFileName=string.Empty;
		string directoryFileNameTarget = string.Empty;

		if (coloringPage.CurrentType == ColoringPageTypes.CleanColoringPage) {
			directoryFileName = coloringPage.Name+DateTime.Now.ToString ("yy_MM_dd_HH_mm_ss");
			coloringPage.Name = directoryFileName;
		} else if (coloringPage.CurrentType == ColoringPageTypes.CleanClearPage) {
			directoryFileName = subDirectoryClear + "/coloring_" + DateTime.Now.ToString ("yy_MM_dd_HH_mm_ss");
			coloringPage.Name = directoryFileName;
		} else if (coloringPage.CurrentType == ColoringPageTypes.CleanMysteryPage) {
			directoryFileName = subDirectoryMystery + "/"+coloringPage.Name+"_" + DateTime.Now.ToString ("yy_MM_dd_HH_mm_ss");
			coloringPage.Name = directoryFileName;

		} else if (coloringPage.CurrentType == ColoringPageTypes.CleanCreatedMandala) {

			//save the 'clean' version in the createdMandala folder so it can be selected for loading
			//and also save the 'colored' version in the coloredMandala folder so it can be displayed in the index
			string timestamp = DateTime.Now.ToString ("yy_MM_dd_HH_mm_ss");
			string cleanNaam = getNameForCreatedMandala ();
		
			directoryFileNameTarget = subDirectoryCreatedMandalaCleanPage + "/" + cleanNaam;
			// This calls DateTime.Now a second time instead of reusing timestamp, so the two can
			// differ across a second boundary.
			directoryFileName = subDirectoryCreatedMandalaColoredPage + "/" + cleanNaam + "_" + DateTime.Now.ToString ("yy_MM_dd_HH_mm_ss");  
			coloringPage.Name = directoryFileName;

		} else if (coloringPage.CurrentType == ColoringPageTypes.CleanLoadedMandala) { //drawing is still clean hence the involvement of the cleanLoadedMandala (there is no scope for the loaded mandala)

			// Only the folder part of the name is swapped, so the colored copy sits next to its
			// clean source under the same base name.
			directoryFileName = coloringPage.Name.Replace (SubDirectoryCreatedMandalaCleanPage, SubDirectoryCreatedMandalaColoredPage)+ "_" + DateTime.Now.ToString ("yy_MM_dd_HH_mm_ss");  //Different directory for loaded part than for the part where you can save new infosource			
			coloringPage.Name = directoryFileName;	

		}	else if (coloringPage.CurrentType == ColoringPageTypes.LoadedClearPage || coloringPage.CurrentType == ColoringPageTypes.LoadedColoringPage || coloringPage.CurrentType == ColoringPageTypes.LoadedMysteryPage || coloringPage.CurrentType == ColoringPageTypes.ColoredLoadedMandala) {

			directoryFileName = coloringPage.Name;
		}
		else {
			DrawerMain.Instance.BoolSaveNecessary = false;
			return;
		}

		// In the simple theme the mandala creator saves nothing here; elsewhere simple themes save
		// only when BoolSaveNecessary is set.
		if (!SettingsTheme.IsSimpleTheme || WindowManager.instance.ActivePage != "mandalacreator") { //for simple, only save when dobuleTapped
			if (!SettingsTheme.IsSimpleTheme || DrawerMain.Instance.BoolSaveNecessary) { 
				savingToDisk = true;
				SaveStamps (directoryFileName + ".xml");
				SaveDrawing (directoryFileName);
				WindowManager.instance.MakeGalleryButtonActive (true); //when a coloring is saved, the gallery button gets active
			}
		}

	

	

		// The clean mandala is written to directoryFileNameTarget, which is only set in the
		// CleanCreatedMandala branch above.
		if (Coloring.Instance.CurrentType == ColoringPageTypes.CleanCreatedMandala) {
			SaveCreatedMandala (directoryFileNameTarget);
		}


		if (WindowManager.instance.ActivePage != "mandalacreator") { //no colorhistory for the mandala creator // color history changes both in mandalacreator as well as in normal coloringpage.
		
			MainColorBarController.Instance.SaveColorHistory (directoryFileName);
		}
		
		DrawerMain.Instance.BoolSaveNecessary = false;


		// Thumbs are added only when the saved list is already loaded and a file was really
		// written, which avoids duplicate thumbs when the list loads a second time.
		if (InitColoringpageIndex.instance.SavedDrawingsLoaded && savingToDisk) { //when the savedDrawingsLoaded are false, it means that the colorpages are to-be loaded for a second time.. this will result in duplicate thumbs so this is to avoid it., also don't save when you are not really saving (for example from no mystery to mystery)

			//if this is a new coloring. add it first, else (if a thumbnail exists) append it to the first locaiton

			//if this is a new coloring, adding new thumb is necessary.. if it is a loaded coloring, only update the thumb is necessary.

			if (coloringPage.CurrentType == ColoringPageTypes.CleanClearPage || coloringPage.CurrentType == ColoringPageTypes.CleanColoringPage || coloringPage.CurrentType == ColoringPageTypes.CleanMysteryPage || coloringPage.CurrentType == ColoringPageTypes.CleanCreatedMandala || coloringPage.CurrentType == ColoringPageTypes.CleanLoadedMandala) {
				
				InitColoringpageIndex.instance.AddSavedThumb (directoryFileName, Coloring.Instance.CurrentType, true);
			} else //only update thumb
				coloringPage.CurrentThumbnailObject.transform.Find ("ClearColoringpageImage").gameObject.GetComponent<Image> ().sprite.texture.LoadImage (UnifiedIO.File.ReadBytes (directoryFileName + "_total.png"));

			//set scroll rect in beginning (Bug fix).. when user clicks a thumb, scroll to the beginning, otherwise the thumb will remain in the previous scroll location
  			InitColoringpageIndex.instance.SetAsFirstInSavedScrollrect (directoryFileName);
			InitColoringpageIndex.instance.SetScrollrectToBeginning ();

		}

		// Clean types become their Loaded counterparts, so the next save overwrites this file
		// instead of creating a new timestamped one.
		if (coloringPage.CurrentType == ColoringPageTypes.CleanClearPage)
			coloringPage.CurrentType = ColoringPageTypes.LoadedClearPage;

		if (coloringPage.CurrentType == ColoringPageTypes.CleanColoringPage)
			coloringPage.CurrentType = ColoringPageTypes.LoadedColoringPage;

		if (coloringPage.CurrentType == ColoringPageTypes.CleanMysteryPage)
			coloringPage.CurrentType = ColoringPageTypes.LoadedMysteryPage;

		if (coloringPage.CurrentType == ColoringPageTypes.CleanCreatedMandala)
			coloringPage.CurrentType = ColoringPageTypes.ColoredLoadedMandala;

		if (coloringPage.CurrentType == ColoringPageTypes.CleanLoadedMandala)
			coloringPage.CurrentType = ColoringPageTypes.ColoredLoadedMandala;

	}

	private void SaveDrawing(string directoryFileName) { //save always, but the colorHistory only in the normal coloring mode
		
	


		MandalaCreator.Instance.ShowHelperLines (false); //turn off helperlines when saving

		// Thumbs are a third of the canvas in each direction; 1080x1500 becomes 360x500.
		int ScaleFactor = ThumbScaleFactor;

		int newPicWidth = Mathf.FloorToInt(canvasSizeX / ((float) ScaleFactor));
		int newPicHeight = Mathf.FloorToInt(canvasSizeY / ((float) ScaleFactor));

			//create clean color texture
		Texture2D fullCleanColorTexture = new Texture2D (canvasSizeX, canvasSizeY, TextureFormat.RGB24, false);

			//create total thumbTexture
		Texture2D thumbTexture = new Texture2D (newPicWidth, newPicHeight, TextureFormat.RGB24, false);

		//set rendertarget
		RenderTexture.active = renderTexture;

		//variables for copying the png onto the disk

		savingCamera.gameObject.SetActive (true);
		// The stamp container is hidden so the _clean.png holds only the coloring; it is shown
		// again for the _share.png capture.
		StampManager.Instance.StampContainerParent.gameObject.SetActive (false);

		savingCamera.Render ();
		fullCleanColorTexture.ReadPixels (CanvasRectangle, 0, 0, false);
		fullCleanColorTexture.Apply ();

		UnifiedIO.File.WriteBytes (directoryFileName + "_clean.png", fullCleanColorTexture.EncodeToPNG ());

		StampManager.Instance.StampContainerParent.gameObject.SetActive (true);

		//SHARE! copy to full color texture
		savingCamera.Render ();
		fullCleanColorTexture.ReadPixels (CanvasRectangle, 0, 0, false);
		fullCleanColorTexture.Apply ();
		UnifiedIO.File.WriteBytes (directoryFileName + "_share.png", fullCleanColorTexture.EncodeToPNG ());


		savingCamera.gameObject.SetActive (false);

		//scale down screenshot as far a s possible
		Color32[] pixels = fullCleanColorTexture.GetPixels32 (), localPixels = new Color32[newPicWidth * newPicHeight];
		// Nearest-neighbour sampling: x steps over rows and y over columns, taking every
		// ScaleFactor-th pixel.
		for (int x = 0; x < newPicHeight; x++) {
			for (int y = 0; y < newPicWidth; y++) {
				localPixels [x * newPicWidth + y] = pixels [x * canvasSizeX * ScaleFactor + y * ScaleFactor];
			}
		}

		//save screenshot to Texture
		thumbTexture.SetPixels32 (localPixels);
		thumbTexture.Apply ();

		//write as PNG
		UnifiedIO.File.WriteBytes (directoryFileName + "_total.png", thumbTexture.EncodeToPNG ());

		//Destroy them to free up memory issues
		UnityEngine.Object.DestroyImmediate (fullCleanColorTexture);
		// These are discarded right away; DestroyImmediate frees their memory now instead of
		// waiting for the GC.
		UnityEngine.Object.DestroyImmediate (thumbTexture);

		//garbage collect
		System.GC.Collect ();


		///turn on helperlines when done in mandalacreator mode
		if (WindowManager.instance.ActivePage == "mandalacreator") {
			MandalaCreator.Instance.ShowHelperLines (true);
		}

	}


	public void SaveCreatedMandala() { //used when new mandalas are drawn by new colors..
		SaveCreatedMandala (subDirectoryCreatedMandalaCleanPage + "/" + getNameForCreatedMandala());
	}

	private string getNameForCreatedMandala() {
		// The value is random with no check that the file is unused, so two mandalas can get the
		// same name and overwrite each other.
		string randomValue = Mathf.RoundToInt (UnityEngine.Random.value * 1000000000).ToString();
		string cleanNaam = "mandala_" + randomValue;

		return cleanNaam;
	}
	public void SaveCreatedMandala(string naam) { //called when saving a created mandala

		int ScaleFactor = ThumbScaleFactor;
		// Smaller screens get a factor of 2; a height of 1000 with a canvas width of 720 gives a
		// 360 px wide thumb.
		if (Screen.height < 1200) {
			ScaleFactor = 2;
		}

		ZoomContainer.Instance.ResetZoom ();

		int newPicWidth = Mathf.FloorToInt(canvasSizeX / ((float) ScaleFactor));
		int newPicHeight = Mathf.FloorToInt(canvasSizeY / ((float) ScaleFactor));

		//create clean color texture
		Texture2D fullCleanColorTexture = new Texture2D (canvasSizeX, canvasSizeY, TextureFormat.ARGB32, false); //ARGB for transparency
		//create total thumbTexture
		Texture2D thumbTexture = new Texture2D (newPicWidth, newPicHeight, TextureFormat.RGB24, false);

		// The culling mask is changed below so only the CreatedColoringPage layer is rendered, and
		// it is restored at the end of this method.
		int oldCullingMask = savingCamera.cullingMask;

		//set rendertarget
		RenderTexture.active = renderTexture;
		//variables for copying the png onto the disk

		savingCamera.gameObject.SetActive (true);

		savingCamera.cullingMask = 1 << LayerMask.NameToLayer ("CreatedColoringPage");

		savingCamera.Render ();
		fullCleanColorTexture.ReadPixels (CanvasRectangle, 0, 0, false);
		fullCleanColorTexture.Apply ();

		UnifiedIO.File.WriteBytes (naam + ".png", fullCleanColorTexture.EncodeToPNG ());

		savingCamera.gameObject.SetActive (false);

		//scale down screenshot as far a s possible
		Color32[] pixels = fullCleanColorTexture.GetPixels32 (), localPixels = new Color32[newPicWidth * newPicHeight];
		int index = 0;
		for (int x = 0; x < newPicHeight; x++) {
			for (int y = 0; y < newPicWidth; y++) {
				index = x * newPicWidth + y;
				localPixels [index] = pixels [x * canvasSizeX * ScaleFactor + y * ScaleFactor];
				// Transparent pixels are turned white because the thumb texture is RGB24 and has
				// no alpha.
				if (localPixels [index].a == 0)
					localPixels [index] = Color.white; //background of the thumb should be white, not transparant!
			}
		}

		//save screenshot to Texture
		thumbTexture.SetPixels32 (localPixels);
		thumbTexture.Apply ();

		//write as PNG
		UnifiedIO.File.WriteBytes (naam + "_thumb.png", thumbTexture.EncodeToPNG ());

		//Destroy them to free up memory issues
		UnityEngine.Object.DestroyImmediate (fullCleanColorTexture);
		UnityEngine.Object.DestroyImmediate (thumbTexture);

		//garbage collect
		System.GC.Collect ();


		InitColoringpageIndex.instance.AddCreatedMandalaToIndex (naam);

		savingCamera.cullingMask = oldCullingMask;

	}
		



	/// <summary>
	/// These fetch methods rely on handleCanvasSizeChange having created the textures and
	/// renderTexture first.
	/// </summary>
	public void fetchTextureClean() {
		savingCamera.gameObject.SetActive (true);
		RenderTexture.active = renderTexture;	
		savingCamera.Render ();
			savingTextureClean.ReadPixels(CanvasRectangle, 0, 0, false);
		savingTextureClean.Apply();
		savingCamera.gameObject.SetActive (false);
	}
	public void fetchTextureFullShare() {
		savingCamera.gameObject.SetActive (true);
		RenderTexture.active = renderTexture;	
		savingCamera.Render ();
		sharingTexture.ReadPixels(CanvasShareRectangle, 0, 0, false);
		sharingTexture.Apply();
		savingCamera.gameObject.SetActive (false);
	}

	public void fetchTextureFullPuzzle() {
		savingCamera.gameObject.SetActive (true);
		RenderTexture.active = renderTexture;	
		savingCamera.Render ();

		puzzleTexture.ReadPixels(CanvasPuzzleRectangle, 0, 0, false);

		puzzleTexture.Apply();
		savingCamera.gameObject.SetActive (false);
	}



	public Texture2D GetTextureFromDisk(string FileNaam) {
		//Load screenshot
		Texture2D texture = new Texture2D(1,1,TextureFormat.ARGB32, false);
		texture.LoadImage(UnifiedIO.File.ReadBytes(FileNaam));
		return texture;
	}

	public void DrawDrawingOnCanvas(string naam) {
		//Load screenshot
		loadingTextureClean.LoadImage (UnifiedIO.File.ReadBytes (naam + "_clean.png"));
		loadedDrawingRenderer.sprite = backgroundImage;


		LoadStamps (naam);
	
	}

	/// <summary>
	/// A drawing counts as existing only when its _total.png thumb exists.
	/// </summary>
	public bool DrawingExists(string naam) {
		return UnifiedIO.File.Exists (naam + "_total.png");
	}

	public void ShareOnNextFrame(string mode) { 
		StartCoroutine(shareOnNextFrame(mode));
	}
	private IEnumerator shareOnNextFrame(string mode) { 
		PopupManager.instance.CloseAllPopups (); //for some reason, showing the window doesn't happen in time, so the shareDrawing functino called one frame later
		waitPanel.SetActive (true);
		yield return null;  // return control to unity for one frame, then finish
		ShareDrawing (mode);
	}

	private void ShareDrawing(string mode) {
			waitPanel.SetActive (true);



			if(mode=="puzzle"){
				fetchTextureFullPuzzle();
			}
			else {
				fetchTextureFullShare(); //save to the sharingTextur iteslef
			}

			if (mode == "all") {
				Sharing.ShareImageTextureOnAndroidWithMethod (SettingsLocale.ShareMessage+ SettingsTheme.AppHttpUrl, sharingTexture, sharingMethods.General);
			} else if (mode == "face") {
				Sharing.ShareImageTextureOnAndroidWithMethod (SettingsTheme.AppHttpUrl, sharingTexture, sharingMethods.Facebook);
			} else if (mode == "mail") {
				Sharing.ShareImageTextureOnAndroidWithMethod (SettingsLocale.ShareMessage+ SettingsTheme.AppHttpUrl, sharingTexture, sharingMethods.Email);
			} else if (mode == "twit") {
				Sharing.ShareImageTextureOnAndroidWithMethod (SettingsLocale.ShareMessage+ SettingsTheme.AppHttpUrl, sharingTexture, sharingMethods.Twitter);
			} else if (mode == "whatsapp") {
				Sharing.ShareImageTextureOnAndroidWithMethod (SettingsLocale.ShareMessage + SettingsTheme.AppHttpUrl, sharingTexture, sharingMethods.Whatsapp);
			} else if (mode == "puzzle") {
				Sharing.ShareImageTextureOnAndroidWithMethod (SettingsLocale.ShareMessage+ SettingsTheme.AppHttpUrl, puzzleTexture, sharingMethods.Puzzle);
			} 

	}

	public void ShareOniOS() { 
		StartCoroutine(shareOniOS());
	}
	private IEnumerator shareOniOS() { 
		PopupManager.instance.CloseAllPopups (); //for some reason, showing the window doesn't happen in time, so the shareDrawing functino called one frame later
		waitPanel.SetActive (true);
		yield return null;  // return control to unity for one frame, then finish

		fetchTextureFullShare(); //save to the sharingTextur iteslef

		waitPanel.SetActive (false);
	}




	/// <summary>
	/// Keys are relative paths of files containing "total"; values are their last write times. Add
	/// throws on a duplicate key.
	/// </summary>
	public Dictionary<string, DateTime> getSavedDrawingFileNames() {

		//it saves the filename from VERY right to it's final "png"occurrence. The last part of the filename, before the .png, is always the date. So for example: coloring_14_0_6_26_15_45_04.png
		//when saved will become coloring_14_0_6_26_15_45_04_total.png, brown_14_0_6_26_15_45_04_total.png
		//sometimes there is a 'clean suffix', whihc will be removed (brown and coloring..) and othertimes 'daily1' suffix, which will be kept.
		//the complete name with "total.extensio is returned"

		Dictionary<string, DateTime> theDict = new Dictionary<string, DateTime>();

		//add the 'clear' page first!
		string[] dirs = UnifiedIO.Directory.EnumerateFiles (subDirectoryClear + "/");

		foreach (string namen in dirs) {
			if (namen.Contains ("total")) {
				theDict.Add (subDirectoryClear + "/" + namen, System.IO.File.GetLastWriteTime (UnifiedIO.SystemIO.Path.GetFullPath(subDirectoryClear + "/" + namen)));
			}
		}

		dirs = UnifiedIO.Directory.EnumerateFiles (subDirectoryCreatedMandalaColoredPage + "/");

		foreach (string namen in dirs) {
			if (namen.Contains ("total")) {
				theDict.Add (subDirectoryCreatedMandalaColoredPage + "/" + namen, System.IO.File.GetLastWriteTime (UnifiedIO.SystemIO.Path.GetFullPath ( subDirectoryCreatedMandalaColoredPage + "/" + namen)));
			}
		}

		// The root folder is listed with an empty path; names come back with a leading slash,
		// which is trimmed.
		dirs = UnifiedIO.Directory.EnumerateFiles (string.Empty);

		foreach (string namen in dirs) {
			if (namen.Contains ("total")) {
				theDict.Add (namen.TrimStart ("/".ToCharArray ()), System.IO.File.GetLastWriteTime (UnifiedIO.SystemIO.Path.GetFullPath ( namen)));
			}
		}

		dirs= UnifiedIO.Directory.EnumerateFiles (subDirectoryMystery + "/");

		foreach (string namen in dirs) {
			if (namen.Contains ("total")) {
				theDict.Add (subDirectoryMystery + "/" + namen, System.IO.File.GetLastWriteTime (UnifiedIO.SystemIO.Path.GetFullPath (subDirectoryMystery + "/" + namen)));
			}
		}



		return theDict;
	}


	public Dictionary<string, DateTime> getCreatedColoringpageFileNames() {

		//it saves the filename from VERY right to it's final "png"occurrence. The last part of the filename, before the .png, is always the date. So for example: coloring_14_0_6_26_15_45_04.png
		//when saved will become coloring_14_0_6_26_15_45_04_total.png, brown_14_0_6_26_15_45_04_total.png
		//sometimes there is a 'clean suffix', whihc will be removed (brown and coloring..) and othertimes 'daily1' suffix, which will be kept.
		//the complete name with "total.extensio is returned"

		Dictionary<string, DateTime> theDict = new Dictionary<string, DateTime>();

		string[] dirs = UnifiedIO.Directory.EnumerateFiles (subDirectoryCreatedMandalaCleanPage + "/");

		foreach (string namen in dirs) {
			if (namen.Contains ("mandala_")) {
				theDict.Add (subDirectoryCreatedMandalaCleanPage + "/" + namen, System.IO.File.GetLastWriteTime (UnifiedIO.SystemIO.Path.GetFullPath(subDirectoryCreatedMandalaCleanPage + "/" + namen))); //update: add the last path as well, for sorting based on system's 'last access) for saveen files
			}
		}

		return theDict;
	}


	//StampSave&Load 

	public void SaveStamps(string DirFileName) {

		List<StampSaveObject> pStampObjects = new List<StampSaveObject>();
		// Tagged objects are the ones being edited outside StampContainerParent; they are saved
		// without flips (1f, 1f).
		pStampObjects.Clear();

		//first save the selected things (not a childobject of stampContainerParent)
		foreach (GameObject GO in GameObject.FindGameObjectsWithTag("StampObject")) {
			Transform TR = GO.transform;
			SpriteRenderer SR = TR.GetComponent<SpriteRenderer>();

			pStampObjects.Add(new StampSaveObject(TR.position.x, TR.position.y, TR.localScale.x, TR.localScale.y, TR.eulerAngles.z, 1f, 1f, SR.sprite.name, SR.sortingOrder));
		}

		//save all the other things
		for (int i = 0; i < StampManager.Instance.StampContainerParent.childCount; i++) {
			if (StampManager.Instance.StampContainerParent.GetChild(i).gameObject.activeInHierarchy) {
				StampContainerObject pStampContainerObject = StampManager.Instance.StampContainerParent.GetChild(i).GetComponent<StampContainerObject>();
				pStampObjects.Add(new StampSaveObject(pStampContainerObject.PosX, pStampContainerObject.PosY, pStampContainerObject.Width, pStampContainerObject.Height, pStampContainerObject.RotZ, pStampContainerObject.Stamp.FlipX, pStampContainerObject.Stamp.FlipY, pStampContainerObject.SpriteName, pStampContainerObject.SortingOrder));
			}
		}
			

		// The file is emptied first so that a shorter XML list does not leave bytes from an
		// earlier save behind.
		UnifiedIO.File.CreateEmpty (DirFileName);
		Stream stream = UnifiedIO.File.GetWriteStream (DirFileName);

		XmlSerializer ser = new System.Xml.Serialization.XmlSerializer(pStampObjects.GetType());
		ser.Serialize(stream, pStampObjects);
		stream.Close ();

	}

	public void LoadStamps(string filenaam) {

		//Create the list of stampobjects to load
		List<StampSaveObject> pStampObjects = new List<StampSaveObject>();

		//try to deduct the file type (xml or csl)
		string ext = null;
		// .xml is preferred; .csl is the binary format and is read only when no .xml exists.
		if (UnifiedIO.File.Exists (filenaam + ".xml")) {
			ext = ".xml";
		} else if (UnifiedIO.File.Exists (filenaam + ".csl")) {
			ext = ".csl";
		}


		if (ext != null) {
					
			Stream stream = UnifiedIO.File.GetReadStream (filenaam + ext);

			//read the list of stamps in the xml file to the pStampObjects list
			try {
				if (ext == ".xml") {
					XmlSerializer serial = new XmlSerializer (pStampObjects.GetType ());
					pStampObjects = serial.Deserialize (stream) as List<StampSaveObject>;
				} else if (ext == ".csl") {
					BinaryFormatter bFormatter = new BinaryFormatter ();
					pStampObjects = bFormatter.Deserialize (stream) as List<StampSaveObject>;
				}
			} finally {
				stream.Close ();
			}

			//Activate load mode. Otherwise ALL the stamps that are drawn will become activeincase stampmode is active
			ToggleStampBar(true);

			//Draw all the stamps that were in the list
			foreach (StampSaveObject s in pStampObjects) {
				// Null entries are skipped because the "as" cast and the deserializer may produce
				// them.
				if (s != null)
					stampDrawer.DrawFromObject (s);
			}

			//disable load mode
			StampManager.Instance.DeactivateStampEditMode(); //probably this step is not required, because deactivateStampeditmode is already done during Loading Coloring.
			ToggleStampBar(false);

			
			
		}
	}

	public void ToggleStampBar(bool pBool) {
		// The simple theme also toggles the whole coloring GUI canvas along with the stamp bar.
		if (SettingsTheme.IsSimpleTheme) {
			coloringGUICanvas.SetActive(pBool);
		}
		stampBar.SetActive (pBool);
	}

}
