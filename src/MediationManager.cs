using UnityEngine;
using UnityEngine.UI;
using System;
[System.Serializable]
public class AdPlacementData
{
    public PlacementName placement;
    public string placementKey;
}

/// <summary>
/// Singleton kept across scene loads that wraps the IronSource calls for interstitial and rewarded
/// ads and sends completed views to analytics.
/// </summary>
public class MediationManager : MonoBehaviour
{
    public static MediationManager instance;
    public bool testMode;

    public const string androidID = "8cb9cc95";    
    public const string iOSID = "8cbe4b35";

    /// <summary>
    /// Asked of the SDK on every read and never cached, so check it right before showing.
    /// </summary>
    public bool isInterstitialReady
    {
        get
        {
            return IronSource.Agent.isInterstitialReady();
        }
    }
    public bool isRewardedReady
    {
        get
        {
            return IronSource.Agent.isRewardedVideoAvailable();
        }
    }
    void Awake()
    {
        // Kept across scene loads so the SDK event handlers added in OnEnable stay on one live
        // object.
        DontDestroyOnLoad(gameObject);
        instance = this;
    }

    void Start()
    {
        // Init comes before any load request; the first interstitial is requested straight after.
        IronSource.Agent.init(androidID);

        // Integration checks and adapter logging run only when testMode is set in the inspector.
        if (testMode)
        {
            IronSource.Agent.validateIntegration();
            IronSource.Agent.setAdaptersDebug(true);
        }
        IronSource.Agent.loadInterstitial();
    }

    void OnEnable()
    {
        //Add Interstitial Events
        IronSourceEvents.onInterstitialAdReadyEvent += InterstitialAdReadyEvent;
        IronSourceEvents.onInterstitialAdLoadFailedEvent += InterstitialAdLoadFailedEvent;
        IronSourceEvents.onInterstitialAdShowSucceededEvent += InterstitialAdShowSucceededEvent;
        IronSourceEvents.onInterstitialAdShowFailedEvent += InterstitialAdShowFailedEvent;
        IronSourceEvents.onInterstitialAdClickedEvent += InterstitialAdClickedEvent;
        IronSourceEvents.onInterstitialAdOpenedEvent += InterstitialAdOpenedEvent;
        IronSourceEvents.onInterstitialAdClosedEvent += InterstitialAdClosedEvent;

        //Add Rewarded Video Events
        IronSourceEvents.onRewardedVideoAdOpenedEvent += RewardedVideoAdOpenedEvent;
        IronSourceEvents.onRewardedVideoAdClosedEvent += RewardedVideoAdClosedEvent;
        IronSourceEvents.onRewardedVideoAvailabilityChangedEvent += RewardedVideoAvailabilityChangedEvent;
        IronSourceEvents.onRewardedVideoAdStartedEvent += RewardedVideoAdStartedEvent;
        IronSourceEvents.onRewardedVideoAdEndedEvent += RewardedVideoAdEndedEvent;
        IronSourceEvents.onRewardedVideoAdRewardedEvent += RewardedVideoAdRewardedEvent;
        IronSourceEvents.onRewardedVideoAdShowFailedEvent += RewardedVideoAdShowFailedEvent;

    }


    #region Interstitial_API
    /// <summary>
    /// placement goes to the SDK unchanged as the placement name.
    /// </summary>
    public void ShowInterstitial(string placement)
    {
        IronSource.Agent.showInterstitial(placement);
    }
    #endregion

    #region RewardVideo_API
    public void ShowRewardedVideo(string placement)
    {
        IronSource.Agent.showRewardedVideo(placement);
    }

    #endregion

    #region InterstitialEvents
    //Invoked when the Interstitial Ad Unit has opened. This is the impression indication. 
    void InterstitialAdOpenedEvent()
    {
    }

    //Indicates that there’s an available ad. 
    void InterstitialAdReadyEvent()
    {
    }

    //Invoked when the ad fails to load.
    void InterstitialAdLoadFailedEvent(IronSourceError error)
    {
    }

    /// <summary>
    /// The view is reported under AdsManager's last placement, not an id from the SDK, so that
    /// value must be set before showing.
    /// </summary>
    void InterstitialAdShowSucceededEvent()
    {
        AnalyticsManager.instance.OnShowAd(AdsManager.lastPlacementData.placement);
        Joystick.instance.Reset();
    }

    //Invoked when the ad fails to show.
    void InterstitialAdShowFailedEvent(IronSourceError error)
    {
    }

    //Invoked when end user clicked on the interstitial ad.
    void InterstitialAdClickedEvent()
    {
    }

    /// <summary>
    /// Loads are requested only here and in Start, so each closed interstitial asks for the next
    /// one.
    /// </summary>
    void InterstitialAdClosedEvent()
    {
        IronSource.Agent.loadInterstitial();
    }
    #endregion

    #region RewardedEvents
    //Invoked when the RewardedVideo ad view has opened.
    //Your Activity will lose focus. Please avoid performing heavy 
    //tasks till the video ad will be closed.
    void RewardedVideoAdOpenedEvent()
    {
    }

    //Invoked when the RewardedVideo ad view is about to be closed.
    //Your activity will now regain its focus.
    void RewardedVideoAdClosedEvent()
    {
    }

    //Invoked when there is a change in the ad availability status.
    //@param - available - value will change to true when rewarded videos are available. 
    //You can then show the video by calling showRewardedVideo().
    //Value will change to false when no videos are available.
    void RewardedVideoAvailabilityChangedEvent(bool available)
    {
    }

    //Invoked when the video ad starts playing.
    void RewardedVideoAdStartedEvent()
    {
    }

    //Invoked when the video ad finishes playing.
    void RewardedVideoAdEndedEvent()
    {
    }

    //Invoked when the user completed the video and should be rewarded. 
    //@param - placement - the Placement the video was played on.
    void RewardedVideoAdRewardedEvent(IronSourcePlacement placement)
    {
        placement.getPlacementName();
        // Same report as for interstitials, keyed by AdsManager's last placement rather than the
        // SDK's placement argument.
        AnalyticsManager.instance.OnShowAd(AdsManager.lastPlacementData.placement);
    }

    //Invoked when the Rewarded Video failed to show
    void RewardedVideoAdShowFailedEvent(IronSourceError error)
    {
    }
    #endregion


    /// <summary>
    /// The SDK gets every pause change; the game scene is paused only when its controller exists.
    /// </summary>
    void OnApplicationPause(bool isPaused)
    {
        IronSource.Agent.onApplicationPause(isPaused);
        if (GameSceneController.instance != null)
        {
            GameSceneController.instance.OnPause(isPaused);
        }
    }
}
