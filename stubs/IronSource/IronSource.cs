// Stand-in for the IronSource ads SDK (an ad service is not rebuilt): each call is printed; an
// interstitial loads on request and reports ready, and showing it raises the opened, shown and closed
// events.
using System;
using UnityEngine;

public class IronSourceError
{
    public string description;
    public override string ToString() => description;
}

public class IronSourcePlacement
{
    readonly string placementName;
    public IronSourcePlacement(string n) { placementName = n; }
    public string getPlacementName() => placementName;
}

public static class IronSourceEvents
{
    public static event Action onInterstitialAdReadyEvent, onInterstitialAdShowSucceededEvent, onInterstitialAdClickedEvent, onInterstitialAdOpenedEvent, onInterstitialAdClosedEvent;
    public static event Action<IronSourceError> onInterstitialAdLoadFailedEvent, onInterstitialAdShowFailedEvent, onRewardedVideoAdShowFailedEvent;
    public static event Action onRewardedVideoAdOpenedEvent, onRewardedVideoAdClosedEvent, onRewardedVideoAdStartedEvent, onRewardedVideoAdEndedEvent;
    public static event Action<bool> onRewardedVideoAvailabilityChangedEvent;
    public static event Action<IronSourcePlacement> onRewardedVideoAdRewardedEvent;

    internal static void Ready() => onInterstitialAdReadyEvent?.Invoke();
    internal static void Shown() { onInterstitialAdOpenedEvent?.Invoke(); onInterstitialAdShowSucceededEvent?.Invoke(); onInterstitialAdClosedEvent?.Invoke(); }
    internal static void ShowFailed(string why) => onInterstitialAdShowFailedEvent?.Invoke(new IronSourceError { description = why });
    internal static void RewardedFailed(string why) => onRewardedVideoAdShowFailedEvent?.Invoke(new IronSourceError { description = why });
    /// <summary>Host reset between runs: drops every handler.</summary>
    public static void Clear()
    {
        onInterstitialAdReadyEvent = onInterstitialAdShowSucceededEvent = onInterstitialAdClickedEvent = onInterstitialAdOpenedEvent = onInterstitialAdClosedEvent = null;
        onInterstitialAdLoadFailedEvent = onInterstitialAdShowFailedEvent = onRewardedVideoAdShowFailedEvent = null;
        onRewardedVideoAdOpenedEvent = onRewardedVideoAdClosedEvent = onRewardedVideoAdStartedEvent = onRewardedVideoAdEndedEvent = null;
        onRewardedVideoAvailabilityChangedEvent = null; onRewardedVideoAdRewardedEvent = null;
        IronSource.Agent = new IronSource();
    }
}

public class IronSource
{
    public static IronSource Agent = new IronSource();
    bool interstitialReady;
    static void Log(string m) => Engine.Log("[ads] " + m);

    public void init(string appKey) => Log("init " + appKey);
    public void validateIntegration() => Log("validate integration");
    public void setAdaptersDebug(bool on) => Log("adapters debug " + on);
    public void onApplicationPause(bool paused) => Log("application pause " + paused);
    /// <summary>
    /// The real SDK loads over the network and reports ready or failed later; here the interstitial
    /// is ready at once.
    /// </summary>
    public void loadInterstitial() { Log("load interstitial"); interstitialReady = true; IronSourceEvents.Ready(); }
    public bool isInterstitialReady() => interstitialReady;
    /// <summary>
    /// Always false, so rewarded videos never show in this stub.
    /// </summary>
    public bool isRewardedVideoAvailable() => false;
    public void showInterstitial(string placement)
    {
        if (!interstitialReady) { Log("no interstitial ready for " + placement); IronSourceEvents.ShowFailed("not ready"); return; }
        interstitialReady = false;
        Log("interstitial shown: " + placement);
        // Opened, show-succeeded and closed all fire one after another within this call, unlike
        // the real SDK, where closed waits for the player.
        IronSourceEvents.Shown();
    }
    public void showRewardedVideo(string placement) { Log("no rewarded video for " + placement); IronSourceEvents.RewardedFailed("not available"); }
}
