/*
 * Singleton that keeps ordered lists of interstitial and video providers, fetches ads from all of
 * them and shows the ad from the most preferred provider that has reported one. Awake builds the
 * lists, gives each provider its list index as priority, starts a fetch for every placement and
 * subscribes to the static provider events. The receive handlers record the lowest priority
 * reported so far in _fetchedInterstitialIndex or _fetchedVideoIndex, where -1 means nothing is
 * ready; showing an ad resets that index and fetches again. FetchAndShowInterstitial and Update
 * together wait a bounded time for priority 0 before settling for the best ad available. Music is
 * muted while a video plays and restored when an ad closes or a video finishes.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class AdManager : MonoBehaviour {

    public string[] Placements;

	/// <summary>
	/// The instance variable.
	/// </summary>
	private static AdManager _instance;

    private List<AAdProvider> _interstitialProviders;
    private List<AAdProvider> _videoProviders;

    /// <summary>
    /// Priority of the best provider with a ready interstitial, which is also its list index; -1
    /// when none is ready.
    /// </summary>
    private int _fetchedInterstitialIndex = -1;
    private int _fetchedVideoIndex = -1;

    private bool _fetchAndShow = false;

    private float _timer = 0f;
    /// <summary>
    /// Seconds, summed from Time.deltaTime, that a fetch-and-show request waits for the priority 0
    /// provider.
    /// </summary>
    private float _waitingForBestProviderDelay = 8f;

    private string _fetchAndShowPlacement;

	/// <summary>
	/// Gets the instance.
	/// </summary>
	/// <value>The instance.</value>
	public static AdManager Instance
	{
		get
		{
			return _instance;
		}
	}

    void Awake()
    {
        _interstitialProviders = new List<AAdProvider>();
        _videoProviders = new List<AAdProvider>();

        DontDestroyOnLoad(this);

        _instance = this;

        _instance.Init();

        AAdProvider.ClickEvent += AAdProvider_ClickEvent;
        AAdProvider.CloseEvent += AAdProvider_CloseEvent;
        AAdProvider.DismissEvent += AAdProvider_DismissEvent;
        AAdProvider.FailToReceiveAdEvent += AAdProvider_FailToReceiveAdEvent;
        AAdProvider.FailToShowEvent += AAdProvider_FailToShowEvent;
        AAdProvider.ReceiveAdEvent += AAdProvider_ReceiveAdEvent;
        AAdProvider.ReceiveVideoAdEvent += AAdProvider_ReceivedVideoAdEvent;
        AAdProvider.RewardEvent += AAdProvider_RewardEvent;
        AAdProvider.WillLeaveApplicationEvent += AAdProvider_WillLeaveApplicationEvent;
        AAdProvider.FinishedVideoAdEvent += AAdProvider_FinishedVideoAdEvent;
    }

    void AAdProvider_WillLeaveApplicationEvent(string obj)
    {
    }

    void AAdProvider_RewardEvent(Hashtable obj)
    {
    }

    /// <summary>
    /// Keeps the smallest priority seen: if providers 2 and then 0 report, the index goes from -1
    /// to 2 to 0. A pending fetch-and-show fires at once only when priority 0 is ready.
    /// </summary>
    void AAdProvider_ReceiveAdEvent(string arg1, int arg2)
    {
        if (_fetchedInterstitialIndex == -1)
            _fetchedInterstitialIndex = arg2;
        else {
            if (arg2 < _fetchedInterstitialIndex)
                _fetchedInterstitialIndex = arg2;
        }
        if (_fetchAndShow && _fetchedInterstitialIndex == 0)
        {
            _fetchAndShow = false;
            ShowInterstitial(_fetchAndShowPlacement);
        }
    }

    void AAdProvider_ReceivedVideoAdEvent(string arg1, int arg2)
    {
        if (_fetchedVideoIndex == -1)
            _fetchedVideoIndex = arg2;
        else {
            if (arg2 < _fetchedVideoIndex)
                _fetchedVideoIndex = arg2;
        }
    }

    void AAdProvider_FinishedVideoAdEvent(string arg1, int arg2)
    {
        AudioController.SetCategoryVolume("Music", 1);
    }

    void AAdProvider_FailToShowEvent(string obj)
    {
    }

    void AAdProvider_FailToReceiveAdEvent(string obj)
    {
    }

    void AAdProvider_DismissEvent(string obj)
    {
    }

    void AAdProvider_CloseEvent(string obj)
    {
        AudioController.SetCategoryVolume("Music", 1);
    }

    void AAdProvider_ClickEvent(string obj)
    {
    }

    public void Init()
    {
        Instance._interstitialProviders.Clear();
        Instance._videoProviders.Clear();

        Instance._interstitialProviders.Add(new ChartBoostInterstitialAndroidAdProvider("YOUR_CHARTBOOST_APP_ID", "YOUR_CHARTBOOST_APP_SIGNATURE"));

        int priorityIndex = 0;
        // List order sets the priority, so the first provider added becomes priority 0.
        foreach (AAdProvider interstitialProvider in Instance._interstitialProviders)
        {
            interstitialProvider.Init(priorityIndex);
            priorityIndex ++;
        }

        priorityIndex = 0;
        foreach (AAdProvider videoProvider in Instance._videoProviders)
        {
            videoProvider.Init(priorityIndex);
            priorityIndex++;
        }

        FetchInterstitial();
    }

    public void FetchInterstitial() {
        foreach (AAdProvider ap in Instance._interstitialProviders) {
            for(int i = 0; i < Placements.Length; i++)
                ap.Fetch(Placements[i]);
        }
    }

    public void FetchVideo()
    {
        foreach (AAdProvider ap in Instance._videoProviders)
            ap.Fetch(string.Empty);
    }

    public bool ShowInterstitial(string placement = "")
    {
        if(_fetchedInterstitialIndex == -1)
            return false;

        // The priority doubles as the list index, which holds because Init numbered the providers
        // by their position.
        _interstitialProviders[_fetchedInterstitialIndex].Show(placement);
        _fetchedInterstitialIndex = -1;

        FetchInterstitial();
        return true;
    }

    public bool ShowVideo()
    {
        if(_fetchedVideoIndex == -1)
        {
            FetchVideo();
            return false;
        }

        _videoProviders[_fetchedVideoIndex].Show(string.Empty);
        _fetchedVideoIndex = -1;
        FetchVideo();
        // Music is muted for the video and set back to full volume by the close and finished-video
        // handlers.
        AudioController.SetCategoryVolume("Music",0);
        return true;
    }

    public void FetchAndShowInterstitial(string placement = "")
    {
        _fetchAndShowPlacement = placement;
        _timer = 0f;
        // Only a ready priority 0 ad is shown at once; a ready lower-priority ad waits for the
        // Update timeout.
        if(_fetchedInterstitialIndex != 0)
        {
            _fetchAndShow = true;
            FetchInterstitial();
        }
        else
            ShowInterstitial(_fetchAndShowPlacement);
    }

    void Update()
    {
        if(_fetchAndShow)
        {
            if (_timer < _waitingForBestProviderDelay)
            {
                _timer += Time.deltaTime;
                return;
            }

            // After the delay, the best ad that has arrived is shown; if none has, the request is
            // dropped without showing anything.
            if (_fetchedInterstitialIndex != -1)
                ShowInterstitial(_fetchAndShowPlacement);
            _fetchAndShow = false;
        }
    }
}
