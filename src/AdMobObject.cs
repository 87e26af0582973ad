/*
 * Wraps Google Mobile Ads banner and interstitial objects behind IAdEvents. SDK handlers may run
 * outside Unity's main loop, so they only set volatile flags; Update then does the Unity work.
 * That work is destroying a closed interstitial, retrying failed loads after 60 seconds, notifying
 * AdAdapter by SendMessage, or quitting. Every request destroys and rebuilds its ad object with
 * fresh handler subscriptions. InitSdk must run before the first request, because the ad unit ids
 * come from it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GoogleMobileAds.Api;
using UnityEngine;


public class AdMobObject : MonoBehaviour, IAdEvents
{
    /// <summary>
    /// Set by the banner load callback and cleared on failure or whenever a new banner object is
    /// built; AdAdapter reads it through IsBannerLoaded.
    /// </summary>
    volatile bool m_bannerLoaded;
    InterstitialAd m_interstitial;
    BannerView m_bannerView;

    /// <summary>
    /// Set once an exit is under way; a later interstitial close then quits the app instead of
    /// requesting another ad, and repeat exit calls do nothing.
    /// </summary>
    public volatile bool m_applicationQuitting;
    volatile bool m_performCloseIntersistial;
    volatile bool m_performRerequestBanner;
    volatile bool m_performRerequestInter;
    volatile bool m_performQuit;
    volatile bool m_performAdClicked;
    volatile bool m_performBannerLoaded;

    string AD_BANNER_ID;
    string AD_INTERSISTIAL_ID;

    /// <summary>
    /// True between the interstitial's opened and closed callbacks.
    /// </summary>
    volatile bool m_adsIsShownNow;

    bool m_blockQuit;

    /// <summary>
    /// True only while an interstitial is on screen and InitSdk enabled quit blocking.
    /// </summary>
    public bool p_isAdBlockQuit
    {
        get
        {
            return m_blockQuit && m_adsIsShownNow;
        }
    }


    /// <summary>
    /// Only one pending flag is handled per frame, in this priority order; any others stay set and
    /// wait for later frames.
    /// </summary>
    private void Update()
    {
        if (m_performCloseIntersistial)
        {
            // Handlers are detached before Destroy so none stay attached to the released object;
            // the field is nulled so IsFullScreenAdLoaded reads false.
            if (m_interstitial != null)
            {
                m_interstitial.AdLoaded -= HandleInterstitialLoaded;
                m_interstitial.AdFailedToLoad -= HandleInterstitialFailedToLoad;
                m_interstitial.AdOpened -= HandleInterstitialOpened;
                m_interstitial.AdClosing -= HandleInterstitialClosing;
                m_interstitial.AdClosed -= HandleInterstitialClosed;
                m_interstitial.AdLeftApplication -= HandleInterstitialLeftApplication;

                m_interstitial.Destroy();
                m_interstitial = null;
            }
            m_performCloseIntersistial = false;
            // Reaches AdAdapter, which shares this GameObject (it finds this backend with
            // GetComponent) and requests the next interstitial.
            SendMessage("AdsClosedCallback");
        }
        else if (m_performRerequestBanner)
        {
            m_performRerequestBanner = false;
            // Failed loads are retried after 60 seconds through Invoke by method name.
            Invoke("RequestBanner", 60);
        }
        else if (m_performRerequestInter)
        {
            m_performRerequestInter = false;
            Invoke("RequestInterstitial", 60);
        }
        else if (m_performBannerLoaded)
        {
            m_performBannerLoaded = false;
            SendMessage("BannerLoaded");
        }
        else if (m_performAdClicked)
        {
            m_performAdClicked = false;
        }
        else if (m_performQuit)
        {
            m_performQuit = false;
            StartCoroutine(Quit());
        }
    }

    /// <summary>
    /// Waits at least 0.3 seconds of unscaled time, so it also works when timeScale is zero. It
    /// then stamps the quit time that AdAdapter checks for its 20-second exit-ad rule.
    /// </summary>
    IEnumerator Quit()
    {
        float t = 0;
        while (t <= 1)
        {
            t += Time.unscaledDeltaTime / 0.3f;
            yield return null;
        }
        PlayerPrefs.SetString("_lastQuitTime", DateTime.UtcNow.Ticks.ToString());
        Application.Quit();
    }


    /// <summary>
    /// Only stores settings; the ids are read when the next ad object is built.
    /// </summary>
    public void InitSdk(string bannerId, string intersistialId, bool blockQuit)
    {

        m_blockQuit = blockQuit;
        AD_BANNER_ID = bannerId;
        AD_INTERSISTIAL_ID = intersistialId;

    }

    public bool IsFullScreenAdLoaded()
    {
        return m_interstitial != null && m_interstitial.IsLoaded();
    }

    public bool IsBannerLoaded()
    {
        return m_bannerLoaded;
    }




    public void ShowBannerAd()
    {
        if (m_bannerView != null)
            m_bannerView.Show();
    }

    public void HideBannerAd()
    {
        if (m_bannerView != null)
            m_bannerView.Hide();
    }


    /// <summary>
    /// Rebuilding the banner resets m_bannerLoaded until the new AdLoaded callback fires.
    /// </summary>
    public void RequestBanner()
    {
        InitBannerObject();
        m_bannerView.LoadAd(CreateAdRequest());
    }

    public void RequestInterstitial()
    {
        InitInterstitialObject();

        m_interstitial.LoadAd(CreateAdRequest());
    }

    /// <summary>
    /// Assumes an interstitial exists; the callers shown check IsFullScreenAdLoaded first.
    /// </summary>
    public void ShowFullscreenAd()
    {
        m_interstitial.Show();
    }

    /// <summary>
    /// Runs once. With an ad loaded it shows the ad and the closed callback quits through
    /// m_performQuit; otherwise it quits at once.
    /// </summary>
    public void ShowAdAndQuit()
    {

        if (!m_applicationQuitting)
        {
            if (IsFullScreenAdLoaded())
            {
                ShowFullscreenAd();
            }
            else
            {
                Application.Quit();
            }
            m_applicationQuitting = true;
        }
    }





    /// <summary>
    /// The old interstitial is unsubscribed and destroyed before a fresh one is built with the
    /// stored id and subscribed to all six events.
    /// </summary>
    void InitInterstitialObject()
    {
        if (m_interstitial != null)
        {
            m_interstitial.AdLoaded -= HandleInterstitialLoaded;
            m_interstitial.AdFailedToLoad -= HandleInterstitialFailedToLoad;
            m_interstitial.AdOpened -= HandleInterstitialOpened;
            m_interstitial.AdClosing -= HandleInterstitialClosing;
            m_interstitial.AdClosed -= HandleInterstitialClosed;
            m_interstitial.AdLeftApplication -= HandleInterstitialLeftApplication;

            m_interstitial.Destroy();
        }

        m_interstitial = new InterstitialAd(AD_INTERSISTIAL_ID);

        this.m_interstitial.AdLoaded += HandleInterstitialLoaded;
        this.m_interstitial.AdFailedToLoad += HandleInterstitialFailedToLoad;
        this.m_interstitial.AdOpened += HandleInterstitialOpened;
        this.m_interstitial.AdClosing += this.HandleInterstitialClosing;
        this.m_interstitial.AdClosed += this.HandleInterstitialClosed;
        this.m_interstitial.AdLeftApplication += this.HandleInterstitialLeftApplication;

    }

    void InitBannerObject()
    {
        if (m_bannerView != null)
        {
            m_bannerView.AdLoaded -= HandleAdLoaded;
            m_bannerView.AdFailedToLoad -= HandleAdFailedToLoad;
            m_bannerView.AdOpened -= HandleAdOpened;
            m_bannerView.AdClosing -= HandleAdClosing;
            m_bannerView.AdClosed -= HandleAdClosed;
            m_bannerView.AdLeftApplication -= HandleAdLeftApplication;

            m_bannerView.Destroy();
        }
        // Create a smart banner at the top of the screen.
        m_bannerView = new BannerView(AD_BANNER_ID, AdSize.SmartBanner, AdPosition.Top);
        // Called when an ad request has successfully loaded.
        m_bannerView.AdLoaded += HandleAdLoaded;
        // Called when an ad request failed to load.
        m_bannerView.AdFailedToLoad += HandleAdFailedToLoad;
        // Called when an ad is clicked.
        m_bannerView.AdOpened += HandleAdOpened;
        m_bannerView.AdClosing += HandleAdClosing;
        // Called when the user returned from the app after an ad click.
        m_bannerView.AdClosed += HandleAdClosed;
        // Called when the ad click caused the user to leave the application.
        m_bannerView.AdLeftApplication += HandleAdLeftApplication;

        m_bannerLoaded = false;
    }

    // Returns a default ad request.
    AdRequest CreateAdRequest()
    {
        return new AdRequest.Builder().Build();
    }

    /// <summary>
    /// Releases the native banner and interstitial when this component is destroyed.
    /// </summary>
    private void OnDestroy()
    {
        if (m_bannerView != null)
            m_bannerView.Destroy();
        if (m_interstitial != null)
            m_interstitial.Destroy();

        m_bannerView = null;
        m_interstitial = null;
    }

    #region Interstitial callback handlers

    public void HandleInterstitialLoaded(object sender, EventArgs args)
    {
        print("HandleInterstitialLoaded event received.");
    }

    public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        print("HandleInterstitialFailedToLoad event received with message: " + args.Message);
        // Only flags the retry; Update schedules it from the main loop.
        m_performRerequestInter = true;
    }

    public void HandleInterstitialOpened(object sender, EventArgs args)
    {
        print("HandleInterstitialOpened event received");
        m_adsIsShownNow = true;
    }

    void HandleInterstitialClosing(object sender, EventArgs args)
    {
        print("HandleInterstitialClosing event received");
    }

    /// <summary>
    /// Either cleans up for the next ad or finishes an exit that ShowAdAndQuit started.
    /// </summary>
    public void HandleInterstitialClosed(object sender, EventArgs args)
    {
        print("HandleInterstitialClosed event received");
        if (!m_applicationQuitting)
        {
            m_performCloseIntersistial = true;
        }
        else
        {
            m_performQuit = true;
        }
        m_adsIsShownNow = false;
    }

    public void HandleInterstitialLeftApplication(object sender, EventArgs args)
    {
        m_performAdClicked = true;


        print("HandleInterstitialLeftApplication event received");
    }

    #endregion

    #region Banner callback handlers

    public void HandleAdLoaded(object sender, EventArgs args)
    {
        print("HandleAdLoaded event received.");
        // The loaded state is readable at once, while the notification to AdAdapter waits for
        // Update.
        m_bannerLoaded = true;
        m_performBannerLoaded = true;
    }

    public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        print("HandleFailedToReceiveAd event received with message: " + args.Message);
        m_bannerLoaded = false;
        m_performRerequestBanner = true;
    }

    public void HandleAdOpened(object sender, EventArgs args)
    {
        print("HandleAdOpened event received");
    }

    void HandleAdClosing(object sender, EventArgs args)
    {
        print("HandleAdClosing event received");
    }

    public void HandleAdClosed(object sender, EventArgs args)
    {
        print("HandleAdClosed event received");
    }

    public void HandleAdLeftApplication(object sender, EventArgs args)
    {
        print("HandleAdLeftApplication event received");
    }

    #endregion
}
