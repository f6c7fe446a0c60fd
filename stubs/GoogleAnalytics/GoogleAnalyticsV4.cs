// Stand-in for the Google Analytics plugin's GoogleAnalyticsV4 component (outside code): the four fields SettingsTheme sets; it sends nothing.
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
    public string bundleIdentifier;
    public string productName;
    public string androidTrackingCode;
    public string IOSTrackingCode;
}
