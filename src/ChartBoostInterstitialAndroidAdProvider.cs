/*
 * Interstitial provider backed by the Chartboost Android plugin. Init records the priority, starts
 * the SDK with the stored app id and signature, and attaches handlers to the plugin's static
 * events. Those handlers track ReadyToShow and turn cache, failure and close callbacks into the
 * base-class Raise calls that AdManager listens to.
 */
using UnityEngine;

public class ChartBoostInterstitialAndroidAdProvider : AAdProvider {

    string _appId;
    string _appSignature;

    public ChartBoostInterstitialAndroidAdProvider(string appId, string appSignature){
        _appId = appId;
        _appSignature = appSignature;
    }

	public override void Init(int priority){
        _priority = priority;
        ChartboostAndroid.init(_appId, _appSignature, true);

        ChartboostAndroidManager.didCacheInterstitialEvent += ChartBoostManager_didCacheInterstitialEvent;
        ChartboostAndroidManager.didFailToCacheInterstitialEvent += ChartBoostManager_didFailToLoadInterstitialEvent;
        ChartboostAndroidManager.didFinishInterstitialEvent += ChartBoostManager_didCloseInterstitialEvent;

        ChartboostAndroidManager.didShowInterstitialEvent += ChartBoostAndroidManager_didShowInterstitialEvent;
    }

    void ChartBoostAndroidManager_didShowInterstitialEvent(string obj)
    {
        ReadyToShow = false;
    }

    /// <summary>
    /// When Show is called through an AAdProvider reference, the default is the base declaration's
    /// empty string, because C# takes default arguments from the static type used at the call.
    /// </summary>
    public override void Show(string placement = null){
        GhettoDebug.Log("SHOW AD", 30);
		ChartboostAndroid.showInterstitial(placement);
	}

    public override void Fetch(string placement = null)
    {
        // An ad that is already cached is reported right away instead of requesting another cache.
        if (ChartboostAndroid.hasCachedInterstitial(placement))
        {
            RaiseReceiveAdEvent(placement);
            return;
        }
        ChartboostAndroid.cacheInterstitial(placement);
    }

    void ChartBoostManager_didFailToLoadInterstitialEvent(string obj)
    {
        GhettoDebug.Log("ChartBoostManager_didFailToLoadInterstitialEvent : " + obj, 30);
        ReadyToShow = false;
        RaiseFailToReceiveAdEvent(obj);
    }

    void ChartBoostManager_didCloseInterstitialEvent(string obj)
    {
        GhettoDebug.Log("ChartBoostManager_didCloseInterstitialEvent", 30);
        ReadyToShow = false;
        RaiseCloseEvent(obj);
    }

    void ChartBoostManager_didCacheInterstitialEvent(string obj)
    {
        GhettoDebug.Log("ChartBoostManager_didCacheInterstitialEvent",30);
        ReadyToShow = true;
        RaiseReceiveAdEvent(obj);
    }
}
