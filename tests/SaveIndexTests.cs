/*
 * Exercises saving, loading, the gallery, sharing, the page index, day counting, premium locks,
 * notifications and settings through the scripted scene. Most tests get a fresh data folder from
 * NewData, optionally seeded with a first-start value in PlayerPrefs.txt. They then call
 * TestScene.Start on that folder again to check what a later launch reads back. Helpers search
 * files recursively, list active thumbnails under a named parent, set a private ad-manager flag
 * through reflection and read a thumbnail's Lock child. Purchase state and the batch-release
 * dictionary are static, so tests that change them restore them in finally blocks.
 */
using UnityEngine.Purchasing;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using Area730.Notifications;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

// Save, load, gallery, share; index, days, premium lock, notifications, settings.
public class SaveIndexTests
{
    const string Page = "Marlo_Venter_MandalaC1-01";
    const string Stroke = "down 300 1200\nmove 500 1300\nup 500 1300\n";
    /// <summary>
    /// Res is the repository's own Resources folder, the source of real pages and stamps.
    /// </summary>
    static readonly string Res = Path.Combine(TestScene.RepoRoot, "Resources");
    /// <summary>
    /// Save calls the save entry point directly. Creator opens the mandala creator and draws one
    /// stroke there.
    /// </summary>
    const string Save = "call SaveLoad SaveTotalDrawing", Creator = "call MandalaCreator OpenCreator\ndown 600 1300\nmove 700 1400\nup 700 1400\n";
    /// <summary>
    /// Loads saved thumbnails and steps 40 frames before any thumbnail is inspected.
    /// </summary>
    const string Gallery = "call InitColoringpageIndex LoadSavedThumbsAfter\nframes 40\n";

