using UnityEngine;

/// <summary>
/// Plain stand-in for the ad service: it shows no ads, so it is busy with an interstitial only when
/// the scene sets the flag.
/// </summary>
public class AdvertisingManager : Singleton<AdvertisingManager>
{
    [SerializeField]
    private bool busyWithInterstitial = false;

    public bool BusyWithInterstitial
    {
        get { return busyWithInterstitial; }
    }
}
