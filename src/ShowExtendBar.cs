using UnityEngine;

/// <summary>
/// Shows or hides the extend bar.
/// </summary>
public class ShowExtendBar : Singleton<ShowExtendBar>
{
    [SerializeField]
    private GameObject bar;

    public void SetShown(bool shown)
    {
        bar.SetActive(shown);
    }
}
