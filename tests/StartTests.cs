/*
 * Checks that only the index page is active at start, then opens one page by command and checks
 * that the coloring page shows it as a clean page.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void TheAppStartsOnTheIndexAndAThumbnailOpensItsPage()
    {
        Scene scene = TestScene.Start();
        Assert.Equal("index", WindowManager.instance.ActivePage);
        Assert.True(Scene.Find("index").activeSelf && !Scene.Find("coloring").activeSelf && !Scene.Find("mandalacreator").activeSelf);

        // The dump output must name the opened page's sprite.
        string dump = scene.Run("open Marlo_Venter_MandalaC1-01\ndump");
        Assert.Contains("sprite=Marlo_Venter_MandalaC1-01", dump);
        Assert.True(Scene.Find("coloring").activeSelf && !Scene.Find("index").activeSelf);
        Assert.Equal("Marlo_Venter_MandalaC1-01", Coloring.Instance.Name);
        Assert.Equal(ColoringPageTypes.CleanColoringPage, Coloring.Instance.CurrentType);
        Assert.Empty(Engine.Errors);
    }
}
