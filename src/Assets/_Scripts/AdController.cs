/*
 * Runs the game's ads across Chartboost, AppLovin, Unity Ads and AdMob from one persistent object
 * that other code reaches through SharedInstance. Awake starts Unity Ads and Start sets up
 * AppLovin, then two seconds later CacheEverything preloads the Chartboost, AppLovin and AdMob
 * interstitials. ShowBestFullscreenAd tries the networks in a fixed order. Each Show method that
 * cannot show an ad starts a new cache or load, so a later call can succeed. Chartboost and
 * AppLovin report through callbacks that mostly just write to the log, and the banner's wanted
 * visibility is kept in canShowBanner so that a banner finishing its load later still obeys the
 * latest show or hide call.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

using GoogleMobileAds.Api;
using ChartboostSDK;

/// <summary>Manages the advertising for the game (Chartboost, AdMob, AppLovin, UnityAds)</summary>
public class AdController : MonoBehaviour
{
    // constants
    private const string Admob_iOS_Banner_ID = "YOUR_ADMOB_IOS_BANNER_ID";
    private const string Admob_iOS_Interstitial_ID = "YOUR_ADMOB_IOS_INTERSTITIAL_ID";
    private const string Admob_Android_Banner_ID = "YOUR_ADMOB_ANDROID_BANNER_ID";
    private const string Admob_Android_Interstitial_ID = "YOUR_ADMOB_ANDROID_INTERSTITIAL_ID";

    private const string Unity_Ads_iOS_GAME_ID = "YOUR_UNITY_ADS_IOS_GAME_ID";
    private const string Unity_Ads_Android_GAME_ID = "YOUR_UNITY_ADS_ANDROID_GAME_ID";
    private const string Unity_Ads_VIDEO_PLACEMENT_ID = "defaultZone";

    /// <summary>
    /// Set by ShowAdmobBanner and cleared by HideAdmobBanner. HandleBannerAdLoaded reads it because
    /// the banner can finish loading after either call.
    /// </summary>
    private bool canShowBanner; // for allowing ad to show after the ad gets loaded
    private const AdPosition bannerPosition = AdPosition.Top;

    /// <summary>
    /// Optional UI text that AddLog appends each message to. If it is left unassigned, only the
    /// console log is used.
    /// </summary>
    public Text logText;

    // Singleton 
    private static AdController sharedInstance;

    // Variables
    private InterstitialAd admobInterstitialAd;
    private BannerView admobBannerView; 

    /// <summary>
    /// When true, AddLog also writes each message to the Unity console.
    /// </summary>
    public bool InternalLoggingEnabled = true;
    public bool ExternalLoggingEnabled = true;

    private string AppLovin_SDK_KEY = "YOUR_APPLOVIN_SDK_KEY";

    void Awake() 
    {
        sharedInstance = this;

        // Kept across scene loads so that the event subscriptions, cached ads and banner survive
        // scene changes.
        DontDestroyOnLoad(gameObject);

        // Unity Ads
        InitUnityAds();
    }

    void Start() 
    {
        // AppLovin
        AppLovin.SetSdkKey(AppLovin_SDK_KEY);
        AppLovin.InitializeSdk();
        // Registers this object by name as the receiver of AppLovin events.
        // onAppLovinEventReceived handles those event strings.
        AppLovin.SetUnityAdListener(gameObject.name);

        // Cache things with a small delay
        Invoke("CacheEverything", 2);
    }

    /// <summary>
    /// Subscribes to Chartboost's static events. OnDisable removes the same handlers, so a disabled
    /// or destroyed controller is not called back and re-enabling it does not add duplicate
    /// handlers.
    /// </summary>
    void OnEnable() 
    {
        // Listen to all impression-related events
        Chartboost.didFailToLoadInterstitial += didFailToLoadInterstitial;
        Chartboost.didCacheInterstitial += didCacheInterstitial;
        Chartboost.didDisplayInterstitial += didDisplayInterstitial;
        Chartboost.didFailToLoadMoreApps += didFailToLoadMoreApps;
        Chartboost.didCacheMoreApps += didCacheMoreApps;
        Chartboost.didFailToLoadRewardedVideo += didFailToLoadRewardedVideo;
        Chartboost.didCacheRewardedVideo += didCacheRewardedVideo;
        Chartboost.didCompleteRewardedVideo += didCompleteRewardedVideo;
    }

    void OnDisable() 
    {
        Chartboost.didFailToLoadInterstitial -= didFailToLoadInterstitial;
        Chartboost.didCacheInterstitial -= didCacheInterstitial;
        Chartboost.didDisplayInterstitial -= didDisplayInterstitial;
        Chartboost.didFailToLoadMoreApps -= didFailToLoadMoreApps;
        Chartboost.didCacheMoreApps -= didCacheMoreApps;
        Chartboost.didFailToLoadRewardedVideo -= didFailToLoadRewardedVideo;
        Chartboost.didCacheRewardedVideo -= didCacheRewardedVideo;
        Chartboost.didCompleteRewardedVideo -= didCompleteRewardedVideo;
    }

    /// <summary>
    /// Releases the AdMob interstitial and banner, which are created lazily and may still be null
    /// here.
    /// </summary>
    void OnDestroy()
    {
        if (admobInterstitialAd != null)
            admobInterstitialAd.Destroy();

        if (admobBannerView != null)
            admobBannerView.Destroy();
    }

    /// <summary>
    /// Preloads each network's ad only when none is cached, so repeated calls do not send duplicate
    /// requests. It is called by name through Invoke in Start, so renaming it breaks that call.
    /// </summary>
    private void CacheEverything()
    {
        if (!Chartboost.hasMoreApps(CBLocation.Default))   // if there isn't a more apps page cached
            Chartboost.cacheMoreApps(CBLocation.Default);  // cache the more apps

        if (!Chartboost.hasInterstitial(CBLocation.Default))   // if there isn't an interstitial cached
            Chartboost.cacheInterstitial(CBLocation.Default);  // cache the interstitial

        if (!AppLovin.HasPreloadedInterstitial())   // if there isn't an app lovin cached
            AppLovin.PreloadInterstitial();  // cache the app lovin

        // An AdMob interstitial that exists but has not loaded is replaced by a new object and
        // request rather than reloaded.
        if (admobInterstitialAd == null || !admobInterstitialAd.IsLoaded())
            RequestAdmobInterstitial();

        Chartboost.setShouldDisplayLoadingViewForMoreApps(true);
    }

    /// <summary>Shared instance getter</summary>
    public static AdController SharedInstance() 
    {
        return sharedInstance;
    }

    #region Chartboost callbacks
    void didDisplayInterstitial(CBLocation location) 
    {
        AddLog("CB didDisplayInterstitial: " + location);
    }

    void didFailToLoadInterstitial(CBLocation location, CBImpressionError error) 
    {
        AddLog(string.Format("CB didFailToLoadInterstitial: {0} at location {1}", error, location));
    }

    void didCacheInterstitial(CBLocation location) 
    {
        AddLog("CB didCacheInterstitial: " + location);
    }

    void didFailToLoadMoreApps(CBLocation location, CBImpressionError error) 
    {
        AddLog(string.Format("CB didFailToLoadMoreApps: {0} at location: {1}",error, location));
    }

    void didCacheMoreApps(CBLocation location) 
    {
        AddLog(string.Format("CB didCacheMoreApps at location: {0}", location));
    }

    void didFailToLoadRewardedVideo(CBLocation location, CBImpressionError error) 
    {
        AddLog(string.Format("CB didFailToLoadRewardedVideo: {0} at location {1}", error, location));
    }
    void didCacheRewardedVideo(CBLocation location) 
    {
        AddLog("CB didCacheRewardedVideo: " + location);
    }

    void didCompleteRewardedVideo(CBLocation location, int reward) 
    {
        AddLog(string.Format("CB didCompleteRewardedVideo: reward {0} at location {1}",reward, location));
    }
    #endregion

    #region AppLovin callbacks
    /// <summary>
    /// Handles AppLovin event strings with two independent chains, so one string can trigger one
    /// interstitial action and one rewarded action. Most cases match with Contains, but the
    /// interstitial load failure needs the exact string. When an interstitial or rewarded ad is
    /// hidden, the next one starts loading right away.
    /// </summary>
    void onAppLovinEventReceived(string ev) 
    {
        if (ev.Contains("DISPLAYEDINTER")) 
            AddLog("AppLovin Shown");
        else if (ev.Contains("HIDDENINTER")) 
            AppLovin.PreloadInterstitial();
        else if (ev.Contains("LOADEDINTER")) 
            AddLog("AppLovin interstitial ad was successfully loaded");
        else if (ev.Equals("LOADINTERFAILED")) 
            AddLog("AppLovin interstitial ad failed to load.");


        if (ev.Contains("REWARDAPPROVEDINFO"))
            AddLog("didCompleteRewardedVideo");
        else if (ev.Contains("LOADEDREWARDED")) 
            AddLog("AppLovin didCacheRewardedVideo: ");
        else if (ev.Contains("LOADREWARDEDFAILED")) 
            AddLog("AppLovin didFailToLoadRewardedVideo");
        else if (ev.Contains("HIDDENREWARDED")) 
            AppLovin.LoadRewardedInterstitial();
    }
    #endregion

    /// <summary>Writes the texts to all log canvas widgets</summary>
    /// <param name="text">Text.</param>
    private void AddLog(string text) 
    {
        // Appends rather than replaces, so the on-screen text collects every message for the life
        // of the object.
        if (logText != null) 
        {
            logText.text += text + "\n";
        }

        if (ExternalLoggingEnabled) 
        {
        }
        
        if (InternalLoggingEnabled)
            Debug.Log(text);
    }

    #region Public Calls

    /// <summary>
    /// Tries Chartboost, then AppLovin, then Unity Ads, then AdMob, and stops at the first that
    /// returns true. Each network passed over has already begun caching. For example, with no
    /// Chartboost interstitial cached but an AppLovin one preloaded, Chartboost starts caching and
    /// AppLovin is shown. If all four return false, nothing is shown.
    /// </summary>
    public void ShowBestFullscreenAd() 
    {
        if (ShowChartboostFullscreenAd())
            return;

        if (ShowAppLovinFullScreenAd())
            return;

        if (ShowUnityAd())
            return;

        if (ShowAdmobFullscreenAd())
            return;
    }

    /// <summary>Shows a Chartboost interstitial ad at the default location</summary>
    public bool ShowChartboostFullscreenAd() 
    {
        if (Chartboost.hasInterstitial(CBLocation.Default))
        {
            Chartboost.showInterstitial(CBLocation.Default);
            return true;
        } 
        else
        {
            Chartboost.cacheInterstitial(CBLocation.Default); // if chartboost has no The Interstitial, then cache the interstitial
            return false;
        }
    }

    public bool ShowAdmobFullscreenAd() 
    {
        // With no interstitial object yet, one is created and its load begun, and nothing is shown
        // on this call.
        if(admobInterstitialAd == null) 
        {
            RequestAdmobInterstitial();
            return false;
        }

        if(admobInterstitialAd.IsLoaded())
        {
            admobInterstitialAd.Show();
            return true;
        }
        else 
        {
            // The existing object is reloaded with a fresh request. Its load handlers were already
            // attached in RequestAdmobInterstitial.
            AdRequest request = new AdRequest.Builder().Build();

            admobInterstitialAd.LoadAd(request);

            return false;
        }
    }

    /// <summary>Shows a Chartboost more apps page at the default location</summary>
    public bool ShowChartboostMoreApps() 
    {
        if (Chartboost.hasMoreApps(CBLocation.Default)) 
        {
            Chartboost.showMoreApps(CBLocation.Default);
            return true;
        } 
        else 
        {
            Chartboost.cacheMoreApps(CBLocation.Default); // if chartboost has no more apps page, then cache it
            return false;
        }
    }

    /// <summary>Shows an App Lovin interstitial ad</summary>
    public bool ShowAppLovinFullScreenAd() 
    {
        if (AppLovin.HasPreloadedInterstitial())
        {
            AppLovin.ShowInterstitial();
            return true;
        } 
        else 
        {
            AppLovin.PreloadInterstitial();
            return false;
        }
    }

    /// <summary>
    /// Returns false only while Unity Ads is uninitialized, after starting initialization. Once
    /// initialized it reports true whether or not the placement was ready and shown, so
    /// ShowBestFullscreenAd reaches AdMob only before initialization.
    /// </summary>
    public bool ShowUnityAd()
    {
        if (!Advertisement.isInitialized)
        {
            InitUnityAds();
            return false;
        }

        if (Advertisement.IsReady(Unity_Ads_VIDEO_PLACEMENT_ID)) 
        {
            ShowOptions options = new ShowOptions();
            // The show result only feeds the log in HandleShowResult, and no reward is granted
            // from it.
            options.resultCallback = HandleShowResult;

            Advertisement.Show(Unity_Ads_VIDEO_PLACEMENT_ID, options);
        }

        return true;
    }

    /// <summary>
    /// The flag is set before the banner exists so that HandleBannerAdLoaded shows a new banner
    /// once it loads. An existing banner is shown at once, even if its load has not finished.
    /// </summary>
    public void ShowAdmobBanner() 
    {
        canShowBanner = true;

        if(admobBannerView == null)
        {
            RequestBanner(bannerPosition);
            return;
        }

        admobBannerView.Show();
    }

    public void HideAdmobBanner() 
    {
        // Clearing the flag also makes a banner that is still loading end up hidden when its load
        // completes.
        canShowBanner = false;

        if(admobBannerView != null)
            admobBannerView.Hide();
    }

    #endregion

    #region LOAD ADMOB ADS

    private void RequestBanner(AdPosition position)
    {
        // On platforms other than Android and iOS, this literal is passed as the ad unit id.
        string adId = "unexpected_platform";

        if (Application.platform == RuntimePlatform.Android)
        {
            adId = Admob_Android_Banner_ID;
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            adId = Admob_iOS_Banner_ID;
        }

        admobBannerView = new BannerView(adId, AdSize.SmartBanner, position);

        // Handlers are attached before LoadAd, so they are in place whenever the load finishes.
        admobBannerView.AdLoaded += HandleBannerAdLoaded;
        admobBannerView.AdFailedToLoad += HandleBannerAdFailedToLoad;

        AdRequest request = new AdRequest.Builder().Build();

        admobBannerView.LoadAd(request);
    }

    /// <summary>
    /// Applies the latest canShowBanner once the banner has loaded. For example, calling
    /// ShowAdmobBanner and then HideAdmobBanner before the load ends leaves the banner hidden.
    /// </summary>
    public void HandleBannerAdLoaded(object sender, EventArgs args)
    {
        if (admobBannerView != null) 
        {
            if(canShowBanner)
                admobBannerView.Show();
            else
                admobBannerView.Hide();
        }

        AddLog("Admob Banner HandleAdLoaded event received.");
    }

    public void HandleBannerAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        AddLog("Admob Banner Failed to load: " + args.Message);
    }

    private void RequestAdmobInterstitial()
    {
        string adId = "unexpected_platform";

        if (Application.platform == RuntimePlatform.Android)
        {
            adId = Admob_Android_Interstitial_ID;
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            adId = Admob_iOS_Interstitial_ID;
        }

        // Each call makes a new InterstitialAd and replaces the field. ShowAdmobFullscreenAd and
        // CacheEverything rely on this to get a loadable ad.
        admobInterstitialAd = new InterstitialAd(adId);

        admobInterstitialAd.AdLoaded += HandleInterstitialAdLoaded;
        admobInterstitialAd.AdFailedToLoad += HandleInterstitialAdFailedToLoad;

        AdRequest request = new AdRequest.Builder().Build();

        admobInterstitialAd.LoadAd(request);
    }

    public void HandleInterstitialAdLoaded(object sender, EventArgs args)
    {
        AddLog("Admob Interstitial HandleAdLoaded event received.");
    }

    public void HandleInterstitialAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        AddLog("Admob Interstitial Failed to load: " + args.Message);
    }
        


    #endregion

    #region UnityAds

    /// <summary>
    /// Chooses the game id by runtime platform, like the AdMob requests, and initializes only where
    /// Advertisement.isSupported. Otherwise it logs, Advertisement stays uninitialized, and
    /// ShowUnityAd keeps returning false and retrying.
    /// </summary>
    private void InitUnityAds()
    {
        string gameID = "unexpected_platform";

        if (Application.platform == RuntimePlatform.Android)
        {
            gameID = Unity_Ads_Android_GAME_ID;
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            gameID = Unity_Ads_iOS_GAME_ID;
        }

        if (Advertisement.isSupported)
        {
            Advertisement.Initialize(gameID);
        } 
        else 
        {
            AddLog("Unity Ads Platform not supported");
        }

    }


    /// <summary>
    /// Only logs the outcome of a Unity Ads show, and no state changes on any result.
    /// </summary>
    private void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                AddLog("Unity Ad was successfully shown.");
                break;
            case ShowResult.Skipped:
                AddLog("Unity Ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                AddLog("Unity Ad failed to be shown.");
                break;
        }
    }

    #endregion
}
