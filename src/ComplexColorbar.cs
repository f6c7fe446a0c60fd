using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The history of used colours, newest first, shown on the history slots.
/// </summary>
public class ComplexColorbar : Singleton<ComplexColorbar>
{
    [SerializeField] private int maxHistory = 8;
    // Slot i shows history colour i; slots without a colour are hidden.
    [SerializeField] private Image[] historySlots;

    private List<Color> history = new List<Color>();

    public List<Color> History
    {
        get { return history; }
    }

    public bool ColorAlreadyAddedToHistory
    {
        get { return history.Contains(DrawerMain.Instance.CurColor); }
    }

    public void AddColorToHystory(Color color)
    {
        history.Insert(0, color);
        if (history.Count > maxHistory)
        {
            history.RemoveAt(history.Count - 1);
        }

        for (int i = 0; i < historySlots.Length; i++)
        {
            historySlots[i].gameObject.SetActive(i < history.Count);
            if (i < history.Count)
            {
                historySlots[i].color = history[i];
            }
        }
    }
}
