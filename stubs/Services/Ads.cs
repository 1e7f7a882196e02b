// Stand-in for the Google Mobile Ads and Tapjoy plug-ins: an ad network that is not there.
using UnityEngine;

namespace LibTapjoyAid
{
    public static class LibTapjoyAidNamespace
    {
    }
}

public class GoogleMobileAdsDelegate
{
    private static GoogleMobileAdsDelegate instance;

    static GoogleMobileAdsDelegate()
    {
        Engine.OnReset += Reset;
    }

    public static GoogleMobileAdsDelegate Instance
    {
        get { return instance ?? (instance = new GoogleMobileAdsDelegate()); }
    }

    public bool bannerShown { get; private set; }

    public void showBanner()
    {
        bannerShown = true;
    }

    public void hideBanner()
    {
        bannerShown = false;
    }

    internal static void Reset()
    {
        instance = null;
    }
}

public class TapjoyDelegate
{
    private static TapjoyDelegate instance;

    static TapjoyDelegate()
    {
        Engine.OnReset += Reset;
    }

    public static TapjoyDelegate Instance
    {
        get { return instance ?? (instance = new TapjoyDelegate()); }
    }

    public bool isConnected;

    public int videoRequests { get; private set; }

    public void ShowDirectPlayVd()
    {
        videoRequests++;
    }

    internal static void Reset()
    {
        instance = null;
    }
}
