/*
 * Contracts that a platform-specific ad client implements, one per ad format: banners,
 * interstitials, native express views, custom native templates and the loader that delivers
 * template ads. The banner, interstitial and native express clients declare the same five
 * lifecycle events, with failures carried in AdFailedToLoadEventArgs. Each takes its ad unit id in
 * a Create method and its AdRequest separately in LoadAd. Callers work only through these
 * interfaces, so a client for another platform can be swapped in without changing them.
 */
using System;
using System.Collections.Generic;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    public interface IAdLoaderClient
    {
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        /// <summary>
        /// The loader reports either a failure or a loaded custom template ad; it has no separate
        /// open, close or leave events.
        /// </summary>
        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;
        void LoadAd(AdRequest request);
    }

    public interface IBannerClient
    {
        event EventHandler<EventArgs> OnAdLoaded;
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        event EventHandler<EventArgs> OnAdOpening;
        event EventHandler<EventArgs> OnAdClosed;
        event EventHandler<EventArgs> OnAdLeavingApplication;
        /// <summary>
        /// Two overloads place the banner either at a preset AdPosition anchor or at explicit x and
        /// y coordinates.
        /// </summary>
        void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);
        void CreateBannerView(string adUnitId, AdSize adSize, int x, int y);
        void LoadAd(AdRequest request);
        void ShowBannerView();
        void HideBannerView();
        void DestroyBannerView();
    }

    public interface ICustomNativeTemplateClient
    {
        string GetTemplateId();
        /// <summary>
        /// Template assets are read by string key, either as raw image bytes or as text; the other
        /// members report the template id, the asset names, clicks and impressions.
        /// </summary>
        byte[] GetImageByteArray(string key);
        List<string> GetAvailableAssetNames();
        string GetText(string key);
        void PerformClick(string assetName);
        void RecordImpression();
    }

    public interface IInterstitialClient
    {
        event EventHandler<EventArgs> OnAdLoaded;
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        event EventHandler<EventArgs> OnAdOpening;
        event EventHandler<EventArgs> OnAdClosed;
        event EventHandler<EventArgs> OnAdLeavingApplication;
        void CreateInterstitialAd(string adUnitId);
        void LoadAd(AdRequest request);
        /// <summary>
        /// Lets callers check readiness before calling ShowInterstitial.
        /// </summary>
        bool IsLoaded();
        void ShowInterstitial();
        void DestroyInterstitial();
    }

    public interface INativeExpressAdClient
    {
        event EventHandler<EventArgs> OnAdLoaded;
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        event EventHandler<EventArgs> OnAdOpening;
        event EventHandler<EventArgs> OnAdClosed;
        event EventHandler<EventArgs> OnAdLeavingApplication;
        /// <summary>
        /// Same two placement options as the banner: a preset anchor or explicit x and y.
        /// </summary>
        void CreateNativeExpressAdView(string adUnitId, AdSize adSize, AdPosition position);
        void CreateNativeExpressAdView(string adUnitId, AdSize adSize, int x, int y);
        void LoadAd(AdRequest request);
        void ShowNativeExpressAdView();
        void HideNativeExpressAdView();
        void DestroyNativeExpressAdView();
    }
}
