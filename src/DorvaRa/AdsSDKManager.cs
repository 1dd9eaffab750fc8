/*
 * Runs the game's ad networks from one persistent Unity object. Awake loads ad IDs from the AdIds
 * XML resource, and Start uses them to set up StartApp, Chartboost, AppLovin, Unity Ads and an
 * AdMob interstitial. ShowAdd picks a network from the adstype mode and the shared adTurn counter.
 * The show paths fall back to another network when theirs has nothing ready, usually AppLovin and
 * then StartApp. Rewarded-video outcomes are reported through the static RewardedVideo event.
 * While ShowCross is set, OnGUI draws a full-screen cross-promotion overlay; its package name and
 * the mode come from RemoteSettings, and its image is read from streaming assets or downloaded and
 * saved there.
 */
using UnityEngine;
using System.Collections;
using GoogleMobileAds.Api;
using GoogleMobileAds;
using System;
using ChartboostSDK;
using System.Xml;
using UnityEngine.Advertisements;
using System.IO;
using StartApp;

namespace DorvaRa
{
    public class AdsSDKManager : MonoBehaviour,StartAppWrapper.AdDisplayListener, StartAppWrapper.AdEventListener
    {
        /// <summary>
        /// Raised with success or fail by the Chartboost rewarded handlers, by the AppLovin event
        /// handler, and by showRewardVideo when no network has a video ready.
        /// </summary>
        public static event RewardedDelegate RewardedVideo;
        /// <summary>
        /// Set on each RemoteSettings update. It names the promo image file and the store page that
        /// the overlay opens.
        /// </summary>
        private string crosspromotionPackagename;
        /// <summary>
        /// Close-button icon, loaded from streaming assets when Start runs.
        /// </summary>
        private Texture crossTex;
        /// <summary>
        /// Promo image drawn as the overlay's full-screen button, taken from streaming assets or
        /// from the download.
        /// </summary>
        private Texture guiTexture;
        /// <summary>
        /// While true, OnGUI draws the overlay every frame; either of its buttons clears it.
        /// </summary>
        public bool ShowCross;
        [HideInInspector]
        private InterstitialAd interstitial;
        private static AdsSDKManager instance = null;
        /// <summary>
        /// Returns the manager in the scene, or creates a persistent one if there is none.
        /// AddComponent runs Awake at once, so the new object has read its XML before the getter
        /// returns.
        /// </summary>
        public static AdsSDKManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = FindObjectOfType<AdsSDKManager>();

                    if (instance == null)
                    {
                        GameObject singleton = new GameObject();
                        singleton.name = "AdsSDKManager";
                        instance = singleton.AddComponent<AdsSDKManager>();
                        DontDestroyOnLoad(singleton);
                    }
                }

