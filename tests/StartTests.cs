using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void OpeningAPageShowsItsArtAndAStrokeDrawsOnIt()
    {
        Scene scene = TestScene.Start();
        string dump = scene.Run("open Marlo_Venter_MandalaC1-01\ndown 300 1200\nmove 500 1300\nmove 700 1250\nup 700 1250\ndump");

        Assert.Contains("sprite=Marlo_Venter_MandalaC1-01", dump);
        Assert.Contains("MyLine-0", dump);
        Assert.Equal("Marlo_Venter_MandalaC1-01", Coloring.Instance.Name);
        Assert.Equal(ColoringPageTypes.CleanColoringPage, Coloring.Instance.CurrentType);
        Assert.Empty(Engine.Errors);
    }
}
