/*
 * Decides when banner, interstitial and rewarded-continue ads appear, driven by game events. Awake
 * subscribes to GameManager state, escape and crash events and to RankingCloudAdapter events.
 * State changes show or hide the banner, a crash either offers a continue or ends the game, and
 * escape may show an ad before quitting. The ad work goes to an IAdEvents component and a
 * UnityAdsManager on the same GameObject. PlayerPrefs hold install, last-ad and last-quit times as
 * UTC ticks that gate interstitials, and a PadCount above zero skips interstitials and continue
 * offers.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using GameAnalyticsSDK;
using UnityEngine;
using UnityEngine.Advertisements;

public class AdAdapter : MonoBehaviour
{
    /// <summary>
    /// Raised with true when a loaded banner is shown and with false on hide; BannerLoaded also
    /// raises it with the requested visibility. Every call is null-checked, so having no
    /// subscribers is fine.
    /// </summary>
    static public Action<bool> OnBannerVisible;

    public float m_timeAfterGameInstalled;
    public float m_timeBetweenAds;
    public bool bannerAds = false;
    /// <summary>
    /// When true, both time gates read as zero, so IsTimeAllowShowFullAds passes as soon as any
    /// time has passed since install and since the last ad.
    /// </summary>
    [HideInInspector]
    public bool m_showAlways;
    /// <summary>
    /// Forces a continue offer on every crash without a pad, bypassing the readiness, score and
    /// crash-count checks.
    /// </summary>
    public bool m_alwaysResurrect;
    IAdEvents m_adsInterface;
    /// <summary>
    /// The visibility the game last asked for, kept so BannerLoaded can report it when a banner
    /// finishes loading later.
    /// </summary>
    private bool m_isBannerShallShown = false;
    /// <summary>
    /// Set when a resume triggers a forced interstitial; the next resume only clears it, so coming
    /// back from that ad does not start another one.
    /// </summary>
    public bool m_blockAdAfterPause = false;
    /// <summary>
    /// Counts crashes since the last continue offered below 70% of the record. It starts at 5 so
    /// the first eligible crash can qualify; after a reset to 0 it needs five more crashes.
    /// </summary>
    int m_gameCount = 5;


    UnityAdsManager m_unityAds;
    /// <summary>
    /// True once a rewarded ad is shown or watched; it blocks further continues and interstitials
    /// until the Init state resets it.
    /// </summary>
    bool m_unityAdsShown;
    PadController padController;
    /// <summary>
    /// Suppresses the forced interstitial on the next resume; set before activities or ads that
    /// pause the app, cleared on resume or when a run ends.
    /// </summary>
    bool p_blockBGAds { get; set; }

    private float TimeAfterGameInstalled
    {
        get
        {
            return m_showAlways ? 0f : m_timeAfterGameInstalled;
        }
    }

    private float TimeBetweenAds
    {
        get
        {
            return m_showAlways ? 0f : m_timeBetweenAds;
        }
    }

    private void Awake()
    {
        m_unityAds = GetComponent<UnityAdsManager>();
        m_adsInterface = GetComponent(typeof(IAdEvents)) as IAdEvents;
        padController = FindObjectOfType<PadController>();
        p_blockBGAds = false;

        // Stores the first-launch time once, as UTC ticks; the install grace period is measured
        // from it.
        if (!PlayerPrefs.HasKey("_adsFreeTime"))
        {
            PlayerPrefs.SetString("_adsFreeTime", DateTime.UtcNow.Ticks.ToString());
        }

        GameManager.OnGameStateChanged += delegate (GameManager.GameState state)
        {
            switch (state)
            {
                case GameManager.GameState.InMenus:
                        ShowBanner();
                    break;
                case GameManager.GameState.Dead:
                    // The banner appears 0.8 seconds after death through Invoke by method name, so
                    // renaming ShowBanner breaks this without a compile error.
                    Invoke("ShowBanner", 0.8f);
                    break;
                case GameManager.GameState.Paused:
                    ShowBanner();
                    break;
                case GameManager.GameState.Playing:
                    HideBanner();
                    break;
                case GameManager.GameState.NoAds:
                    HideBanner();
                    break;
                case GameManager.GameState.Init:
                    // Resetting here lets a new session offer a rewarded continue again.
                    m_unityAdsShown = false;
                    HideBanner();
                    GameObject.Find("GameManager").GetComponent<GameManager>().DoLoadAssets();
                    break;
            }
        };

        GameManager.OnEscapePressed += delegate
        {
            if (padController.PadCount() < 1)
            {
                ShowAdAndQuit();
            }
            else
            {
                Application.Quit();
            }
        };
        GameManager.OnCrash += delegate
        {
            float currentDistance = GameManager.CurrentDistance;
            float recordDistance = GameManager.RecordDistanceActualWorld;

            m_gameCount++;

            if (padController.PadCount() < 1)
            {
                // Offer a continue when forced, or when a rewarded ad is ready, none was used, and
                // the run is over 1000, or over 300 and either above 70% of the record or above
                // 30% with five counted crashes. Example: record 1000, distance 400, count 5
                // passes through the 30% branch.
                if (m_alwaysResurrect || (m_unityAds.p_isReady && !m_unityAdsShown && (isBigScore(currentDistance) || currentDistance > 300f && (currentDistance > recordDistance * 0.3f && m_gameCount >= 5 || currentDistance > recordDistance * 0.7f))))
                {
                    // Only a continue below 70% of the record restarts the crash count; in the
                    // example above, 400 < 700, so the count goes to 0.
                    if (currentDistance < recordDistance * 0.7f)
                    {
                        m_gameCount = 0;
                    }
                    GameManager.OnContinueChance();
                }
                else
                {
                    GameManager.OnGameOver();
                    p_blockBGAds = false;
                }
            }
            else
            {
                GameManager.OnGameOver();
                p_blockBGAds = false;
            }
        };
        // The ranking UI pauses the app, so the resume interstitial is blocked in advance.
        RankingCloudAdapter.OnGCActivityWillShow += delegate {
            p_blockBGAds = true;
        };
        // Banner and interstitial are first requested only once the ranking service signals
        // readiness.
        RankingCloudAdapter.OnReadyForAdRequest += delegate {
            RequestBanner();
            RequestInterstitial();
        };


        
    }

    bool isBigScore(float score)
    {
        if (score > 1000f)
        {
            return true;
        }

        return false;

    }

    public bool AreAdsReady()
    {
        return m_unityAds.p_isReady && !m_unityAdsShown && padController.PadCount() < 1;
    }

    public void UnityAdWillShow()
    {
        p_blockBGAds = m_unityAdsShown = true;
    }

    public void BlockBGAds()
    {
        p_blockBGAds = true;
    }


    public void UnityAdsWatched()
    {
        m_unityAdsShown = true;
    }

    /// <summary>
    /// On resume after the first half second, shows a forced interstitial if one is loaded and
    /// nothing blocked it, and returns early. The GooglePlayConnection bridge is skipped while
    /// m_blockAdAfterPause is set, including for the pause caused by that forced ad.
    /// </summary>
    private void OnApplicationPause (bool pause)
    {
        Debug.LogWarning("TRUE PAUSE "+pause+"::"+p_blockBGAds+" :: "+ m_unityAdsShown);

        Singleton<RankingCloudAdapter>.Instance.gameObject.SendMessage("Bridge_OnApplicationPause", pause);
        if (!pause && m_blockAdAfterPause)
        {
            m_blockAdAfterPause = false;
        }
        else if (!pause && Time.time > 0.5f && !p_blockBGAds && m_adsInterface != null && m_adsInterface.IsFullScreenAdLoaded())
        {
            m_blockAdAfterPause = true;
            ShowForceAd();
            return;
        }
        if (!pause) p_blockBGAds = false;
        if (!m_blockAdAfterPause)
            GooglePlayConnection.Bridge_OnApplicationPause(pause);
        Debug.LogWarning ("APPLICATION PAUSE:" + pause + " : " + m_blockAdAfterPause);
    }

    /// <summary>
    /// Records the wish to show even when no banner is loaded; listeners hear true only when a
    /// loaded banner is actually shown.
    /// </summary>
    public void ShowBanner()
    {
        if (bannerAds)
        {
            m_isBannerShallShown = true;
            if (m_adsInterface.IsBannerLoaded())
            {
                if (OnBannerVisible != null)
                    OnBannerVisible(true);
                m_adsInterface.ShowBannerAd();
            }
        }
    }

    public void HideBanner()
    {
        if (bannerAds)
        {
            m_isBannerShallShown = false;
            m_adsInterface.HideBannerAd();

            if (OnBannerVisible != null)
                OnBannerVisible(false);
        }
    }

    /// <summary>
    /// Bypasses the time gates but still requires no pad, no used rewarded ad and a loaded
    /// interstitial.
    /// </summary>
    private void ShowForceAd ()
    {

        ShowInterstitial(true);
    }


    IEnumerator RequestCor(Action requestFunc,float delay)
    {
        int i = 0;// ждем пару кадров 
        while (i < 10)
        {
            yield return null;
            i++;
        }

        yield return new WaitForSeconds(delay);
        requestFunc();
    }

    public void RequestInterstitial()
    {

        if (padController.PadCount() > 0)
        {
            return;
        }
        if (!m_adsInterface.IsFullScreenAdLoaded())
        {
            m_adsInterface.RequestInterstitial();
        }
    }

    /// <summary>
    /// Shows an exit ad unless the last quit stamp, written by AdMobObject's Quit coroutine, is 20
    /// seconds old or less. Example: a stamp 15 seconds old quits at once without an ad.
    /// </summary>
    void ShowAdAndQuit()
    {

        if (!PlayerPrefs.HasKey("_lastQuitTime"))
        {
            m_adsInterface.ShowAdAndQuit();
        }
        else
        {
            long lastTimeTicksLeave = long.Parse(PlayerPrefs.GetString("_lastQuitTime", "0"));
            TimeSpan timeLastAdShow = new TimeSpan(DateTime.UtcNow.Ticks - lastTimeTicksLeave);
            if (timeLastAdShow.TotalSeconds > 20)
            {
                m_adsInterface.ShowAdAndQuit();
            }
            else
            {
                Application.Quit();
            }
        }
    }

    public void RequestBanner()
    {
        if (!m_adsInterface.IsBannerLoaded())
        {
            m_adsInterface.RequestBanner();
        }
    }

    /// <summary>
    /// A missing _adsShownTime parses as 0, which makes the time since the last ad huge, so only
    /// the install gate matters. Example: installed 100 s ago, grace 60 s, spacing 30 s, no ad yet:
    /// true.
    /// </summary>
    public bool IsTimeAllowShowFullAds()
    {
        long installAppTimeTicks = long.Parse(PlayerPrefs.GetString("_adsFreeTime", "0"));
        long lastAdShowTimeTicks = long.Parse(PlayerPrefs.GetString("_adsShownTime", "0"));

        TimeSpan timeAfterInstall = new TimeSpan(DateTime.UtcNow.Ticks - installAppTimeTicks);
        TimeSpan timeLastAdShow = new TimeSpan(DateTime.UtcNow.Ticks - lastAdShowTimeTicks);

        return (timeAfterInstall.TotalSeconds > TimeAfterGameInstalled && timeLastAdShow.TotalSeconds > TimeBetweenAds);
    }

    /// <summary>
    /// Stamps _adsShownTime just before showing, so the spacing gate counts from display. Returns
    /// true only when an interstitial was actually shown.
    /// </summary>
    public bool ShowInterstitial(bool force)
    {
        if (padController.PadCount() > 0)
        {
            return false;
        }
        if (IsTimeAllowShowFullAds() || force)
        {
            if (!m_unityAdsShown)
            {

                if (m_adsInterface.IsFullScreenAdLoaded())
                {

                    PlayerPrefs.SetString("_adsShownTime", DateTime.UtcNow.Ticks.ToString());
                    m_adsInterface.ShowFullscreenAd();
                    return true;
                }
                else
                {
                    print("Interstitial is not ready yet.");
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Called by name through SendMessage from the backend; a banner that loads while it should be
    /// hidden is hidden at once.
    /// </summary>
    public void BannerLoaded()
    {
        if (!m_isBannerShallShown)
        {
            HideBanner();
        }
        if (OnBannerVisible != null)
            OnBannerVisible(m_isBannerShallShown);
    }

    /// <summary>
    /// Called through SendMessage after an interstitial closes; during Init it also starts asset
    /// loading, as the Init state handler does.
    /// </summary>
    public void AdsClosedCallback()
    {
        if (GameManager.CurrentState == GameManager.GameState.Init)
        {
            RequestInterstitial();
            GameObject.Find("GameManager").GetComponent<GameManager>().DoLoadAssets();
        }
        else
        {
            RequestInterstitial();
        }
    }
}
