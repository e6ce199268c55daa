// Stand-in for the Chartboost ads plug-in (ChartboostAndroid, ChartboostAndroidManager), not the ad
// service: caching a location answers on a later frame, and showing a cached one answers that it
// was shown and finished, and clears it. An empty location is the default one.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class ChartboostAndroid
{
    private static readonly List<string> _cached = new List<string>();

    static ChartboostAndroid()
    {
        Engine.Cleared += () => _cached.Clear();
    }

    /// <summary>
    /// This stub's init does nothing, while the Chartboost plug-in starts its SDK with the app id
    /// and signature here.
    /// </summary>
    public static void init(string appId, string appSignature, bool shouldRequestInterstitialsInTestMode)
    {
    }

    public static void cacheInterstitial(string location)
    {
        string cached = Location(location);
        PluginDevice.Later(() =>
        {
            if (!_cached.Contains(cached))
            {
                _cached.Add(cached);
            }
            ChartboostAndroidManager.Cached(cached);
        });
    }

    public static bool hasCachedInterstitial(string location)
    {
        return _cached.Contains(Location(location));
    }

    public static void showInterstitial(string location)
    {
        string shown = Location(location);
        if (_cached.Remove(shown))
        {
            PluginDevice.Later(() => ChartboostAndroidManager.Shown(shown));
        }
    }

    private static string Location(string location)
    {
        return string.IsNullOrEmpty(location) ? "Default" : location;
    }
}

public class ChartboostAndroidManager
{
    public static event Action<string> didCacheInterstitialEvent, didFailToCacheInterstitialEvent, didFinishInterstitialEvent, didShowInterstitialEvent;

    static ChartboostAndroidManager()
    {
        Engine.Cleared += () => didCacheInterstitialEvent = didFailToCacheInterstitialEvent = didFinishInterstitialEvent = didShowInterstitialEvent = null;
    }

    internal static void Cached(string location)
    {
        if (didCacheInterstitialEvent != null)
        {
            didCacheInterstitialEvent(location);
        }
    }

    internal static void Shown(string location)
    {
        if (didShowInterstitialEvent != null)
        {
            didShowInterstitialEvent(location);
        }
        if (didFinishInterstitialEvent != null)
        {
            didFinishInterstitialEvent(location);
        }
    }
}
