/*
 * Picks nine colours through the scene's commands, drawing two strokes with each, then checks the
 * size and order of the colour history.
 */
using UnityEngine;
using Xunit;

// Rules the drawing jobs rest on: the colour history's size and order.
public class RulesTests
{
    private const string Page = "Marlo_Venter_MandalaC1-01";

    [Fact]
    public void ColourHistoryKeepsTheNewestEightOnce()
    {
        Scene scene = TestScene.Start();
        scene.Run("open " + Page);
        for (int i = 0; i < 9; i++)
        {
            // The red value "0." + i runs from 0.0 to 0.8.
            scene.Run("call DrawerMain ChangeCurColor 0." + i + ",0.5,0.5\ndown 300 1200\nmove 500 1300\nup 500 1300\ndown 300 1000\nmove 500 1100\nup 500 1100");
        }
        // Of nine colours, eight remain: 0.8 is newest at index 0, 0.1 is oldest at index 7, and
        // 0.0 has been dropped.
        Assert.Equal(8, ComplexColorbar.Instance.History.Count);
        Assert.Equal(new Color(0.8f, 0.5f, 0.5f), ComplexColorbar.Instance.History[0]);
        Assert.Equal(new Color(0.1f, 0.5f, 0.5f), ComplexColorbar.Instance.History[7]);
        Assert.Empty(Engine.Errors);
    }
}
