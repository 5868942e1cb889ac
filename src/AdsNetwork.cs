/*
 * Sets up several ad SDKs when the component starts and gives other scripts static calls that show
 * one non-rewarded ad from a priority list, or a rewarded video. Start initializes Unity Ads,
 * loads an AdMob banner and interstitial, initializes StartApp and requests its interstitial,
 * hooks Chartboost's rewarded-video completion and caches its ads, then configures AdColony.
 * Static fields hold the banner, the AdMob interstitial and a StartApp ready flag, so the static
 * show and banner calls expect Start to have run first. A finished Unity Ads or Chartboost
 * rewarded video raises IncentiveAdReward, which UI scripts subscribe to for coin rewards. A
 * non-zero "RemoveAds" preference stops the banner, the StartApp splash and the non-rewarded ads.
 */
using GoogleMobileAds.Api;
using System;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class AdsNetwork : MonoBehaviour
{
    public delegate void AdReward();
    /// <summary>
    /// Raised once for each finished Unity Ads rewarded video or completed Chartboost rewarded
    /// video; the null checks before raising it cover the case where no script is subscribed.
    /// </summary>
    public static event AdReward IncentiveAdReward;

    /// <summary>
    /// Stays null when "RemoveAds" is non-zero, because LoadAdmobBanner then skips creating it.
    /// </summary>
    private static BannerView bannerView;

    private static StartappAdEventListener startappAdEventListener = new StartappAdEventListener();
    /// <summary>
    /// Set true only by the listener when StartApp delivers an ad, and cleared each time a StartApp
    /// ad is shown. This is how ShowNonIncentiveAd knows a StartApp interstitial is ready.
    /// </summary>
    private static bool isStartappInterstitialLoaded = false;

    /// <summary>
    /// Replaced by a new object after every close, so a reference held elsewhere would go stale.
    /// </summary>
    private static InterstitialAd admobInterstitial;

    /// <summary>
    /// onFailedToReceiveAd does nothing, so after a failed load the flag stays false and StartApp
    /// is skipped in every priority list.
    /// </summary>
    public class StartappAdEventListener : StartApp.StartAppWrapper.AdEventListener
    {
        public void onReceiveAd()
        {
            isStartappInterstitialLoaded = true;
        }

        public void onFailedToReceiveAd()
        {
        }
    }

    /// <summary>
    /// StartApp is initialized before its interstitial is requested, and the Chartboost reward
    /// handler is attached before any rewarded video is cached.
    /// </summary>
    private void Start()
    {
        InitializeUnityAdvertisement();

        LoadAdmobBanner();
        LoadAdmobInterstitial();

        InitializeStartappSDK();
        LoadStartappInterstitial();

        SetupChartboostDelegate();
        CacheChartboostInterstitial();
        CacheChartboostRewardedVideo();

        ConfigureAdcolony();
    }

    /// <summary>
    /// Unity calls OnGUI at least once per frame, so the splash request is repeated for as long as
    /// this object is active and "RemoveAds" is 0.
    /// </summary>
    private void OnGUI()
    {
        ShowStartappSplash();
    }

    private void InitializeUnityAdvertisement()
    {
        // The second argument turns test mode off, and initialization is skipped on platforms
        // Unity Ads does not support.
        if (Advertisement.isSupported)
        {
            Advertisement.Initialize(UserPreferences.unityGameId, false);
        }
    }

    private void LoadAdmobBanner()
    {
        // The preference defaults to 0, so the banner loads unless a non-zero "RemoveAds" value
        // has been stored.
        if (PlayerPrefs.GetInt("RemoveAds", 0) == 0)
        {
            bannerView = new BannerView(UserPreferences.admobBannerId, AdSize.SmartBanner, AdPosition.Top);
            AdRequest request = new AdRequest.Builder().Build();
            bannerView.LoadAd(request);
        }
    }

    public static void ShowAdmobBanner()
    {
        bannerView.Show();
    }

    public static void HideAdmobBanner()
    {
        bannerView.Hide();
    }

    public static void DestroyAdmobBanner()
    {
        bannerView.Destroy();
    }

    private void LoadAdmobInterstitial()
    {
        admobInterstitial = new InterstitialAd(UserPreferences.admobInterstitialId);
        AdRequest request = new AdRequest.Builder().Build();
        admobInterstitial.LoadAd(request);

        // A fresh InterstitialAd is created for every load, so the close handler is attached to
        // the new object and reloads after each close, once the closed one is destroyed.
        admobInterstitial.OnAdClosed += HandleAdmobInterstitialOnAdClosed;
    }

    /// <summary>
    /// The handler is detached before Destroy, so the closed object keeps no reference to this
    /// component. The reload then builds a new interstitial with its own handler.
    /// </summary>
    private void HandleAdmobInterstitialOnAdClosed(object sender, EventArgs args)
    {
        admobInterstitial.OnAdClosed -= HandleAdmobInterstitialOnAdClosed;
        admobInterstitial.Destroy();
        LoadAdmobInterstitial();
    }

    private void InitializeStartappSDK()
    {
        StartApp.StartAppWrapper.init();
    }

    private void LoadStartappBanner()
    {
        if (PlayerPrefs.GetInt("RemoveAds", 0) == 0)
        {
            StartApp.StartAppWrapper.addBanner(StartApp.StartAppWrapper.BannerType.AUTOMATIC, StartApp.StartAppWrapper.BannerPosition.TOP);
        }
    }

    public static void RemoveStartappBanner()
    {
        StartApp.StartAppWrapper.removeBanner();
    }

    private void ShowStartappSplash()
    {
        if (PlayerPrefs.GetInt("RemoveAds", 0) == 0)
        {
            StartApp.StartAppWrapper.showSplash();
        }
    }

    private static void LoadStartappInterstitial()
    {
        StartApp.StartAppWrapper.loadAd(startappAdEventListener);
    }

    private void SetupChartboostDelegate()
    {
        // The event is static, so removing before adding keeps exactly one subscription even if
        // Start runs again on a later instance. Without this a completed video would raise the
        // reward several times.
        ChartboostSDK.Chartboost.didCompleteRewardedVideo -= HandleChartboostVideoReward;
        ChartboostSDK.Chartboost.didCompleteRewardedVideo += HandleChartboostVideoReward;
    }

    private void CacheChartboostInterstitial()
    {
        ChartboostSDK.Chartboost.cacheInterstitial(ChartboostSDK.CBLocation.HomeScreen);
    }

    private void CacheChartboostRewardedVideo()
    {
        ChartboostSDK.Chartboost.cacheRewardedVideo(ChartboostSDK.CBLocation.HomeScreen);
    }

    private void ConfigureAdcolony()
    {
        AdColony.Configure("version:1.0,store:google", UserPreferences.adcolonyAppId, new string[] { UserPreferences.adcolonyZoneId });
        // The handler is assigned with "=" rather than added, so it replaces any handler assigned
        // before.
        AdColony.OnVideoFinished = HandleAdcolonyVideoReward;
    }

    /// <summary>
    /// The priority string picks the network tried first. The rest follow in the fixed order unity,
    /// admob, startapp, chartboost, adcolony, skipping the one already tried. Each bool turns one
    /// network on or off, and the first that is on and has an ad ready is shown, so at most one ad
    /// appears. For example, ("startapp", true, false, true, true, true) tries StartApp, then
    /// Unity, skips AdMob, then tries Chartboost and AdColony. An unknown priority string, or a
    /// non-zero "RemoveAds", shows nothing.
    /// </summary>
    public static void ShowNonIncentiveAd(string priority, bool unity, bool admob, bool startapp, bool chartboost, bool adcolony)
    {
        if (PlayerPrefs.GetInt("RemoveAds", 0) == 0)
        {
            if (priority.Equals("unity"))
            {
                if (unity && Advertisement.IsReady())
                {
                    Advertisement.Show();
                }
                else if (admob && admobInterstitial.IsLoaded())
                {
                    admobInterstitial.Show();
                }
                else if (startapp && isStartappInterstitialLoaded)
                {
                    // After a StartApp ad is shown, the flag is cleared and a new ad requested, so
                    // StartApp counts as ready again only once the listener reports the next ad.
                    StartApp.StartAppWrapper.showAd();
                    isStartappInterstitialLoaded = false;

                    LoadStartappInterstitial();
                }
                else if (chartboost && ChartboostSDK.Chartboost.hasInterstitial(ChartboostSDK.CBLocation.HomeScreen))
                {
                    ChartboostSDK.Chartboost.showInterstitial(ChartboostSDK.CBLocation.HomeScreen);
                }
                else if (adcolony && AdColony.IsVideoAvailable(UserPreferences.adcolonyZoneId))
                {
                    AdColony.ShowVideoAd(UserPreferences.adcolonyZoneId);
                }
            }
            else if (priority.Equals("admob"))
            {
                if (admob && admobInterstitial.IsLoaded())
                {
                    admobInterstitial.Show();
                }
                else if (unity && Advertisement.IsReady())
                {
                    Advertisement.Show();
                }
                else if (startapp && isStartappInterstitialLoaded)
                {
                    StartApp.StartAppWrapper.showAd();
                    isStartappInterstitialLoaded = false;

                    LoadStartappInterstitial();
                }
                else if (chartboost && ChartboostSDK.Chartboost.hasInterstitial(ChartboostSDK.CBLocation.HomeScreen))
                {
                    ChartboostSDK.Chartboost.showInterstitial(ChartboostSDK.CBLocation.HomeScreen);
                }
                else if (adcolony && AdColony.IsVideoAvailable(UserPreferences.adcolonyZoneId))
                {
                    AdColony.ShowVideoAd(UserPreferences.adcolonyZoneId);
                }
            }
            else if (priority.Equals("startapp"))
            {
                if (startapp && isStartappInterstitialLoaded)
                {
                    StartApp.StartAppWrapper.showAd();
                    isStartappInterstitialLoaded = false;

                    LoadStartappInterstitial();
                }
                else if (unity && Advertisement.IsReady())
                {
                    Advertisement.Show();
                }
                else if (admob && admobInterstitial.IsLoaded())
                {
                    admobInterstitial.Show();
                }
                else if (chartboost && ChartboostSDK.Chartboost.hasInterstitial(ChartboostSDK.CBLocation.HomeScreen))
                {
                    ChartboostSDK.Chartboost.showInterstitial(ChartboostSDK.CBLocation.HomeScreen);
                }
                else if (adcolony && AdColony.IsVideoAvailable(UserPreferences.adcolonyZoneId))
                {
                    AdColony.ShowVideoAd(UserPreferences.adcolonyZoneId);
                }
            }
            else if (priority.Equals("chartboost"))
            {
                if (chartboost && ChartboostSDK.Chartboost.hasInterstitial(ChartboostSDK.CBLocation.HomeScreen))
                {
                    ChartboostSDK.Chartboost.showInterstitial(ChartboostSDK.CBLocation.HomeScreen);
                }
                else if (unity && Advertisement.IsReady())
                {
                    Advertisement.Show();
                }
                else if (admob && admobInterstitial.IsLoaded())
                {
                    admobInterstitial.Show();
                }
                else if (startapp && isStartappInterstitialLoaded)
                {
                    StartApp.StartAppWrapper.showAd();
                    isStartappInterstitialLoaded = false;

                    LoadStartappInterstitial();
                }
                else if (adcolony && AdColony.IsVideoAvailable(UserPreferences.adcolonyZoneId))
                {
                    AdColony.ShowVideoAd(UserPreferences.adcolonyZoneId);
                }
            }
            else if (priority.Equals("adcolony"))
            {
                if (adcolony && AdColony.IsVideoAvailable(UserPreferences.adcolonyZoneId))
                {
                    AdColony.ShowVideoAd(UserPreferences.adcolonyZoneId);
                }
                else if (unity && Advertisement.IsReady())
                {
                    Advertisement.Show();
                }
                else if (admob && admobInterstitial.IsLoaded())
                {
                    admobInterstitial.Show();
                }
                else if (startapp && isStartappInterstitialLoaded)
                {
                    StartApp.StartAppWrapper.showAd();
                    isStartappInterstitialLoaded = false;

                    LoadStartappInterstitial();
                }
                else if (chartboost && ChartboostSDK.Chartboost.hasInterstitial(ChartboostSDK.CBLocation.HomeScreen))
                {
                    ChartboostSDK.Chartboost.showInterstitial(ChartboostSDK.CBLocation.HomeScreen);
                }
            }
        }
    }

    /// <summary>
    /// Only "unity" and "chartboost" are handled, each falling back to the other, and any other
    /// string shows nothing. "RemoveAds" is not checked here, and the reward arrives later through
    /// the SDK callbacks rather than from this call.
    /// </summary>
    public static void ShowIncentiveAd(string priority)
    {
        if (priority.Equals("unity"))
        {
            if (Advertisement.IsReady("rewardedVideo"))
            {
                // Unity Ads reports the outcome through this callback, which decides whether the
                // reward is raised.
                ShowOptions options = new ShowOptions
                {
                    resultCallback = HandleUnityAdvertisementReward
                };

                Advertisement.Show("rewardedVideo", options);
            }
            else if (ChartboostSDK.Chartboost.hasRewardedVideo(ChartboostSDK.CBLocation.HomeScreen))
            {
                ChartboostSDK.Chartboost.showRewardedVideo(ChartboostSDK.CBLocation.HomeScreen);
            }
        }
        else if (priority.Equals("chartboost"))
        {
            if (ChartboostSDK.Chartboost.hasRewardedVideo(ChartboostSDK.CBLocation.HomeScreen))
            {
                ChartboostSDK.Chartboost.showRewardedVideo(ChartboostSDK.CBLocation.HomeScreen);
            }
            else if (Advertisement.IsReady("rewardedVideo"))
            {
                ShowOptions options = new ShowOptions
                {
                    resultCallback = HandleUnityAdvertisementReward
                };

                Advertisement.Show("rewardedVideo", options);
            }
        }
    }

    /// <summary>
    /// Only a Finished result raises the reward, so skipped or failed videos give nothing.
    /// </summary>
    private static void HandleUnityAdvertisementReward(ShowResult showResult)
    {
        switch (showResult)
        {
            case ShowResult.Finished:
                if (IncentiveAdReward != null)
                {
                    IncentiveAdReward();
                }

                break;
        }
    }

    /// <summary>
    /// The location and reward amount Chartboost passes are ignored, so every completed Chartboost
    /// rewarded video raises the same event.
    /// </summary>
    private static void HandleChartboostVideoReward(ChartboostSDK.CBLocation location, int reward)
    {
        if (IncentiveAdReward != null)
        {
            IncentiveAdReward();
        }
    }

    private void HandleAdcolonyVideoReward(bool ad_was_shown)
    {
    }
}
