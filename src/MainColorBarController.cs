using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The colour bar: marks the button of the current colour, keeps its scroll position and saves
/// the colour history next to a drawing.
/// </summary>
public class MainColorBarController : Singleton<MainColorBarController>
{
    // Each button has an Image in its colour and, as child 0, a "selected" marker.
    [SerializeField] private GameObject[] colorButtons;
    [SerializeField] private GameObject rainbowButton;
    [SerializeField] private ScrollRect colorScrollRect;

    private float colorScrollPosition;

    public void RebuildColorBar()
    {
        foreach (GameObject button in colorButtons)
        {
            button.transform.GetChild(0).gameObject.SetActive(button.GetComponent<Image>().color == DrawerMain.Instance.CurColor);
        }
    }

    public void ResetColorBar()
    {
        colorScrollRect.horizontalNormalizedPosition = 0f;
        DrawerMain.Instance.ChangeCurColor(colorButtons[0]);
    }

    public void ActivateRainbowTool(bool active)
    {
        rainbowButton.SetActive(active);
    }

    public void RegisterColorScrollPosition()
    {
        colorScrollPosition = colorScrollRect.horizontalNormalizedPosition;
    }

    // One "r,g,b,a" line per history colour, newest first.
    public void SaveColorHistory(string fileName)
    {
        StringBuilder text = new StringBuilder();
        foreach (Color color in ComplexColorbar.Instance.History)
        {
            text.AppendLine(string.Format(CultureInfo.InvariantCulture, "{0},{1},{2},{3}", color.r, color.g, color.b, color.a));
        }
        UnifiedIO.File.WriteBytes(fileName + "_colors.txt", Encoding.UTF8.GetBytes(text.ToString()));
    }
}
