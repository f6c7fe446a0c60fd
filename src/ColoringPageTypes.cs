/// <summary>
/// Clean kinds open a fresh page; the Loaded kinds and ColoredLoadedMandala reopen a saved drawing
/// by name.
/// </summary>
public enum ColoringPageTypes
{
    CleanColoringPage,
    CleanClearPage,
    CleanMysteryPage,
    CleanCreatedMandala,
    CleanLoadedMandala,
    LoadedColoringPage,
    LoadedClearPage,
    LoadedMysteryPage,
    ColoredLoadedMandala
}