    /// <summary>
    /// The default of -1 writes no prefs file, so the scene sees a first start.
    /// </summary>
    static string NewData(double daysAgo = -1)
    {
        string dir = Path.Combine(Path.GetTempPath(), "cb-test-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        if (daysAgo >= 0) // DayTool's unit: days since 2016-03-31
            File.WriteAllText(Path.Combine(dir, "PlayerPrefs.txt"), "firstAppStartDay\t" + ((DateTime.Now - new DateTime(2016, 3, 31)).TotalDays - daysAgo).ToString(CultureInfo.InvariantCulture) + "\n");
        return dir;
    }

    /// <summary>
    /// Searching recursively also covers subfolders such as createdMandala and clear.
    /// </summary>
    static string[] Files(string dir, string pattern) => Directory.GetFiles(dir, pattern, SearchOption.AllDirectories);

    /// <summary>
    /// parent?.name copes with root objects. Inactive thumbnails, such as deleted ones, are left
    /// out.
    /// </summary>
    static List<ColoringPageThumbnail> Thumbs(string parent) => Scene.All().Where(g => g.transform.parent?.name == parent && g.activeSelf).Select(g => g.GetComponent<ColoringPageThumbnail>()).ToList();

    /// <summary>
    /// Unlike Thumbs this also finds inactive thumbnails, as the deleted-drawing checks rely on.
    /// First throws if no thumbnail has that name.
    /// </summary>
    static ColoringPageThumbnail Thumb(string name) => Scene.All().Select(g => g.GetComponent<ColoringPageThumbnail>()).First(t => t != null && t.ColoringPageName == name);

    /// <summary>
    /// Sets the private busyWithInterstitial flag to mimic an interstitial that is still showing.
    /// </summary>
    static void Busy(bool busy) { typeof(AdvertisingManager).GetField("busyWithInterstitial", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(AdvertisingManager.Instance, busy); }

    static RectTransform Rect(string name) => Scene.Find(name).GetComponent<RectTransform>();

    /// <summary>
    /// Index thumbnails sit under a LayoutGroup whose parent is the category panel, so the
    /// grandparent's name gives the category.
    /// </summary>
    static IEnumerable<string> InPanel(string panel) => Thumbs("LayoutGroup").Where(t => t.transform.parent.parent.name == panel).Select(t => t.ColoringPageName);

    /// <summary>
    /// An active Lock child means the page is locked.
    /// </summary>
    static bool Locked(string name) => Thumb(name).transform.Find("Lock").gameObject.activeSelf;

    [Fact]
    public void SaveWritesThePngsAndStampsThenOverwritesItsOwnName()
    {
        string data = NewData();
        Scene scene = TestScene.Start(data: data);
        DateTime before = DateTime.Now;
        // The gallery loads first so that the saved-drawings list exists when the save adds to it.
        scene.Run(Gallery + "open " + Page + "\n" + Stroke + Save);
        string name = Coloring.Instance.Name;
        // The name is the page name followed by an 8-character yy_MM_dd date. The date at the
        // start and the date now are both accepted, so a run that crosses midnight still passes.
        Assert.Contains(name.Substring(Page.Length, 8), new[] { before.ToString("yy_MM_dd"), DateTime.Now.ToString("yy_MM_dd") });
        foreach (string suffix in new[] { "_clean.png", "_share.png", "_total.png", ".xml", "_colors.txt" }) Assert.True(File.Exists(Path.Combine(data, name + suffix)), suffix);
        Texture2D total = new Texture2D(1, 1);
        total.LoadImage(File.ReadAllBytes(Path.Combine(data, name + "_total.png")));
        // The total image is 360 wide and a third of the canvas height.
        Assert.Equal((360, CanvasBackground.Instance.CanvasHeight / 3), (total.width, total.height)); // a third
        Assert.Equal(ColoringPageTypes.LoadedColoringPage, Coloring.Instance.CurrentType); // the next save overwrites
        // The newest saved drawing is listed first.
        Assert.Equal(name, Thumbs("SavedDrawingsLayoutGroup")[0].ColoringPageName);
        Assert.True(Scene.Find("GalleryButton").activeSelf);

        // A further stroke and a save overwrite the same files instead of making new ones.
        scene.Run("down 300 900\nmove 500 1000\nup 500 1000\n" + Save);
        DateTime written = File.GetLastWriteTimeUtc(Path.Combine(data, name + "_clean.png"));
        // With nothing changed, the clean PNG's write time must stay the same.
        scene.Run(Save); // nothing changed: nothing written
        Assert.Equal(written, File.GetLastWriteTimeUtc(Path.Combine(data, name + "_clean.png")));
        // Still a single total image after three saves.
        Assert.Single(Files(data, "*_total.png"));

        // A blank page saves under a clear/coloring_ name, and it also goes to the front of the
        // gallery.
        scene.Run("open clear\n" + Stroke + Save);
        Assert.StartsWith("clear/coloring_", Coloring.Instance.Name);
        Assert.Equal(Coloring.Instance.Name, Thumbs("SavedDrawingsLayoutGroup")[0].ColoringPageName);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void PauseSavesOnlyADrawnPageOutsideTheCreatorAndAds()
    {
        string data = NewData();
        Scene scene = TestScene.Start(data: data);
        // A pause on an untouched page, and a pause in the creator after drawing there, both write
        // nothing. The page then reopens with a stroke.
        scene.Run("open " + Page + "\npause\n" + Creator + "pause\nopen " + Page + "\n" + Stroke);
        Assert.Empty(Files(data, "*.png"));
        Busy(true);
        // While an interstitial counts as busy, a pause does not save.
        scene.Run("pause");
        Assert.Empty(Files(data, "*.png"));
        Busy(false);
        scene.Run("pause");
        // Once the flag is cleared, the same pause writes exactly one drawing.
        Assert.Single(Files(data, "*_total.png"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void LoadRebuildsStampsFromXmlAndFromALegacyCsl()
    {
        string data = NewData();
        Scene scene = TestScene.Start(data: data);
        // stamp2 is placed at 700,1500 first and stamp1 at 400,1000 second, and then the drawing
        // is saved.
        scene.Run("open " + Page + "\ncall WindowManager ActivateDrawingToolButton Stamp true\ncall stamp2 handleButtonSelected true\ndown 700 1500\nup 700 1500\n"
            + "call StampManager DeactivateStampEditMode\ncall stamp1 handleButtonSelected true\ndown 400 1000\nup 400 1000\n" + Save);
        string saved = Coloring.Instance.Name;
        // A legacy drawing: stamp order reversed, one flipped and turned.
        foreach (string x in new[] { "_clean.png", "_total.png" }) File.Copy(Path.Combine(data, saved + x), Path.Combine(data, "legacy" + x));
        using (FileStream s = File.Create(Path.Combine(data, "legacy.csl")))
#pragma warning disable SYSLIB0011
            new BinaryFormatter().Serialize(s, new List<StampSaveObject> { new StampSaveObject(300, 900, 150, 150, 30, -1, 1, "stamp3", 1), new StampSaveObject(600, 1100, 200, 200, 0, 1, 1, "stamp1", 0) });
#pragma warning restore SYSLIB0011

        // A restart on the same folder makes the load read from disk.
        scene = TestScene.Start(data: data);
        scene.Run(Gallery + "open " + saved + "\nframes 20");
        Transform stamps = StampManager.Instance.StampContainerParent;
        Assert.True(Scene.Find("LoadedDrawing").activeSelf);
        Assert.Equal(2, stamps.childCount);
        // The first child is stamp2 at 700,1500, the order in which the stamps were placed.
        Assert.Equal(new Vector2(700, 1500), (Vector2)stamps.GetChild(0).position);
        Assert.Equal("stamp1", stamps.GetChild(1).GetComponent<StampContainerObject>().SpriteName); // saved order kept

        scene.Run("open legacy\nframes 20");
        Assert.Equal(2, stamps.childCount);
        StampContainerObject first = stamps.GetChild(0).GetComponent<StampContainerObject>(), second = stamps.GetChild(1).GetComponent<StampContainerObject>();
        // stamp1 now comes first, so the .csl list order is reversed on load.
        Assert.Equal(("stamp1", "stamp3"), (first.SpriteName, second.SpriteName));
        Assert.Equal(new Vector2(300, 900), (Vector2)second.transform.position);
        // The rotation is rounded because loading may leave a fraction off 30.
        Assert.Equal((150f, 30f), (second.Width, Mathf.Round(second.RotZ)));
        Assert.True(second.Stamp.FlipX < 0 && first.Stamp.FlipX > 0);

        // A legacy drawing has no .xml to delete: its images go all the same.
        scene.Run("call InitColoringpageIndex DeleteSavedDrawingFromGallery");
        Assert.Empty(Files(data, "legacy_*.png"));
        Assert.False(Thumb("legacy").gameObject.activeSelf);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void GalleryListsNewestFirstAndDeletes()
    {
        string data = NewData();
        Scene scene = TestScene.Start(data: data);
        scene.Run("open " + Page + "\n" + Stroke + Save);
        string page = Coloring.Instance.Name;
        // Without its share PNG this drawing's thumbnail shows no share button, which is the false
        // in the check below.
        File.Delete(Path.Combine(data, page + "_share.png"));
        scene.Run("open clear\n" + Stroke + Save);
        string clear = Coloring.Instance.Name;
        scene.Run("open mystery\n" + Stroke + Save);
        string mystery = Coloring.Instance.Name;
        scene.Run(Creator + "call MandalaCreator OnOkButton");
        // The creator's OK writes createdMandala/mandala_*.png. The extension and the data folder
        // prefix are stripped to get the name the gallery uses.
        string design = Path.ChangeExtension(Files(data, "mandala_*.png").First(f => !f.Contains("_thumb")), null).Substring(data.Length + 1);

        scene = TestScene.Start(data: data);
        scene.Run(Gallery);
        List<ColoringPageThumbnail> thumbs = Thumbs("SavedDrawingsLayoutGroup");
        // After the restart the saved drawings are listed newest first.
        Assert.Equal(new[] { mystery, clear, page }, thumbs.Select(t => t.ColoringPageName));
        Assert.Equal(new[] { true, true, false }, thumbs.Select(t => t.transform.Find("share").gameObject.activeSelf));

        scene.Run("open " + page + "\ncall InitColoringpageIndex DeleteSavedDrawingFromGallery");
        Assert.Empty(Files(data, Path.GetFileName(page) + "*.png"));
        scene.Run("open " + clear + "\ncall InitColoringpageIndex DeleteSavedDrawingFromGallery");
        // The gallery button stays while any saved drawing is left and goes once the last one is
        // deleted.
        Assert.True(Scene.Find("GalleryButton").activeSelf); // the mystery drawing is left
        scene.Run("open " + mystery + "\ncall InitColoringpageIndex DeleteSavedDrawingFromGallery");
        Assert.Empty(Thumbs("SavedDrawingsLayoutGroup"));
        Assert.False(Scene.Find("GalleryButton").activeSelf);

        // Removing a created mandala deletes its thumbnail file, records a Deletedflag_ pref of 1
        // and hides its thumbnail.
        scene.Run("open " + design + "\ncall InitColoringpageIndex RemoveCreatedMandalaFromGallery");
        Assert.False(File.Exists(Path.Combine(data, design + "_thumb.png")));
        Assert.Equal(1, PlayerPrefs.GetInt("Deletedflag_" + design));
        Assert.False(Thumb(design).gameObject.activeSelf);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void ShareSendsTheCapturedCanvasToTheMethodsApp()
    {
        Scene scene = TestScene.Start();
        // The log records every call made through the Java bridge, so the intent built for sharing
        // can be read back.
        AndroidJavaObject.Log.Clear();
        // The method name picks the target. One frame lets the capture and the share run.
        scene.Run("open " + Page + "\n" + Stroke + "call SaveLoad ShareOnNextFrame whatsapp\nframes 1");
        // A known method name becomes a package set on the intent.
        Assert.Contains("android.content.Intent.setPackage(\"com.whatsapp\")", AndroidJavaObject.Log);
        // The extra text is the share message followed by the app URL.
        Assert.Contains(AndroidJavaObject.Log, l => l.Contains("EXTRA_TEXT\", \"" + SettingsLocale.ShareMessage + SettingsTheme.AppHttpUrl + "\")"));
        Assert.EndsWith("startActivity(android.content.Intent)", AndroidJavaObject.Log.Last());
        Texture2D sent = new Texture2D(1, 1);
        sent.LoadImage(File.ReadAllBytes(Path.Combine(Application.persistentDataPath, "share", "share.png")));
        // The PNG written under persistentDataPath/share must match the captured texture's width.
        Assert.Equal(SaveLoad.Instance.sharingTexture.width, sent.width);
        scene.Run("call SaveLoad ShareOnNextFrame puzzle\nframes 1");
        // The puzzle method has no package, so the intent goes through a chooser titled "Share".
        Assert.EndsWith("startActivity(android.content.Intent.createChooser(android.content.Intent, \"Share\"))", AndroidJavaObject.Log.Last());

        // Back from sharing a page with nothing to save: the wait panel is gone and strokes draw.
        scene.Run("open " + Page + "\ncall SaveLoad ShareOnNextFrame whatsapp\nframes 2\npause\n" + Stroke);
        // After a share and a pause on a page with nothing to save, the wait panel is hidden again
        // and new strokes still draw.
        Assert.False(Scene.Find("WaitPanel").activeSelf);
        Assert.NotNull(Scene.Find("MyLine-1"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void IndexListsCategoriesBatchesAndSmallScreens()
    {
        string resources = NewData();
        // Every resource except the page sheet is copied, mapping each path from Res into the copy
        // and creating folders as needed.
        foreach (string f in Directory.GetFiles(Res, "*", SearchOption.AllDirectories).Where(f => !f.Contains("ColoringPagesSheet")))
            File.Copy(f, Directory.CreateDirectory(Path.GetDirectoryName(f.Replace(Res, resources))).FullName + "/" + Path.GetFileName(f));
        Directory.CreateDirectory(Path.Combine(resources, "ColoringPagesSheet"));
        // All three pages reuse one image, since only their names matter to the index.
        foreach (string n in new[] { Page, "Birthday-Cakes_cupcakes_c_1", "Talia_Brennik_3_medium_22-01" }) // no batch, batch day 5, batch day 25
            File.Copy(Path.Combine(Res, "ColoringPagesSheet", Page + ".png"), Path.Combine(resources, "ColoringPagesSheet", n + ".png"));
        // A first start six days back releases the day-5 batch but not the day-25 one.
        string data = NewData(6);
        Directory.CreateDirectory(Path.Combine(data, "createdMandala"));
        // A stamp image is reused as the thumbnail of a created mandala.
        File.Copy(Path.Combine(resources, "Stampsheet", "stamp1.png"), Path.Combine(data, "createdMandala", "mandala_1_thumb.png"));

        Scene scene = TestScene.Start(resources, data: data);
        Assert.Equal(new[] { "Birthday-Cakes_cupcakes_c_1" }, InPanel("New"));
        Assert.Equal("createdMandala/mandala_1", InPanel("My Designs").Single());
        Assert.Equal(Page, InPanel("Floral design").Single());
        Assert.DoesNotContain(Thumbs("LayoutGroup"), t => t.ColoringPageName.StartsWith("Talia"));

        // The overview panel's shown position, for checking that it slides away and comes back.
        float shown = Rect("CategoryOverviewPanel").anchorMax.x;
        scene.Run("open New\nframes 10");
        Assert.False(Scene.Find("BackButton").activeSelf);
        // The back button appears only once the slide ends, after between 10 and 16 frames.
        scene.Run("frames 6");
        Assert.True(Scene.Find("BackButton").activeSelf);
        // The overview moves out to -1.2 and the category panel takes its shown place.
        Assert.Equal((-1.2f, shown), (Rect("CategoryOverviewPanel").anchorMax.x, Rect("New").anchorMax.x));
        scene.Run("call InitColoringpageIndex GoToCategoryOverview\nframes 16");
        Assert.False(Scene.Find("BackButton").activeSelf);
        Assert.True(Scene.Find("CategoryOverviewSlider").activeSelf);
        Assert.Equal(shown, Rect("CategoryOverviewPanel").anchorMax.x);
        Assert.Empty(Engine.Errors);

        // On a 480x800 screen the index is capped by maxColoringPagesOnSmallScreenHeight and some
        // pages are left out.
        TestScene.Start(width: 480, height: 800);
        List<string> list = Thumbs("LayoutGroup").Select(t => t.ColoringPageName).ToList();
        Assert.Equal("orla_flowers1_complex5-01", list[0]); // sorted first, unsuited pages left out
        Assert.DoesNotContain(Page, list);
        Assert.InRange(list.Count, 1, SettingsTheme.maxColoringPagesOnSmallScreenHeight);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void FirstStartIsStoredAndLaterStartsCountDays()
    {
        string data = NewData();
        TestScene.Start(data: data);
        // A first start with no prefs writes firstAppStartDay.
        Assert.Contains("firstAppStartDay\t", File.ReadAllText(Path.Combine(data, "PlayerPrefs.txt")));
        Assert.InRange(DayTool.Instance.NumberOfDaysSinceFirstStart, 0f, 0.01f);
        // With no days elapsed, the store mode is None.
        Assert.Equal(StoreMode.None, ColoringPageStore.Instance.ActiveStoreMode);

        TestScene.Start(data: NewData(600));
        Assert.InRange(DayTool.Instance.NumberOfDaysSinceFirstStart, 599.9f, 600.1f);
        // After 600 days the subscription store is active.
        Assert.Equal(StoreMode.Subscription, ColoringPageStore.Instance.ActiveStoreMode);
        // The same 600-day data with a Dutch device language leaves the store off.
        Scene.Start(NewData(600), Res, 1080, 1920, 420, SystemLanguage.Dutch);
        Assert.Equal(StoreMode.None, ColoringPageStore.Instance.ActiveStoreMode); // not in the language filter
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void UnpaidPremiumLocksAllButUnlockedPagesAndDesigns()
    {
        string data = NewData(600);
        Directory.CreateDirectory(Path.Combine(data, "createdMandala"));
        File.Copy(Path.Combine(Res, "Stampsheet", "stamp1.png"), Path.Combine(data, "createdMandala", "mandala_1_thumb.png"));
        Scene scene = TestScene.Start(data: data);
        // After 600 days with no purchase, a premium page is locked.
        Assert.True(Locked("Marlo_Animals_AM8-01"));
        Assert.False(Locked(Page)); // in unlockedColoringPages
        Assert.False(Locked("createdMandala/mandala_1"));
        // No button of the app writes the lock, the store mode or the first-start day.
        foreach (string call in new[] { "InitColoringpageIndex LockAllColoringPages false", "ColoringPageThumbnail IsLocked false", "DayTool FirstAppStartDay 999999", "ColoringPageStore DecideActiveStoreMode" })
            Assert.Throws<ArgumentException>(() => scene.Run("call " + call));
        scene.Run("open Marlo_Animals_AM8-01");
        // Opening a locked page leaves no current drawing.
        Assert.Null(Coloring.Instance.Name);
        scene.Run("open " + Page);
        Assert.Equal(Page, Coloring.Instance.Name);

        // The purchase flag is static and outlives the scene, hence the reset in finally.
        Store.SetPurchasedForTest("premium", true);
        try
        {
            TestScene.Start(data: NewData(600));
            Assert.True(ColoringPageStore.Instance.IsPremiumBought);
            Assert.False(Locked("Marlo_Animals_AM8-01"));
        }
        finally { Store.SetPurchasedForTest("premium", false); }

        // On a first start nothing is locked. Calling LockAllColoringPages(true) in code locks the
        // page.
        scene = TestScene.Start();
        Assert.False(Locked("Marlo_Animals_AM8-01"));
        InitColoringpageIndex.Instance.LockAllColoringPages(true);
        Assert.True(Locked("Marlo_Animals_AM8-01"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void FirstStartSchedulesOneNotificationPerBatch()
    {
        Scene scene = TestScene.Start();
        // One notification per batch, with each id equal to the batch's day value and a delay of
        // that many days.
        Assert.Equal(SettingsTheme.DaysBeforeReleaseBatchOffColoringPages.Values, AndroidNotifications.Scheduled.Select(n => n.Id));
        Assert.All(AndroidNotifications.Scheduled, n => Assert.Equal((TimeSpan.FromDays(n.Id), SettingsTheme.AppName, SettingsLocale.PushTextNew), (n.Delay, n.Title, n.Body)));
        scene.Run("open " + Page); // nine batches: no finish-page reminder
        Assert.Equal(9, AndroidNotifications.Scheduled.Count);
        scene.Run("call PushNotifier cancelAllNotifications");
        Assert.Empty(AndroidNotifications.Scheduled);

        Dictionary<int, int> batches = SettingsTheme.DaysBeforeReleaseBatchOffColoringPages;
        // The batch table is swapped for a single entry and restored in finally, since it is
        // static.
        SettingsTheme.DaysBeforeReleaseBatchOffColoringPages = new Dictionary<int, int> { { 1, 1 } };
        try
        {
            scene.Run("open clear");
            // With that table, opening a page schedules id 0 at one day and id 2 at seven days.
            Assert.Equal(new[] { (0, 1.0), (2, 7.0) }, AndroidNotifications.Scheduled.Select(n => (n.Id, n.Delay.TotalDays)));
            Assert.Equal(SettingsLocale.PushText1, AndroidNotifications.Scheduled[0].Body);
        }
        finally { SettingsTheme.DaysBeforeReleaseBatchOffColoringPages = batches; }
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void SettingsFollowTheDeviceLanguageAndDpi()
    {
        // Resets the frame rate so the check below sees what startup sets.
        Application.targetFrameRate = -1;
        Scene.Start(NewData(), Res, 1080, 1920, 420, SystemLanguage.Dutch);
        // The app name comes from the device language.
        Assert.Equal("Volwassenen kleurboek", SettingsTheme.AppName);
        GoogleAnalyticsV4 analytics = Scene.Find("SettingsTheme").GetComponent<GoogleAnalyticsV4>();
        // The analytics component takes the app's identifier and product name.
        Assert.Equal((Application.identifier, Application.productName), (analytics.bundleIdentifier, analytics.productName));
        Assert.Equal(30, Application.targetFrameRate);
        // The drag threshold is set at startup for the 420 given to Scene.Start.
        Assert.Equal(14, EventSystem.current.pixelDragThreshold);
        Assert.Empty(Engine.Errors);
    }
}
