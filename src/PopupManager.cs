using UnityEngine;

/// <summary>
/// Shows and hides the clear popup and the wait panel.
/// </summary>
public class PopupManager : MonoBehaviour
{
    public static PopupManager instance;

    [SerializeField]
    private GameObject clearPopup;
    [SerializeField]
    private GameObject waitPanel;

    void Awake()
    {
        instance = this;
    }

    public void ShowClearPopup(bool show)
    {
        clearPopup.SetActive(show);
    }

    public void ShowWait(bool show)
    {
        waitPanel.SetActive(show);
    }

    public void CloseAllPopups()
    {
        clearPopup.SetActive(false);
        waitPanel.SetActive(false);
    }

    // The clear popup's yes button.
    public void ConfirmClear()
    {
        DrawerMain.Instance.ClearCanvas();
        ShowClearPopup(false);
    }
}