                return instance;
            }
         }


        /// <summary>
        /// Subscribes to the Chartboost callbacks. OnDisable removes the same handlers, so a
        /// disabled or destroyed manager gets no callbacks.
        /// </summary>
        void OnEnable()
        {

            Chartboost.didFailToLoadInterstitial += Chartboost_didFailToLoadInterstitial;
            Chartboost.didClickRewardedVideo += Chartboost_didClickRewardedVideo;
            Chartboost.didCloseRewardedVideo += Chartboost_didCloseRewardedVideo;
            Chartboost.didCompleteRewardedVideo += Chartboost_didCompleteRewardedVideo;
            Chartboost.didDismissRewardedVideo += Chartboost_didDismissRewardedVideo;
        }

        /// <summary>
        /// Only completion counts as success. Dismiss, close and click each report fail to
        /// RewardedVideo.
        /// </summary>
        void Chartboost_didDismissRewardedVideo(CBLocation obj)
        {
            RewardedVideo(VideoResult.fail);
        }

        void Chartboost_didCompleteRewardedVideo(CBLocation arg1, int arg2)
        {
            RewardedVideo(VideoResult.success);
        }

        void Chartboost_didCloseRewardedVideo(CBLocation obj)
        {
            RewardedVideo(VideoResult.fail);

        }

        void Chartboost_didClickRewardedVideo(CBLocation obj)
        {
            RewardedVideo(VideoResult.fail);
        }


        void Chartboost_didInitialize(bool obj)
        {
        }




        private void OnDisable()
        {
            Chartboost.didFailToLoadInterstitial -= Chartboost_didFailToLoadInterstitial;
            Chartboost.didClickRewardedVideo -= Chartboost_didClickRewardedVideo;
            Chartboost.didCloseRewardedVideo -= Chartboost_didCloseRewardedVideo;
            Chartboost.didCompleteRewardedVideo -= Chartboost_didCompleteRewardedVideo;
            Chartboost.didDismissRewardedVideo -= Chartboost_didDismissRewardedVideo;

        }


        /// <summary>
        /// Mode used by ShowAdd: 1 rotates networks, 2 alternates StartApp and the overlay, 3
        /// always shows the overlay. It stays 1 until RemoteSettings supplies a value.
        /// </summary>
        private int adstype = 1;
        void Awake()
        {
            // The first manager keeps itself and loads the XML. Any later copy, such as one placed
            // in a reloaded scene, destroys its own GameObject.
            if (instance == null)
            {
                instance = this;

                // Must run before Start, which reads every network ID through getValueFromXml.
                readXml();

                DontDestroyOnLoad( gameObject);
            }
            else
            {
                Destroy(gameObject);
            }
        }

        void Start()
        {
            // Keeps the screen from dimming or locking while the game runs.
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
            StartAppWrapper.init(getValueFromXml("StartAppIDAndroid"), false);
            // Registers this object as the listener and preloads the first ad, so the first
            // ShowstartApp has something to show.
            StartAppWrapper.loadAd(this);

            Chartboost.CreateWithAppId(getValueFromXml("ChartboostIDAndroid"), getValueFromXml("ChartboostAppSignatureAndroid"));
            Chartboost.setShouldPrefetchVideoContent(true);
            // Caches the first Chartboost interstitial so Showchartboost can find one ready.
            Chartboost.cacheInterstitial(CBLocation.Default);

            AppLovin.SetSdkKey(getValueFromXml("ApplovinSDkKey"));
            AppLovin.InitializeSdk();
            AppLovin.PreloadInterstitial();
            AppLovin.LoadRewardedInterstitial();
			// AppLovin delivers its events to the GameObject with this name;
			// onAppLovinEventReceived parses them.
			AppLovin.SetUnityAdListener(gameObject.name);



            // Unity Ads results are delivered to HandleUnityInterResult.
            options = new ShowOptions
            {
                resultCallback = HandleUnityInterResult
            };

            Advertisement.Initialize(getValueFromXml("UnityIDAndroid"));
            // If this preload fails, nothing is shown; showAdmobInter loads again on AdMob's turn.
            loadAdmobInter();

			// Until the first update arrives, adstype stays 1 and no promo image is loaded.
			RemoteSettings.Updated += HandleRemoteUpdate;

            StartCoroutine(loadCrossTex());
            
        }

		
		/// <summary>
		/// Reads the promo package and mode, then loads that package's image. A new package name on
		/// a later update selects a different file.
		/// </summary>
		void HandleRemoteUpdate ()
		{
			crosspromotionPackagename = RemoteSettings.GetString("packageName");
            adstype = RemoteSettings.GetInt("adstype");
			Debug.Log(crosspromotionPackagename +" "+ adstype);


            CheckStreamingAssets();

        }

        void CheckStreamingAssets()
        {
            // An image saved by an earlier download is reused, so it is fetched only once per
            // package.
            if (checkIfImageisAlreadyDownloaded())
            {
                StartCoroutine(loadImageFromStreamingAssets());
                Debug.Log("No Need to download .. loading from streaming assets");
            }
            else
            {
                StartCoroutine(DownloadTextures());
                Debug.Log("Need to download....and saving at streaming assets");
            }
        }

        private IEnumerator loadCrossTex()
        {
            string filePath = Application.streamingAssetsPath + "/cross-icon.png";

            WWW file = new WWW(filePath);
            // Polls once per frame until the request finishes; the texture is only valid after
            // that.
            while (!file.isDone)
            {
                yield return null;
            }
            crossTex = file.texture;

        }


        private IEnumerator loadImageFromStreamingAssets()
        {
            string filePath = Application.streamingAssetsPath + "/" + crosspromotionPackagename + ".jpg";

            WWW file = new WWW(filePath);
            while (!file.isDone)
            {
                yield return null;
            }

            guiTexture = file.texture;

        }

        private IEnumerator DownloadTextures()
        {
            string url = "http://www.crosspromo.example/crosspromotions/" + crosspromotionPackagename + ".jpg";
            Debug.Log(url);
            // A small placeholder texture; LoadImageIntoTexture replaces its size and contents
            // with the downloaded image.
            Texture2D tex = new Texture2D(4, 4, TextureFormat.Alpha8, false);

            WWW www = new WWW(url);
            yield return www;
            // On an error guiTexture keeps its previous value, so the overlay can appear without a
            // promo image.
            if (www.error != null)
            {
                Debug.Log("Error .. " + www.error);
            }
            else
            {
                Debug.Log("Done.." + tex.texelSize);

                if (tex != null)
                {
                    www.LoadImageIntoTexture(tex);
                    guiTexture = tex;
                    // Saves the image so a later update with the same package loads it from disk.
                    saveImage(tex);
                }
            }
        }

        void saveImage(Texture2D tex)
        {
            // The image is written as PNG bytes under the file name that
            // checkIfImageisAlreadyDownloaded and loadImageFromStreamingAssets use.
            byte[] bytes = tex.EncodeToPNG();
            string filePath = Application.streamingAssetsPath + "/" + crosspromotionPackagename + ".jpg";
            Debug.Log(filePath);

           File.WriteAllBytes(filePath, bytes);

        }

        bool checkIfImageisAlreadyDownloaded()
        {
            string filePath = Application.streamingAssetsPath + "/" + crosspromotionPackagename + ".jpg";
            Debug.Log(filePath);
            if(File.Exists(filePath))
            {
                Debug.Log(true);
                return true;
            }
            else
            {
                Debug.Log( false);
                return false;
            }

        }

        /// <summary>
        /// Only logs. Showchartboost requests another cache on every call, so no retry is made
        /// here.
        /// </summary>
        void Chartboost_didFailToLoadInterstitial(CBLocation arg1, CBImpressionError arg2)
        {
            Debug.Log("Chartboost Not Loaded");
        }


        /// <summary>
        /// adTurn is shared by both modes. In mode 1 it cycles 1→AdMob, 2→StartApp,
        /// 3→Chartboost, then back to 1. The first call, with adTurn 0, goes to StartApp because
        /// 0 % 2 == 0. Mode 2 alternates StartApp and the cross-promotion overlay.
        /// </summary>
        public void ShowAdd()
        {
            // Mode 1 leaves adTurn at 1, 2 or 3, and mode 2 leaves it at 1 or 2, so a switch
            // between modes continues from the shared value. Any adstype other than 1, 2 or 3
            // shows nothing.
            switch (adstype)
            {
                case 1:

                    if (adTurn == 1)
                    {
                        Debug.Log("Admob");
                                            showAdmobInter();
                        adTurn++;
                    }
                    else if (adTurn % 2 == 0)
                    {
                        Debug.Log("unity");
                                            ShowstartApp();
                        adTurn++;
                    }

                    else if (adTurn % 3 == 0)
                    {
                        Debug.Log("Chartboost");
                                            Showchartboost();
                        adTurn = 1;
                    }

                    break;

                // From adTurn 0, which is even, the first mode-2 call shows the overlay and sets
                // adTurn to 1. The next call shows StartApp and sets it to 2.
                case 2:

                    if (adTurn % 2 == 1)
                    {
                        Debug.Log("Startapp");
                        ShowstartApp();
                        adTurn++;
                    }
                    else if (adTurn % 2 == 0)
                    {
                        Debug.Log("unity");
                                           ShowCross = true;
                        adTurn = 1;
                    }
                    break;

                // Shows the overlay on every call and leaves adTurn unchanged.
                case 3:
                    ShowCross = true;
                    break;

            }

        }

        /// <summary>
        /// Shows the overlay whatever the current mode is.
        /// </summary>
        public void showCrossPromotion()
        {
            ShowCross = true;
        }

        private ShowOptions options;
        private void ShowUnityInter()
        {
            
            Advertisement.Show(options);
        }

        /// <summary>
        /// Position in ShowAdd's rotation, shared by modes 1 and 2; it starts at 0.
        /// </summary>
        private int adTurn = 0;

        /// <summary>
        /// Only Failed falls back to AppLovin. Finished and Skipped just log.
        /// </summary>
        private void HandleUnityInterResult(ShowResult result)
        {
            switch (result)
            {
                case ShowResult.Finished:
                    Debug.Log("The ad was successfully shown.");
                    break;
                case ShowResult.Skipped:
                    Debug.Log("The ad was skipped before reaching the end.");
                    break;
                case ShowResult.Failed:
                    Showapplovin();
                    break;
            }
        }


        /// <summary>
        /// Shows the cached Chartboost ad or falls back to AppLovin. In both cases another ad is
        /// cached for the next turn.
        /// </summary>
        private void Showchartboost()
        {
            if (Chartboost.hasInterstitial(CBLocation.Default))
            {
                Chartboost.showInterstitial(CBLocation.Default);
                Chartboost.cacheInterstitial(CBLocation.Default);
            }
            else
            {
                Showapplovin();
                Chartboost.cacheInterstitial(CBLocation.Default);
            }
        }

        /// <summary>
        /// Shows a preloaded AppLovin interstitial, otherwise a StartApp ad. Both branches start a
        /// preload for the next call.
        /// </summary>
        private void Showapplovin()
        {
            if (AppLovin.HasPreloadedInterstitial())
            {
                AppLovin.ShowInterstitial();
                AppLovin.PreloadInterstitial();

            }

            else
            {
                AppLovin.PreloadInterstitial();
                ShowstartApp();
                Debug.Log("applovin Not Ready ");
               
            }

        }

        /// <summary>
        /// Shows the current StartApp ad and requests the next full-page ad.
        /// </summary>
        private void ShowstartApp()
        {
            StartAppWrapper.showAd(this);
            StartAppWrapper.loadAd(StartAppWrapper.AdMode.FULLPAGE, this);

        }

        /// <summary>
        /// Once an ad is shown, the next one is requested.
        /// </summary>
        public void adDisplayed()
        {
            StartAppWrapper.loadAd(this);
        }

        public void adHidden()
        {
        }

        public void adClicked()
        {
        }

        /// <summary>
        /// A failed StartApp load falls back to AppLovin.
        /// </summary>
        public void onFailedToReceiveAd()
        {
            Showapplovin();
            Debug.Log("start app failed to do");

        }

        public void onReceiveAd()
        {
        }

        private void showAdmobInter()
        {
            if (interstitial.IsLoaded())
            {
                interstitial.Show();
            }
            else
            {
                // Replaces the interstitial with a new object and shows it as soon as it loads, or
                // an AppLovin one if it fails. The handlers are attached to the new instance.
                loadAdmobInter();
                interstitial.OnAdLoaded += Interstitial_OnAdLoaded;
                interstitial.OnAdFailedToLoad += Interstitial_OnAdFailedToLoad;
            }
        }


        void Interstitial_OnAdFailedToLoad(object sender, AdFailedToLoadEventArgs e)
        {
            Showapplovin();
        }

        /// <summary>
        /// These handlers are attached only in showAdmobInter's else branch, so the preload started
        /// in Start never shows itself when it loads.
        /// </summary>
        void Interstitial_OnAdLoaded(object sender, EventArgs e)
        {

            interstitial.Show();
        }

        private void loadAdmobInter()
        {
            string interId = getValueFromXml("AdMobInterIDAndroid");
            // A fresh InterstitialAd on every call, once the old one is destroyed.
            if (interstitial != null)
                interstitial.Destroy();
            interstitial = new InterstitialAd(interId);

            // A default request with no extra targeting.
            AdRequest request = new AdRequest.Builder().Build();
            interstitial.LoadAd(request);
        }

        /// <summary>
        /// Loaded once in Awake and used for every ID lookup.
        /// </summary>
        XmlDocument xmlDoc;
        private void readXml()
        {
            // Throws if the AdIds text asset is missing or its contents are not valid XML.
            TextAsset textAsset = (TextAsset)Resources.Load("AdIds", typeof(TextAsset));
            xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(textAsset.text);
        }

        public string getValueFromXml(string reference)
        {
            // Finds the first element with this name at any depth; for example "UnityIDAndroid"
            // becomes "//UnityIDAndroid". If no element has that name the lookup is null, and
            // reading InnerText throws.
            XmlNode idNode = xmlDoc.SelectSingleNode("//" + reference);
            return idNode.InnerText;
        }


        private GoogleMobileAds.Api.BannerView bannerView;
        public void showBanner(AdPosition position)
        {

            string adId = getValueFromXml("AdMobBannerIDAndroid");
            // Each call destroys the old banner and builds a new one, which is only shown once its
            // load completes.
            if (bannerView != null)
                bannerView.Destroy();
            bannerView = new BannerView(adId, AdSize.Banner, position);
            AdRequest request = new AdRequest.Builder().Build();
            bannerView.LoadAd(request);
            bannerView.OnAdLoaded += BannerView_OnAdLoaded;
          }

        /// <summary>
        /// Shows the current banner once its load completes.
        /// </summary>
        private void BannerView_OnAdLoaded(object sender, EventArgs e)
        {
            bannerView.Show();
        }

        /// <summary>
        /// Hides the banner but keeps it. The next showBanner destroys it and builds a new one.
        /// </summary>
        public void Hidebanner()
        {
            if (bannerView != null)
            {
                bannerView.Hide();
            }
        }




        /// <summary>
        /// Tries Chartboost, then AppLovin's rewarded interstitial. If neither is ready, fail is
        /// reported at once; otherwise the result arrives later through the network callbacks.
        /// </summary>
        public void showRewardVideo()
        {
            if (Chartboost.hasRewardedVideo(CBLocation.Default))
            {
                Chartboost.showRewardedVideo(CBLocation.Default);

            }
            else
            {
                if (AppLovin.IsIncentInterstitialReady())
                {
                    AppLovin.ShowRewardedInterstitial();
                }
                else
                {
                    RewardedVideo(VideoResult.fail);
                }
            }
            
        }

        /// <summary>
        /// Matches the event text by substring. Only reward approval and hiding change anything,
        /// and hiding also starts loading the next rewarded ad.
        /// </summary>
        private void onAppLovinEventReceived(string ev)
        {
            if (ev.Contains("REWARDAPPROVEDINFO"))
            {
                RewardedVideo(VideoResult.success);
            }
            else if (ev.Contains("LOADEDREWARDED"))
            {

            }
            else if (ev.Contains("LOADREWARDEDFAILED"))
            {
             
            }
            else if (ev.Contains("HIDDENREWARDED"))
            {
                RewardedVideo(VideoResult.fail);
                AppLovin.LoadRewardedInterstitial();
            }
        }



        void OnGUI()
        {
            if (ShowCross)
            {
				// A square close button in the top-right corner with sides of Screen.width / 16.
				// For example, at 1280 pixels wide it sits at x 1200 and is 80 by 80.
				Rect closeRect = new Rect(Screen.width - Screen.width / 16, 0, Screen.width / 16, Screen.width / 16);
				if (GUI.Button(closeRect, crossTex))
				{
                    print("You clicked the button!");
                    ShowCross = false;

                }
					else if (GUI.Button(new Rect(0, 0, Screen.width, Screen.height), guiTexture))
                    {
                        print("You 2nd  button!");
                        ShowCross = false;
                        // The market scheme opens the Android store listing for the promoted
                        // package.
                        Application.OpenURL("market://details?id=" + crosspromotionPackagename);
					}
				// The promo image is drawn over the close button, so its icon is drawn again on top.
				GUI.DrawTexture(closeRect, crossTex);
            }
        }
    }
}
