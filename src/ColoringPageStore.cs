using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// Decides whether the premium store is active and asks the store whether premium was bought.
/// </summary>
public class ColoringPageStore : Singleton<ColoringPageStore>
{
    private const string premiumProductId = "premium";

    private StoreMode activeStoreMode = StoreMode.None;

    public StoreMode ActiveStoreMode
    {
        get { return activeStoreMode; }
    }

    // Only the store's receipt counts.
    public bool IsPremiumBought
    {
        get { return Store.HasReceipt(premiumProductId); }
    }

    /// <summary>
    /// The store is active for the filtered languages (all languages when the filter is empty),
    /// from the start with a limited experience, else once PremiumAfterDay days have passed since
    /// the first start.
    /// </summary>
    public void DecideActiveStoreMode()
    {
        bool languageIncluded = SettingsTheme.PremiumLanguageFilter.Count == 0 || SettingsTheme.PremiumLanguageFilter.Contains(Application.systemLanguage);
        bool premiumDue = SettingsTheme.OfferLimitedExperience || DayTool.Instance.NumberOfDaysSinceFirstStart >= SettingsTheme.PremiumAfterDay;

        activeStoreMode = languageIncluded && premiumDue ? SettingsTheme.UsedStoreMode : StoreMode.None;
    }
}
