// Stand-in for the Android Native kit's AdMob controller: keeps the banner and interstitial state and prints it (no ads are shown).
using UnityEngine;

public static class AndroidAdMobController
{
    public static string bannerId;
    public static int bannerSize;
    public static bool bannerStarted;
    public static bool bannerVisible;
    public static int bannerRefreshes;

    public static string interstitialId;
    public static bool interstitialLoaded;
    public static bool interstitialVisible;
    public static int interstitialShows;

    public static void StartAdMob(string id, int size)
    {
        bannerId = id;
        bannerSize = size;
        bannerStarted = true;
        Debug.Log("AdMob: banner started, id " + id + ", size " + size);
    }

    /// <summary>
    /// This only sets a flag and logs through Debug.Log. The real AdMob controller displays a
    /// banner, but here nothing appears on screen.
    /// </summary>
    public static void ShowAd()
    {
        bannerVisible = bannerStarted;
        Debug.Log("AdMob: banner " + (bannerVisible ? "shown" : "not started"));
    }

    public static void HideAd()
    {
        bannerVisible = false;
        Debug.Log("AdMob: banner hidden");
    }

    public static void Refresh()
    {
        if (bannerStarted)
            bannerRefreshes++;
        Debug.Log("AdMob: banner " + (bannerStarted ? "refreshed" : "not started"));
    }

    public static void f_InterInit(string id)
    {
        interstitialId = id;
        Debug.Log("AdMob: interstitial id " + id);
    }

    public static void f_InterLoad()
    {
        interstitialLoaded = interstitialId != null;
        Debug.Log("AdMob: interstitial " + (interstitialLoaded ? "loaded" : "not initialised"));
    }

    public static bool f_InterIsReady()
    {
        Debug.Log("AdMob: interstitial ready " + interstitialLoaded);
        return interstitialLoaded;
    }

    public static void f_InterShow()
    {
        bool ready = interstitialLoaded;
        if (ready)
        {
            interstitialLoaded = false;
            interstitialVisible = true;
            interstitialShows++;
        }
        Debug.Log("AdMob: interstitial " + (ready ? "shown" : "not ready"));
    }

    public static void f_InterHide()
    {
        interstitialVisible = false;
        Debug.Log("AdMob: interstitial hidden");
    }

    public static void f_InterLoadAndShow()
    {
        f_InterLoad();
        f_InterShow();
    }

    public static void Reset()
    {
        bannerId = null; bannerSize = 0; bannerStarted = false; bannerVisible = false; bannerRefreshes = 0;
        interstitialId = null; interstitialLoaded = false; interstitialVisible = false; interstitialShows = 0;
    }
}
