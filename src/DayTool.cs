using UnityEngine;
using System;

/// <summary>
/// Custome day tool for time operations. Mainly for fake subscriptions and sales scheduling
/// </summary>
public class DayTool: Singleton<DayTool>
{
    /// <summary>
    /// When no day is available, simulate days with seconds
    /// </summary>
    [SerializeField]
    private bool testWithSecondsInsteadOfDays = false;     //sims seconds as days, only for testing!

    /// <summary>
    /// Date of first appStart. Used for scheduling etc
    /// </summary>
    private float firstAppStartDay;
    public float FirstAppStartDay
    {
        get { return firstAppStartDay; }
        set
        {
            firstAppStartDay = value;
            PlayerPrefs.SetFloat("firstAppStartDay", firstAppStartDay);
        }
    }

    /// <summary>
    /// Current concrete moment (day) of calling this class system
    /// </summary>
    private float currentDay;
    public float CurrentDay
    {
        get { return currentDay; }
    }

    /// <summary>
    /// Number of Days since the game started for the first time
    /// </summary>
    public float NumberOfDaysSinceFirstStart
    {
        // Zero on first launch. Example: first start at 10.0 and now 13.5 gives 3.5 days.
        get { return currentDay - firstAppStartDay; }
    }

    void Awake()
    {
        if (!testWithSecondsInsteadOfDays)
        {
            // Days are counted from a fixed reference date, so the value is a day offset, not a
            // calendar date; only differences between two such values carry meaning.
            currentDay = (float)(System.DateTime.Now - new System.DateTime(2016, 3, 31)).TotalDays;
        }
        else
        {
            // In test mode the same field holds seconds, so every "day" threshold elsewhere is
            // reached after that many seconds instead.
            currentDay = (float)(System.DateTime.Now - new System.DateTime(2016, 3, 31)).TotalSeconds;
        }


        // A missing key means first launch: the current moment is stored once and the new-pages
        // notification is scheduled only on this path.
        if (!PlayerPrefs.HasKey("firstAppStartDay"))
        {
            Debug.Log("Unitytest. This is FirstAppstart  on: " + currentDay);
            // Assigning through the property also writes PlayerPrefs, so the first-start moment
            // persists across launches.
            FirstAppStartDay = currentDay;
            PushNotifier.ScheduleNewColoringPagesAvailable();
        }
        else
        {
            firstAppStartDay = PlayerPrefs.GetFloat("firstAppStartDay");
            Debug.Log("Unitytest. This is Not FirstAppstart That was on: " + firstAppStartDay);
            Debug.Log("Unitytest. Currentday is: " + currentDay);
        }

        // Runs after firstAppStartDay is set on both paths, so the store mode can rely on
        // NumberOfDaysSinceFirstStart.
        ColoringPageStore.Instance.DecideActiveStoreMode();
    }


}
