// Stand-ins for the ad SDKs that AdsSDKManager drives (Google Mobile Ads, Chartboost, AppLovin,
// StartApp and Unity Ads): ad services, not rebuilt. A network has ads unless the host says it has
// none (Host.NoAds); every load reports on a later frame, and showing an ad prints one line.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>What each network has loaded and is ready to show, as "network kind".</summary>
static class AdNetwork
{
    /// <summary>
    /// The ad services are not contacted.
    /// </summary>
    internal static readonly HashSet<string> none = new HashSet<string>(), ready = new HashSet<string>();

    internal static void Reset()
    {
        none.Clear();
        ready.Clear();
    }

    /// <summary>On a later frame, whatever Time.timeScale is: an ad of that kind is ready if the network has one.</summary>
    internal static void Load(string network, string kind, Action<bool> report = null) => Host.Later(() =>
    {
        bool has = !none.Contains(network);
        if (has) ready.Add(network + " " + kind);
        report?.Invoke(has);
    });

    internal static bool IsReady(string network, string kind) => ready.Contains(network + " " + kind);

    internal static bool Show(string network, string kind)
    {
        if (!ready.Remove(network + " " + kind)) return false;
        Console.WriteLine(network + " shows " + kind);
        return true;
    }
}

public static class AppLovin
{
    static string listener;

    /// <summary>
    /// Empty in this stub, so loads work without a key or initialization, unlike the AppLovin SDK.
    /// </summary>
    public static void SetSdkKey(string sdkKey) { }
    public static void InitializeSdk() { }
    public static void SetUnityAdListener(string gameObjectName) => listener = gameObjectName;
    public static void PreloadInterstitial() => AdNetwork.Load("AppLovin", "interstitial");
    public static bool HasPreloadedInterstitial() => AdNetwork.IsReady("AppLovin", "interstitial");
    public static void ShowInterstitial() => AdNetwork.Show("AppLovin", "interstitial");

    public static void LoadRewardedInterstitial() =>
        AdNetwork.Load("AppLovin", "rewarded video", has => Report(has ? "LOADEDREWARDED" : "LOADREWARDEDFAILED"));

    public static bool IsIncentInterstitialReady() => AdNetwork.IsReady("AppLovin", "rewarded video");

    public static void ShowRewardedInterstitial()
    {
        if (AdNetwork.Show("AppLovin", "rewarded video"))
            Host.Later(() =>
            {
                Report("REWARDAPPROVEDINFO");
                Report("HIDDENREWARDED");
            });
    }

    // Events go to the listener object by name.
    static void Report(string eventText) => GameObject.Find(listener)?.SendMessage("onAppLovinEventReceived", eventText);
}

namespace ChartboostSDK
{
    public enum CBImpressionError { NoAdFound }

    public class CBLocation
    {
        public static readonly CBLocation Default = new CBLocation();
    }

    public static class Chartboost
    {
        public static event Action<CBLocation, CBImpressionError> didFailToLoadInterstitial;
        public static event Action<CBLocation> didClickRewardedVideo, didCloseRewardedVideo, didDismissRewardedVideo;
        public static event Action<CBLocation, int> didCompleteRewardedVideo;
        static bool prefetchVideo;

        /// <summary>
        /// Empty here: Chartboost's startup does not run, and caching works without it.
        /// </summary>
        public static void CreateWithAppId(string appId, string appSignature) { }

        /// <summary>While on, a rewarded video is fetched now and again after each one shown.</summary>
        public static void setShouldPrefetchVideoContent(bool shouldPrefetch)
        {
            prefetchVideo = shouldPrefetch;
            if (shouldPrefetch) AdNetwork.Load("Chartboost", "rewarded video");
        }

        public static void cacheInterstitial(CBLocation location) =>
            AdNetwork.Load("Chartboost", "interstitial", has => { if (!has) didFailToLoadInterstitial?.Invoke(location, CBImpressionError.NoAdFound); });

        public static bool hasInterstitial(CBLocation location) => AdNetwork.IsReady("Chartboost", "interstitial");
        public static void showInterstitial(CBLocation location) => AdNetwork.Show("Chartboost", "interstitial");
        public static bool hasRewardedVideo(CBLocation location) => AdNetwork.IsReady("Chartboost", "rewarded video");

        /// <summary>A video that plays reports its completion, then its close.</summary>
        public static void showRewardedVideo(CBLocation location)
        {
            if (AdNetwork.Show("Chartboost", "rewarded video"))
                Host.Later(() =>
                {
                    didCompleteRewardedVideo?.Invoke(location, 1);
                    didCloseRewardedVideo?.Invoke(location);
                    setShouldPrefetchVideoContent(prefetchVideo);
                });
        }
    }
}

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public class AdFailedToLoadEventArgs : EventArgs { }

    public class CustomNativeEventArgs : EventArgs { }

    public class InterstitialAd
    {
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        /// <summary>
        /// The ad unit id is ignored in this stub.
        /// </summary>
        public InterstitialAd(string adUnitId) { }

        public void LoadAd(AdRequest request) => AdNetwork.Load("AdMob", "interstitial", has =>
        {
            if (has) OnAdLoaded?.Invoke(this, EventArgs.Empty);
            else OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs());
        });

        public bool IsLoaded() => AdNetwork.IsReady("AdMob", "interstitial");
        public void Show() => AdNetwork.Show("AdMob", "interstitial");
        public void Destroy() { }
    }

    public class BannerView
    {
        public event EventHandler<EventArgs> OnAdLoaded;
        readonly string kind;

        // AdPosition is declared in the game's own sources, so it comes in as an Enum.
        public BannerView(string adUnitId, AdSize adSize, Enum position)
        {
            kind = "banner at " + position;
        }

        public void LoadAd(AdRequest request) => AdNetwork.Load("AdMob", kind, has => { if (has) OnAdLoaded?.Invoke(this, EventArgs.Empty); });
        public void Show() => AdNetwork.Show("AdMob", kind);
        public void Hide() => Console.WriteLine("AdMob hides " + kind);
        public void Destroy() => Console.WriteLine("AdMob destroys " + kind);
    }
}

namespace StartApp
{
    public static class StartAppWrapper
    {
        public enum AdMode { AUTOMATIC, FULLPAGE }

        public interface AdDisplayListener
        {
            void adDisplayed();
        }

        public interface AdEventListener
        {
            void onReceiveAd();
            void onFailedToReceiveAd();
        }

        public static void init(string appId, bool enableReturnAds) { }

        public static void loadAd(AdEventListener listener) => loadAd(AdMode.AUTOMATIC, listener);

        public static void loadAd(AdMode mode, AdEventListener listener) => AdNetwork.Load("StartApp", "interstitial", has =>
        {
            if (has) listener.onReceiveAd();
            else listener.onFailedToReceiveAd();
        });

        public static void showAd(AdDisplayListener listener)
        {
            if (AdNetwork.Show("StartApp", "interstitial")) Host.Later(listener.adDisplayed);
        }
    }
}

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static void Initialize(string gameId) => AdNetwork.Load("UnityAds", "interstitial");

        /// <summary>
        /// Calls back at once: Finished if an interstitial is loaded, else Failed. Unity Ads
        /// reports after the ad closes and can also give Skipped, which this stub never does.
        /// </summary>
        public static void Show(ShowOptions options) =>
            options.resultCallback(AdNetwork.Show("UnityAds", "interstitial") ? ShowResult.Finished : ShowResult.Failed);
    }
}
