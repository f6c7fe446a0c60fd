/*
 * Holds the app's configuration as static fields, each private one read through a getter-only
 * static property, so other code reads the settings without needing a reference to the component.
 * Runtime work happens only in Awake. It copies the bundle id, product name and tracking codes
 * into the serialized analytics component, can switch on two scene objects, and picks a localized
 * app name from the device language. Public static arrays and dictionaries keyed by exact
 * page-name strings list sort order, categories, unlocked pages, small-screen exclusions and
 * release batches. They connect only through those shared strings. AppName stays empty until some
 * instance's Awake has run.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using Vectrosity;

/// <summary>
/// Static settings exist before any instance does and are shared by all of them. Only the
/// serialized references, ColoringPageSort, the two analytics key fields and useVanesBoy belong to
/// a particular instance, so they need the component placed in a scene to matter.
/// </summary>
public class SettingsTheme : MonoBehaviour
{
    /// <summary>
    /// Must be assigned in the inspector. Awake writes four properties on it before doing anything
    /// else, so a missing reference makes Awake fail before the scene objects are switched on or
    /// the app name is chosen.
    /// </summary>
    [SerializeField]
    private GoogleAnalyticsV4 GoogleAnalytics;

    /// <summary>
    /// Public, so Unity serializes it and the inspector can resize or fill it. The initializer only
    /// supplies ten empty slots when the component is first added; after that the saved scene data
    /// wins.
    /// </summary>
    public Sprite[] ColoringPageSort = new Sprite[10];
    /// <summary>
    /// Private and not marked SerializeField, so Unity does not serialize it and the initializer
    /// value is the one Awake copies into the analytics component's Android tracking code.
    /// </summary>
    private string GoogleAnalyticsAndroidKey = "YOUR_GOOGLE_ANALYTICS_TRACKING_ID";
    private string GoogleAnalyticsIosKey;

    /// <summary>
    /// None of the private statics from here down has a setter, and this class assigns only appName
    /// after initialization. So every other getter returns its initializer value for the whole
    /// process lifetime.
    /// </summary>
    private static bool isSimpleTheme = true;
    /// <summary>
    /// Must stay declared above appMarketUrl and appHttpUrl. Static field initializers run in
    /// source order; if those two ran first, they would concatenate a null here and end with just
    /// their prefix.
    /// </summary>
    private static string packageName = "com.example.coloringbook";


    /// <summary>
    /// When true, Awake calls SetActive(true) on both vanes and boy, so both must then be assigned.
    /// When false, Awake leaves them in whatever state the scene saved; it never deactivates them.
    /// </summary>
    public bool useVanesBoy = false;
    public GameObject vanes;
    public GameObject boy;

    /// <summary>
    /// EbookID and IsEbookAvailable are independent getters, so the id is returned even while
    /// availability is false; a caller that needs both must check the flag itself.
    /// </summary>
    private static int ebookID = 1;
    private static bool isEbookAvailable = false;
    private static bool offerLimitedExperience = false;
    private static float premiumAfterDay = 557f;
    private static StoreMode usedStoreMode = StoreMode.Subscription; //do not change
    /// <summary>
    /// Built once at class initialization and exposed by PremiumLanguageFilter as this same object,
    /// not as a copy made by the getter.
    /// </summary>
    private static List<SystemLanguage> premiumLanguageFilter = new List<SystemLanguage> { SystemLanguage.English };
    private static bool useComplexColorbar = true;
    private static string adinCubeID = "YOUR_ADINCUBE_APP_KEY";
    /// <summary>
    /// Evaluated once when the class initializes: the fixed scheme-and-query prefix followed by
    /// packageName. Because packageName never changes, neither URL changes afterwards.
    /// </summary>
    private static string appMarketUrl = "market://details?id=" + packageName;
    private static string appHttpUrl = "http://appstore.example/?app=" + packageName;
    private static string appName = string.Empty;
    /// <summary>
    /// showBanner, enforceCoppa and all the ad-network settings below are only stored and returned
    /// here. Nothing in this class reads them or checks one against another.
    /// </summary>
    private static bool showBanner = true;
    private static bool enforceCoppa = false;
    /// <summary>
    /// Unlike their neighbours, these two are public static fields with no property. Any code can
    /// overwrite them at runtime, and every later reader then sees the new value.
    /// </summary>
    public static string AdmobBannerID = "YOUR_ADMOB_BANNER_ID";
    public static string AdmobInterstitialID = "YOUR_ADMOB_INTERSTITIAL_ID";
    private static bool useAdColony = false;
    private static string adColonyAppID = "YOUR_ADCOLONY_APP_ID";
    private static string adColonyZoneID = "YOUR_ADCOLONY_ZONE_ID";
    private static bool useChartboost = true;
    private static bool useApplovin = true;
    private static bool useSuperAwesome = false;
    /// <summary>
    /// Each of these five IDs has its own getter. None is tied to UseSuperAwesome, so the IDs are
    /// returned even while that switch is false.
    /// </summary>
    private static int superAwesomeSmallBannerID = 30143;
    private static int superAwesomeLargeBannerID = 30144;
    private static int superAwesomeSmallInterstitialID = 30145;
    private static int superAwesomeLargeInterstitialID = 30146;
    private static int superAwesomeVideoID = 32559;

    /// <summary>
    /// DoCollectAnalytics does not gate anything in this class. Awake writes the tracking codes
    /// into the analytics component whatever this flag holds.
    /// </summary>
    private static bool doShowZoomExplain = true;
    private static bool doCollectAnalytics = true;

    /// <summary>
    /// Every getter from here through DoCollectAnalytics returns its backing field directly, with
    /// no computation or caching. UseCategories, further down, is the only property that works its
    /// result out on each read.
    /// </summary>
    public static bool IsSimpleTheme
    {
        get
        {
            return isSimpleTheme;
        }
    }

    public static string PackageName
    {
        get
        {
            return packageName;
        }
    }


    public static int EbookID
    {
        get
        {
            return ebookID;
        }
    }

    public static bool IsEbookAvailable
    {
        get
        {
            return isEbookAvailable;
        }
    }

    public static bool OfferLimitedExperience
    {
        get
        {
            return offerLimitedExperience;
        }
    }

    public static float PremiumAfterDay
    {
        get
        {
            return premiumAfterDay;
        }
    }

    public static StoreMode UsedStoreMode
    {
        get
        {
            return usedStoreMode;
        }
    }

    /// <summary>
    /// The getter hands out the shared list itself. A caller that adds or removes a language
    /// changes what every later reader of PremiumLanguageFilter sees.
    /// </summary>
    public static List<SystemLanguage> PremiumLanguageFilter
    {
        get
        {
            return premiumLanguageFilter;
        }
    }

    public static bool UseComplexColorbar
    {
        get
        {
            return useComplexColorbar;
        }
    }

    public static string AdinCubeID
    {
        get
        {
            return adinCubeID;
        }
    }

    public static string AppMarketUrl
    {
        get
        {
            return appMarketUrl;
        }
    }

    public static string AppHttpUrl
    {
        get
        {
            return appHttpUrl;
        }
    }

    /// <summary>
    /// Returns string.Empty until an instance's Awake has run, and the localized name after that.
    /// Code in another object's Awake may see either value, because Unity does not order Awake
    /// calls across objects unless the script execution order is set.
    /// </summary>
    public static string AppName
    {
        get
        {
            return appName;
        }
    }

    public static bool ShowBanner
    {
        get
        {
            return showBanner;
        }
    }

    public static bool EnforceCoppa
    {
        get
        {
            return enforceCoppa;
        }
    }

    public static bool UseAdColony
    {
        get
        {
            return useAdColony;
        }
    }

    public static string AdColonyAppID
    {
        get
        {
            return adColonyAppID;
        }
    }

    public static string AdColonyZoneID
    {
        get
        {
            return adColonyZoneID;
        }
    }

    public static bool UseChartboost
    {
        get
        {
            return useChartboost;
        }
    }

    public static bool UseApplovin
    {
        get
        {
            return useApplovin;
        }
    }

    public static bool UseSuperAwesome
    {
        get
        {
            return useSuperAwesome;
        }
    }

    public static int SuperAwesomeSmallBannerID
    {
        get
        {
            return superAwesomeSmallBannerID;
        }

    }
    public static int SuperAwesomeLargeBannerID
    {
        get
        {
            return superAwesomeLargeBannerID;
        }

    }
    public static int SuperAwesomeSmallInterstitialID
    {
        get
        {
            return superAwesomeSmallInterstitialID;
        }

    }
    public static int SuperAwesomeLargeInterstitialID
    {
        get
        {
            return superAwesomeLargeInterstitialID;
        }

    }
    public static int SuperAwesomeVideoID
    {
        get
        {
            return superAwesomeVideoID;
        }

    }

    public static bool DoShowZoomExplain
    {
        get
        {
            return doShowZoomExplain;
        }
    }

    public static bool DoCollectAnalytics
    {
        get
        {
            return doCollectAnalytics;
        }
    }


    //******** coloringpage category stuff **************

    public static int smallScreenHeight = 900;
    public static int maxColoringPagesOnSmallScreenHeight = 59;
    /// <summary>
    /// Eighteen page names, each of which also appears as a key in ColoringPagesInCategory, so an
    /// indexer lookup there finds a category for every entry. As a public static array, its
    /// elements can be reassigned by any caller.
    /// </summary>
    public static string[] sortedColoringPages =
    {
        "Marlo_Venter_MandalaC1-01",
        "Marlo_Venter_MandalaC2-01",
        "orla_flowers1_complex5-01",
        "orla_flowers1_complex2-01",
        "Marlo_Animals_CM5-01",
        "Marlo_Animals_CM3-01",
        "Marlo_Animals_AS27-01",
        "talia_flowers1_complex_2-01",
        "talia_flowers1_complex_3-01",
        "Marlo_Animals_AM4-01",
        "Marlo_Animals_AM8-01",
        "Marlo_Animals_AS3-01",
        "Valentine-Love-App_Hearts_5",
        "Valentine-Love-App_Hearts_1",
        "Wren_5klimt_exp-01",
        "Wren_4louvre-portrait-de-lisa_exp-01",
        "Wren_10ver_exp-01",
        "Wren_2munch_exp-01"
    };

    /// <summary>
    /// Read only through UseCategories, where it is ANDed with the screen-height test. Setting it
    /// true therefore cannot switch categories on for short screens.
    /// </summary>
    private static bool useCategories = true;
    /// <summary>
    /// Page name to category name. The collection initializer calls Add for each pair, so a
    /// repeated key would throw the first time the class is used. Keys use the default string
    /// comparer, which is exact and case-sensitive: "dovan_pelt2_L" matches, but a lookup for
    /// "dovan_pelt2_l" misses. Category values are plain strings too, so code comparing them must
    /// match spelling and case exactly, such as "Floral design" against "Greeting Cards". A name
    /// that is not a key throws KeyNotFoundException from the indexer; TryGetValue returns false
    /// instead.
    /// </summary>
    public static Dictionary<string, string> ColoringPagesInCategory = new Dictionary<string, string>()
    {
            {"Talia_Brennik_3_medium_22-01",	"Abstract"},
            {"Talia_Brennik_3_medium_23-01",	"Abstract"},
            {"Talia_Brennik_3_medium_28-01",	"Abstract"},
            {"dovan_pelt2_L", "Abstract"},
            {"dovan_pelt2_c",	"Abstract"},
            {"dovan_pelt2_e",	"Abstract"},
            {"dovan_pelt2_h",	"Abstract"},
            {"dovan_pelt2_j",	"Abstract"},
            {"dovan_pelt2_k",	"Abstract"},
            {"dovan_pelt2_o",	"Abstract"},
            {"OrlaQuensby_animals_simple13-01",	"Abstract"},
            {"OrlaQuensby_animals_simple16-01",	"Abstract"},
            {"Talia_Brennik_3_medium_11-01",	"Abstract"},
            {"Talia_Brennik_3_medium_13-01",	"Abstract"},
            {"Talia_Brennik_3_medium_16-01",	"Abstract"},
            {"Talia_Brennik_3_medium_17-01",	"Abstract"},
            {"Talia_Brennik_3_medium_29-01", "Abstract"},
            {"Marlo_Animals_CM5-01",	"Animals"},
            {"OrlaQuensby_animals_complex10-01",	"Animals"},
            {"OrlaQuensby_animals_complex8-01", "Animals"},
            {"Marlo_Animals_AM10-01",	"Animals"},
            {"Marlo_Animals_AM8-01",	"Animals"},
            {"Marlo_Animals_AS27-01",	"Animals"},
            {"Marlo_Animals_AS3-01",	"Animals"},
            {"Marlo_Animals_CM3-01",	"Animals"},
            {"Marlo_Animals_CM6-01", "Animals"},
            {"Marlo_Animals_CM9-01",	"Animals"},
            {"Marlo_Animals_AM4-01",	"Birds"},
            {"OrlaQuensby_animals_complex1-01",	"Birds"},
            {"OrlaQuensby_animals_complex12-01",	"Birds"},
            {"OrlaQuensby_animals_complex17-01",	"Birds"},
            {"OrlaQuensby_animals_complex18-01",	"Birds"},
            {"OrlaQuensby_animals_complex4-01",	"Birds"},
            {"OrlaQuensby_animals_complex5-01", "Birds"},
            {"OrlaQuensby_animals_complex7-01", "Birds"},
            {"Marlo_Animals_AM9-01", "Birds"},
            {"Marlo_Animals_CM1-01", "Birds"},
            {"Marlo_Animals_CM2-01", "Birds"},
            {"Marlo_Venter_MandalaC1-01",	"Floral design"},
            {"Marlo_Venter_MandalaC2-01",	"Floral design"},
            {"Talia_Brennik_MANDALA_COMPLEX1-01",	"Floral design"},
            {"Talia_Brennik_MANDALA_COMPLEX2-01",	"Floral design"},
            {"Marlo_1_MC10-01",	"Floral design"},
            {"Marlo_1_MC2-01",	"Floral design"},
            {"Marlo_1_MC5-01",	"Floral design"},
            {"Marlo_1_MC8-01",	"Floral design"},
            {"Marlo_1_ME1-01", "Floral design"},
            {"Marlo_1_ME4-01",	"Floral design"},
            {"Marlo_1_MM17-01", "Floral design"},
            {"dreamstimeadditional_70019455", "Floral design"},
            {"Valentine-Love-App_flower-bouquets_1", "Flowers"},
            {"Valentine-Love-App_flower-bouquets_2", "Flowers"},
            {"Valentine-Love-App_flower-bouquets_3", "Flowers"},
            {"Valentine-Love-App_flower-bouquets_4", "Flowers"},
            {"Valentine-Love-App_flower-bouquets_5", "Flowers"},
            {"orla_flowers1_single1-01", "Flowers"},
            {"orla_flowers1_single2-01", "Flowers"},
            {"orla_flowers1_single5-01", "Flowers"},
            {"orla_flowers1_single6-01", "Flowers"},
            {"orla_flowers1_single8-01", "Flowers"},
            {"orla_flowers1_single9-01", "Flowers"},
            {"dreamstimeadditional_70715660", "Flowers"},
            {"Wren_wishes1_6_wishes", "Greeting Cards"},
            {"Wren_wishes1_7_wishes", "Greeting Cards"},
            {"Marlo_Wishes1_Get_Well_EDIT", "Greeting Cards"},
            {"Wren_2_5_wishes", "Greeting Cards"},
            {"Wren_2_7_wishes", "Greeting Cards"},
            {"Wren_2_8_wishes_EDIT", "Greeting Cards"},
            {"Wren_2_4_wishes", "Greeting Cards"},
            {"Marlo_Wishes1_Happy_Birthday", "Greeting Cards"},
            {"Wren_2_10_wishes-2",	"Greeting Cards"},
            {"Wren_2_1_wishes",	"Greeting Cards"},
            {"Wren_2_2_wishes",	"Greeting Cards"},
            {"Wren_2_3_wishes",	"Greeting Cards"},
            {"Wren_2_9_wishes",	"Greeting Cards"},
            {"Wren_wishes1_1_wishes",	"Greeting Cards"},
            {"Wren_wishes1_2_wishes",	"Greeting Cards"},
            {"Wren_wishes1_3_wishes",	"Greeting Cards"},
            {"Wren_wishes1_4_wishes",	"Greeting Cards"},
            {"Wren_wishes1_5_wishes_EDIT", "Greeting Cards"},
            {"dreamstimeadditional_84907960",	"Hearts"},
            {"dreamstimeadditional_84897977",	"Hearts"},
            {"dreamstimeadditional_85044990",	"Hearts"},
            {"Valentine-Love-App_Hearts_1",	"Hearts"},
            {"Valentine-Love-App_Hearts_2",	"Hearts"},
            {"Valentine-Love-App_Hearts_3",	"Hearts"},
            {"Valentine-Love-App_Hearts_4",	"Hearts"},
            {"Valentine-Love-App_Hearts_5",	"Hearts"},
            {"Selma_flowers_n_heart_1",	"Hearts"},
            {"Selma_flowers_n_heart_2",	"Hearts"},
            {"Selma_flowers_n_heart_3",	"Hearts"},
            {"Selma_flowers_n_heart_4",	"Hearts"},
            {"Selma_flowers_n_heart_5",	"Hearts"},
            {"dreamstimeadditional_65083207",	"Hearts"},
            {"dreamstimeadditional_65322837",	"Hearts"},
            {"dreamstimeadditional_88262551",	"Hearts"},
            {"dreamstimeadditional_85564790",	"Hearts"},
            {"dreamstimeadditional_88259496",	"Hearts"},
            {"dreamstimeadditional_70742851", "Irregular"},
            {"dreamstimeadditional_70898399", "Irregular"},
            {"dreamstimeadditional_71730097", "Irregular"},
            {"Wren_Flowers_c10_exp-01", "Irregular"},
            {"Wren_Flowers_c9_exp-01", "Irregular"},
            {"complex4-01-orla", "Irregular"},
            {"complex5-01-orla", "Irregular"},
            {"complex7-01-orla", "Irregular"},
            {"coplex10-01-orla", "Irregular"},
            {"MandalaANDCaricature_Illustration_complex7", "Irregular"},
            {"Talia_Brennik_medium_13_adjusted", "Irregular"},
            {"Animals_Monkeys_7",	"Kids"},
            {"Animals_Monkeys_9",	"Kids"},
            {"Cats-and-Dogs_Cats_4",	"Kids"},
            {"Cats-and-Dogs_Cats_8",	"Kids"},
            {"Cats-and-Dogs_Dogs_Mother-n-Baby_5",	"Kids"},
            {"Fantasy_Fairies_6-(1)",	"Kids"},
            {"Fantasy_Mermaids_7",	"Kids"},
            {"Farm_Cows_7",	"Kids"},
            {"Knights_queens_2-(1)",	"Kids"},
            {"Summer_beach_2",	"Kids"},
            {"Summer_ice-cream_6-(1)",	"Kids"},
            {"Summer_skateboarding_4",	"Kids"},
            {"Summer_skateboarding_6",	"Kids"},
            {"Summer_surfing_4",	"Kids"},
            {"Summer_surfing_9",	"Kids"},
            {"Winter_ice-skating_5",	"Kids"},
            {"Winter_ice-skating_7",	"Kids"},
            {"Winter_skiing_1",	"Kids"},
            {"medium11-orla-01", "Mandala"},
            {"medium17-01-orla", "Mandala"},
            {"simple8-orla-01", "Mandala"},
            {"medium19-01-orla", "Mandala"},
            {"Talia_Brennik_medium_4", "Mandala"},
            {"Wren_Flowers_m2_exp-01", "Mandala"},
            {"Wren_Flowers_m5_exp-01", "Mandala"},
            {"Wren_Flowers_e19_exp-01",	"Mandala"},
            {"Wren_Flowers_e20_exp-01",	"Mandala"},
            {"Wren_Flowers_e23_exp-01",	"Mandala"},
            {"Wren_Flowers_e4_exp-01",	"Mandala"},
            {"Wren_Flowers_e6_exp-01",	"Mandala"},
            {"medium1-01-orla",	"Mandala"},
            {"Marlo_1_ME9-01", "Mandala"},
            {"simple6-orla-01",	"Mandala"},
            {"Wren_10ver_exp-01",	"Paintings"},
            {"Wren_1klimt_exp-01",	"Paintings"},
            {"Wren_2munch_exp-01",	"Paintings"},
            {"Wren_4louvre-portrait-de-lisa_exp-01",	"Paintings"},
            {"Wren_5klimt_exp-01",	"Paintings"},
            {"Wren_6placeduforum_exp-01",	"Paintings"},
            {"Wren_7van-gogh_exp-01",	"Paintings"},
            {"Wren_8lotr_exp-01",	"Paintings"},
            {"Wren_9lav_exp-01",	"Paintings"},
            {"Birthday-Cakes_cupcakes_c_3",	"Party"},
            {"Birthday-Cakes_cupcakes_c_1",	"Party"},
            {"Birthday-Cakes_cupcakes_c_2",	"Party"},
            {"Birthday-Cakes_cupcakes_c_4",	"Party"},
            {"Birthday-Cakes_cupcakes_c_5",	"Party"},
            {"Birthday-Cakes_cupcakes_s_4",	"Party"},
            {"Birthday-Cakes_cupcakes_s_5",	"Party"},
            {"Beach-party_s_2",	"Party"},
            {"Carnaval_2",	"Party"},
            {"Carnaval_9",	"Party"},
            {"Party-Heads_balloons_s_2",	"Party"},
            {"Party-presents_c_1",	"Party"},
            {"Party-presents_c_4",	"Party"},
            {"Party-presents_c_5",	"Party"},
            {"People-partying_c_1",	"Party"},
            {"People-partying_c_10",	"Party"},
            {"People-partying_c_2",	"Party"},
            {"talia_flowers1_complex_1_jorik-01",	"Patterns" },
            {"dreamstimeadditional_63533395", "Patterns" },
            {"dreamstimeadditional_71730166",	"Patterns" },
            {"orla_flowers1_complex1-01",	"Patterns"},
            {"orla_flowers1_complex10-01",	"Patterns"},
            {"orla_flowers1_complex2-01",	"Patterns"},
            {"orla_flowers1_complex3-01",	"Patterns"},
            {"orla_flowers1_complex5-01",	"Patterns"},
            {"orla_flowers1_complex6-01",	"Patterns"},
            {"orla_flowers1_complex7-01",	"Patterns"},
            {"orla_flowers1_complex8-01",	"Patterns"},
            {"talia_flowers1_complex_2-01", "Patterns" },
            {"talia_flowers1_complex_3-01", "Patterns" },
            {"talia_flowers1_complex_4-01",	"Patterns" },
            {"dreamstimeadditional_76792455",	"Sealife" },
            {"dreamstimeadditional_76792519-1", "Sealife" },
            {"dreamstimeadditional_69620630-2", "Sealife" },
            {"dreamstimeadditional_88111301",	"Sealife"},
            {"dreamstime_71325008",	"Sealife"},
            {"dreamstime_72013631",	"Sealife"},
            {"dreamstimeadditional_60693702",	"Sealife"},
            {"dreamstimeadditional_62050325",	"Sealife"},
            {"dreamstimeadditional_63317768",	"Sealife"},
            {"dreamstimeadditional_67561515",	"Sealife"},
            {"dreamstimeadditional_69170377",	"Sealife"},
            {"dreamstimeadditional_69620630-1",	"Sealife"},
            {"dreamstimeadditional_76792485",	"Sealife"},
            {"dreamstimeadditional_82893697",	"Sealife"},
            {"dreamstimeadditional_78066383",	"Other"},
            {"dreamstimeadditional_75008141",	"Other"},
            {"dreamstimeadditional_75008283",	"Other"},
            {"dreamstimeadditional_78066169",	"Other"},
            {"dreamstimeadditional_78280632",	"Other"},
            {"dreamstimeadditional_68534271",	"Other"},
            {"dreamstimeadditional_68859013",	"Other"},
            {"dreamstimeadditional_69213484",	"Other"},
            {"dreamstimeadditional_71356859",	"Other"},
    };

    /// <summary>
    /// Evaluated on every read, so the result follows the current Screen.height, for example after
    /// a rotation or resize, rather than being fixed at startup.
    /// </summary>
    public static bool UseCategories
    {
        get
        {
            // The comparison is strict. With smallScreenHeight at 900, a height of 1080 returns
            // useCategories (true here), while a height of 900 or 800 returns false whatever
            // useCategories holds. smallScreenHeight is a public static field, so changing it
            // moves this cut-off for all later reads.
            return Screen.height > smallScreenHeight && useCategories;
        }
    }

    // ********** releaseProviderStuff *************

    public static string[] unlockedColoringPages =
    {
            "dreamstimeadditional_78066383",
            "dreamstimeadditional_78280632",
            "dreamstimeadditional_68534271",
            "dreamstimeadditional_76792455",
            "dreamstimeadditional_88111301",
            "dreamstime_71325008",
            "talia_flowers1_complex_1_jorik-01",
            "orla_flowers1_complex1-01",
            "orla_flowers1_complex10-01",
            "Birthday-Cakes_cupcakes_c_3",
            "Birthday-Cakes_cupcakes_c_4",
            "Birthday-Cakes_cupcakes_c_5",
            "Wren_10ver_exp-01",
            "Wren_5klimt_exp-01",
            "medium11-orla-01",
            "medium19-01-orla",
            "Talia_Brennik_medium_4",
            "Wren_Flowers_m2_exp-01",
            "Wren_Flowers_e4_exp-01",
            "Animals_Monkeys_7",
            "Animals_Monkeys_9",
            "Cats-and-Dogs_Cats_4",
            "Cats-and-Dogs_Cats_8",
            "dreamstimeadditional_70742851",
            "Wren_Flowers_c10_exp-01",
            "Wren_Flowers_c9_exp-01",
            "dreamstimeadditional_84907960",
            "Valentine-Love-App_Hearts_1",
            "Valentine-Love-App_Hearts_2",
            "Valentine-Love-App_Hearts_3",
            "Wren_wishes1_6_wishes",
            "Wren_2_5_wishes",
            "Wren_2_4_wishes",
            "Marlo_Wishes1_Happy_Birthday",
            "Wren_2_10_wishes-2",
            "Valentine-Love-App_flower-bouquets_1",
            "Valentine-Love-App_flower-bouquets_2",
            "orla_flowers1_single1-01",
            "orla_flowers1_single2-01",
            "Marlo_Venter_MandalaC1-01",
            "Marlo_1_MC2-01",
            "Marlo_Animals_AM4-01",
            "OrlaQuensby_animals_complex1-01",
            "OrlaQuensby_animals_complex7",
            "Marlo_Animals_CM5-01",
            "OrlaQuensby_animals_complex10-01",
            "Marlo_Animals_AS27-01",
            "Marlo_Animals_AS3-01",
            "Talia_Brennik_3_medium_22-01",
            "Talia_Brennik_3_medium_23-01",
            "dovan_pelt2_L",
            "dovan_pelt2_c",
            "dovan_pelt2_o",
            "OrlaQuensby_animals_simple13-01",
            "OrlaQuensby_animals_simple16-01",
    };


    /// <summary>
    /// A public static array of page names, matched as exact, case-sensitive strings by whatever
    /// reads it. It overlaps other lists: several names here are also in sortedColoringPages and in
    /// the unlocked list. Not every name here has a key in ColoringPagesInCategory.
    /// </summary>
    public static string[] notSuitedForSmallScreensColoringPages =
    {
        "Wren_1klimt_exp-01",
        "Wren_2munch_exp-01",
        "Wren_4louvre-portrait-de-lisa_exp-01",
        "Wren_6placeduforum_exp-01",
        "Wren_5klimt_exp-01",
        "Wren_7van-gogh_exp-01",
        "Wren_8lotr_exp-01",
        "Wren_9lav_exp-01",
        "Wren_10ver_exp-01",
        "talia_flowers1_complex_1_jorik-01",
        "talia_flowers1_complex_2-01",
        "talia_flowers1_complex_3-01",
        "talia_flowers1_complex_3-01",
        "Valentine-Love-App_flower-bouquets_2",
        "Valentine-Love-App_flower-bouquets_3",
        "Valentine-Love-App_Hearts_1",
        "Talia_Brennik_MANDALA_COMPLEX1-01",
        "Talia_Brennik_MANDALA_COMPLEX2-01",
        "Orla_Quensby_complex2-01",
        "Orla_Quensby_complex1-01",
        "MandalaANDCaricature_Illustration_L1-01",
        "MandalaANDCaricature_Illustration_L2-01",
        "Marlo_Venter_MandalaC1-01",
        "Marlo_Venter_MandalaC2-01",
        "Orla_Quensby_medium1-01",
        "Orla_Quensby_medium2-01",
        "Talia_Brennik_mandala_medium-01",
        "Talia_Brennik_mandala_medium2-01",
        "dovan_pelt_m_6-01",
        "dovna_pelt_m_5-01",
        "dovan_pelt_m_4-01",
        "MandalaANDCaricature_Illustration_m1-01",
        "MandalaANDCaricature_Illustration_m2-01",
        "Talia_Brennik_mandala_simple-01",
        "Talia_Brennik_simple_2",
        "Talia_Brennik_medium_20",
        "Talia_Brennik_medium_19",
        "Talia_Brennik_medium_15",
        "Talia_Brennik_medium_13_adjusted",
        "Talia_Brennik_medium_11",
        "medium12-01-orla",
        "Talia_Brennik_medium_6",
        "Talia_Brennik_medium_4",
        "medium21-01-orla",
        "medium2-01-orla",
        "medium1-01-orla",
        "MandalaANDCaricature_Illustration_complex8",
        "MandalaANDCaricature_Illustration_complex7",
        "MandalaANDCaricature_Illustration_complex6",
        "medium7-01-orla",
        "medium4-01-orla",
        "dovan_pelt2_m",
        "dovan_pelt2_n",
        "dovan_pelt_m_1-01",
        "medium22-01-orla",
        "MandalaANDCaricature_Illustration_complex1",
        "complex1-01-orla",
        "Talia_Brennik_mandala_simple1-01",
        "MandalaANDCaricature_Illustration_medium1",
        "medium24-01-orla",
        "medium25-01-orla",
        "medium26-01-orla",
        "medium29-01-orla",
        "medium23-01-orla",
        "Wren_Flowers_c2_exp-01",
        "Wren_Flowers_c4_exp-01",
        "Wren_Flowers_c5_exp-01",
        "Wren_Flowers_c6_exp-01",
        "Wren_Flowers_c7_exp-01",
        "Wren_Flowers_c8_exp-01",
        "Wren_Flowers_c9_exp-01",
        "Wren_Flowers_c10_exp-01",
        "Wren_Flowers_m2_exp-01",
        "Wren_Flowers_m3_exp-01",
        "Wren_Flowers_m4_exp-01",
        "Wren_Flowers_m5_exp-01",
        "Wren_Flowers_m7_exp-01",
        "Wren_Flowers_m8_exp-01",
        "Wren_Flowers_m11_exp-01",
        "Wren_Flowers_m12_exp-01",
        "Wren_Flowers_m14_exp-01",
        "Wren_Flowers_m17_exp-01",
        "Wren_Flowers_m18_exp-01",
        "Wren_Flowers_m19_exp-01",
        "medium11-orla-01",
        "medium19-orla-01",
        "Talia_Brennik_MANDALA_COMPLEX1-01",
        "Talia_Brennik_MANDALA_COMPLEX2-01",
        "Talia_Brennik_simple_8",
        "Talia_Brennik_medium_5-01",
        "Talia_Brennik_medium_8-01",
        "Talia_Brennik_medium_12-01",
        "Talia_Brennik_medium_14-01",
        "Talia_Brennik_medium_16-01",
        "Talia_Brennik_medium_18-01",
        "Marlo_1_MC1-01",
        "Marlo_1_MC3-01",
        "Marlo_1_MC4-01",
        "Marlo_1_MC5-01",
        "Marlo_1_MC7-01",
        "Marlo_1_MC8-01",
        "Marlo_1_MC9-01",
        "Marlo_1_MC10-01",
        "Marlo_1_MM1-01",
        "Marlo_1_MM2-01",
        "Marlo_1_MM5-01",
        "Marlo_1_MM6-01",
        "Marlo_1_MM10-01",
        "Marlo_1_MM11-01",
        "Marlo_1_MM12-01",
        "Marlo_1_MM13-01",
        "Marlo_1_MM15-01",
        "Marlo_1_MM16-01",
        "Marlo_1_MM23-01",
        "Marlo_1_MM26-01",
        "Marlo_1_MM28-01",
        "Marlo_1_MM29-01",
        "Marlo_Venter_MandalaC1-01",
        "Marlo_Venter_MandalaC2-01",
        "Marlo_1_MM20-01",
        "Marlo_1_MM25-01",
        "Marlo_1_MC6-01",
        "Marlo_1_MM22-01",
        "Marlo_1_MM24-01",
        "Marlo_Venter_MandalaC1-01",
        "Marlo_Venter_MandalaC2-01",
        "Marlo_1_MM19-01",
        "OrlaQuensby_animals_complex8-01",
        "OrlaQuensby_animals_complex9-01",
        "OrlaQuensby_animals_complex3-01",
        "OrlaQuensby_animals_complex12-01",
        "OrlaQuensby_animals_complex4-01",
        "OrlaQuensby_animals_complex13-01",
        "OrlaQuensby_animals_complex19-01",
        "OrlaQuensby_animals_medium2-01",
        "OrlaQuensby_animals_medium4-01",
        "OrlaQuensby_animals_medium5-01",
        "OrlaQuensby_animals_medium9-01",
        "OrlaQuensby_animals_medium10-01",
        "OrlaQuensby_animals_medium13-01",
        "OrlaQuensby_animals_medium14-01",
        "OrlaQuensby_animals_medium17-01",
        "OrlaQuensby_animals_medium20-01",
        "OrlaQuensby_animals_complex15-01",
        "OrlaQuensby_animals_medium11",
        "OrlaQuensby_animals_medium12",
        "OrlaQuensby_animals_medium18",
        "OrlaQuensby_animals_simple10",
        "OrlaQuensby_animals_simple8",
        "OrlaQuensby_animals_simple15",
        "Marlo_Animals_AM1-01",
        "Marlo_Animals_AM2-01",
        "Marlo_Animals_AM4-copy-01",
        "Marlo_Animals_AM5-01",
        "Marlo_Animals_AM6-copy-01",
        "Marlo_Animals_AM7-01",
        "Marlo_Animals_AM10-01",
        "Marlo_Animals_AM11-01",
        "Marlo_Animals_AM12-01",
        "Marlo_Animals_AM13-01",
        "Marlo_Animals_AM14-01",
        "Marlo_Animals_AM15-01",
        "Marlo_Animals_AS4-01",
        "Marlo_Animals_AS11-01",
        "Marlo_Animals_AS13-01",
        "Marlo_Animals_AS17-01",
        "Marlo_Animals_AS23-01",
        "Marlo_Animals_AS29-01",
        "Marlo_Animals_AS30-01",
        "Marlo_Animals_CM1-01",
        "Marlo_Animals_CM1-01",
        "Marlo_Animals_CM2-01",
        "Marlo_Animals_CM3-01",
        "Marlo_Animals_CM4-01",
        "Marlo_Animals_CM5-01",
        "Marlo_Animals_CM6-01",
        "Marlo_Animals_CM7-01",
        "Marlo_Animals_CM8-01",
        "Marlo_Animals_CM9-01",
        "Marlo_Animals_CM10-01",
        "Marlo_Animals_CM11-01",
        "Marlo_Animals_CM12-01",
        "Marlo_Animals_CM13-01",
        "Marlo_Animals_CM14-01",
        "Marlo_Animals_CM15-01",
        "Marlo_Animals_AS18",
        "OrlaQuensby_animals_complex14",
        "OrlaQuensby_animals_simple2",
        "OrlaQuensby_animals_simple8",
        "OrlaQuensby_animals_simple9",
        "Marlo_Animals_AM3",
        "Marlo_Animals_AM8",
        "Marlo_Animals_AM8-01",
        "Marlo_Animals_AM9-01",
        "Marlo_Animals_AS27-01",
        "OrlaQuensby_animals_simple10-01", 
        "Marlo_Animals_AM3-01", 
        "Marlo_Animals_AM4-01",
        "dreamstimeadditional_72189549",
        "dreamstimeadditional_69797158",
        "dreamstimeadditional_65412444",
        "dreamstimeadditional_80497485",
        "dreamstimeadditional_84821684",
        "dreamstimeadditional_70959594",
        "dreamstime_72013034",
        "dreamstimeadditional_82893999",
        "dreamstimeadditional_82893786",
        "dreamstimeadditional_70387618",
        "dreamstimeadditional_71275996",
        "dreamstime_78281309",
        "dreamstimeadditional_71321767",
        "dreamstimeadditional_76792519-1",
        "dreamstimeadditional_76792519-2",
        "dreamstimeadditional_76792519-4",
        "dreamstimeadditional_76792519-5",
        "dreamstimeadditional_76792519-6",
        "dreamstimeadditional_79378009",
        "dreamstimeadditional_62050325",
        "dreamstimeadditional_76792455",
        "dreamstimeadditional_63776541",
        "dreamstimeadditional_67561515",
        "dreamstimeadditional_69170377",
        "dreamstimeadditional_76792485",
        "dreamstimeadditional_82893697",
        "dreamstimeadditional_88111301",
        "dreamstimeadditional_72694010",
        "dreamstimeadditional_64183681",
        "dreamstimeadditional_63542767",
        "dreamstimeadditional_67559165",
        "dreamstimeadditional_68122707",
        "dreamstimeadditional_69170402",
        "dreamstimeadditional_82893703",
        "dreamstimeadditional_70288578",
        "dreamstimeadditional_60234506",
        "dreamstimeadditional_60705935",
        "dreamstimeadditional_68534365",
        "dreamstimeadditional_69620630-1",
        "dreamstimeadditional_69620630-2",
        "dreamstimeadditional_63317768",
        "dreamstimeadditional_69797635",
        "dreamstimeadditional_78066383",//other category
        "dreamstimeadditional_75008141",
        "dreamstimeadditional_75008283",
        "dreamstimeadditional_78066169",
        "dreamstimeadditional_78280632",
        "dreamstimeadditional_68534271",
        "dreamstimeadditional_68859013",
        "dreamstimeadditional_69213484",
        "dreamstimeadditional_71356859"
    };


    /// <summary>
    /// Batch number to a day count. Keys run 1 to 9, and values rise strictly: 1, 3, 5, 7, 10, 14,
    /// 20, 25, 32. The indexer throws KeyNotFoundException for any batch number outside 1 to 9.
    /// </summary>
    public static Dictionary<int, int> DaysBeforeReleaseBatchOffColoringPages = new Dictionary<int, int>
    {
        {1, 1},
        {2, 3},
        {3, 5},
        {4, 7},
        {5, 10},
        {6, 14},
        {7, 20},
        {8, 25},
        {9, 32},
    };

    /// <summary>
    /// Page name to batch number. There are 27 entries, exactly three for each batch 1 to 9, and
    /// every batch number used here is a key in DaysBeforeReleaseBatchOffColoringPages, so the
    /// two-step lookup always succeeds for a listed page. For example,
    /// "Birthday-Cakes_cupcakes_c_1" gives batch 3, which gives 5. A page not listed here, such as
    /// "Carnaval_2", has no batch: ContainsKey returns false and the indexer throws.
    /// </summary>
    public static Dictionary<string, int> ColoringPagesInBatch = new Dictionary<string, int>()
    {	{	"dreamstimeadditional_76792455",
        1	},
        {	"dreamstimeadditional_76792519-1" ,
            1	},
        {		"dreamstimeadditional_69620630-2" ,
            1	},
        {	"talia_flowers1_complex_1_jorik-01",
            2	},
        {	 "dreamstimeadditional_63533395" ,
            2	},
        {		 "dreamstimeadditional_71730166" ,
            2	},
        {		 "Birthday-Cakes_cupcakes_c_3" ,
            3	},
        {			"Birthday-Cakes_cupcakes_c_1" ,
            3	},
        {		"Birthday-Cakes_cupcakes_c_2" ,
            3	},
        {		"medium11-orla-01" ,
            4	},
        {		"medium17-01-orla" ,
            4	},
        {		"simple8-orla-01" ,
            4	},
        {	"dreamstimeadditional_70742851" ,
            5	},
        {"dreamstimeadditional_70898399" ,
            5	},
        {		"dreamstimeadditional_71730097" ,
            5	},
        {		"dreamstimeadditional_84907960" ,
            6	},
        {	"dreamstimeadditional_84897977" ,
            6	},
        {		"dreamstimeadditional_85044990" ,
            6	},
        {	"Wren_2_5_wishes" ,
            7	},
        {	 "Wren_2_7_wishes" ,
            7	},
        {		"Wren_2_8_wishes_EDIT" ,
            7	},
        {		"Talia_Brennik_3_medium_22-01" ,
            8	},
        {			"Talia_Brennik_3_medium_23-01" ,
            8	},
        {	"Talia_Brennik_3_medium_28-01" ,
            8	},
        {		"Wren_wishes1_6_wishes",
            9	},
        {		"Wren_wishes1_7_wishes",
            9	},
        {		"Marlo_Wishes1_Get_Well_EDIT",
            9	}
    };

    /// <summary>
    /// A public static day count, separate from the batch table above. Nothing in this class reads
    /// or changes it.
    /// </summary>
    public static int DaysNewNotifierVisible = 5;
    //******** end of coloringpage category stuff **************


    private void Awake()
    {
        // Application.identifier and Application.productName come from the player build settings,
        // so the analytics component gets the same bundle id and name as the running build without
        // repeating them here.
        GoogleAnalytics.bundleIdentifier = Application.identifier;
        GoogleAnalytics.productName = Application.productName;
        // Both platform tracking codes are written whatever platform the app is running on; this
        // method makes no platform check.
        GoogleAnalytics.androidTrackingCode = GoogleAnalyticsAndroidKey;
        GoogleAnalytics.IOSTrackingCode = GoogleAnalyticsIosKey;

        if (useVanesBoy)
        {
            // Activating a GameObject that was inactive runs Awake, if it has not yet run, and
            // OnEnable on its active components during this call. So those objects' own setup
            // happens before this method continues to the language switch.
            vanes.SetActive(true);
            boy.SetActive(true);
        }


        // Application.systemLanguage gives the device's language as a SystemLanguage enum value.
        // Only the eight values listed get a translated name. Any other value, including the
        // separate ChineseSimplified and ChineseTraditional values, falls to default. For example,
        // a German device gets "Erwachsene Malbuch", and a Japanese device gets "Adult Coloring".
        switch (Application.systemLanguage)
        {
            case SystemLanguage.Dutch:
                // appName is static, so each instance's Awake overwrites the same field. Because
                // the chosen value depends only on the device language, every instance writes the
                // same string.
                appName = "Volwassenen kleurboek";
                break;
            case SystemLanguage.German:
                appName = "Erwachsene Malbuch";
                break;
            case SystemLanguage.French:
                appName = "Adultes colorier livre";
                break;
            case SystemLanguage.Portuguese:
                appName = "Adultos livro para colorir";
                break;
            case SystemLanguage.Spanish:
                appName = "Adultos dar color";
                break;
            case SystemLanguage.Italian:
                appName = "Adulti Disegni da colorare";
                break;
            case SystemLanguage.Russian:
                appName = "взрослые раскраски";
                break;
            case SystemLanguage.Chinese:
                appName = "成人著色頁";
                break;
            // Default also covers English, so every path through the switch assigns a non-empty
            // name, and AppName is never empty once any Awake has finished.
            default:
                appName = "Adult Coloring";
                break;
        }
    }



}
