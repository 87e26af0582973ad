/*
 * Runs the continue countdown shown after a crash. After a short delay a slider drains from 1 over
 * m_continueTime seconds, and running out counts as giving up. The ad button stops the timer and
 * plays a Unity rewarded ad; a fully watched ad continues the run, and any other result resigns.
 */
using System.Collections;
using System.Collections.Generic;
using GameAnalyticsSDK;
using UnityEngine;
using UnityEngine.UI;

public class ContinueScreenTest : MonoBehaviour
{

    public GameManager gameManager;

    AdAdapter adAdapter;

    public Slider slider;


    public float m_continueTime = 10f;
    public float m_delayAtStart = 1f;
    bool isInitializeEnable = true;
    void Awake()
    {
        adAdapter = FindObjectOfType<AdAdapter>();
    }

    void OnEnable()
    {
        // The first enable is not logged, so only later displays are counted.
        if (!isInitializeEnable)
        {
            Singleton<GoogleAnalytics>.Instance.p_googleAnalytics.LogEvent("ContinueVideoDisplay:", "ContinueVideoDisplay:", "ContinueVideoDisplay", 1);
        }

        isInitializeEnable = false;

        slider.value = 1;
        StartCoroutine("Timer");
    }

    void OnDisable()
    {
        StopCoroutine("Timer");
    }

    IEnumerator Timer()
    {
        yield return null;

        yield return new WaitForSeconds(m_delayAtStart);

        float t = 1;
        // Stops once t falls below the slider minimum; with minValue 0 and m_continueTime 10, that
        // takes about ten seconds.
        while (t >= slider.minValue)
        {
            t -= Time.deltaTime / m_continueTime;
            slider.value = t;
            yield return null;
        }
        CloseButtonClicked();
    }

    public void AdButtonClicked()
    {
        StopCoroutine("Timer");

        // The ad is marked as used only when AdAdapter also reports it available, but it is
        // requested either way.
        if (adAdapter.AreAdsReady())
        {
            adAdapter.UnityAdWillShow();
        }
        Singleton<UnityAdsManager>.Instance.ShowUnityAd(delegate (bool isUserWatchedWholeAd)
        {
            if (isUserWatchedWholeAd)
            {
                Singleton<GoogleAnalytics>.Instance.p_googleAnalytics.LogEvent("ContinueVideoWached:", "ContinueVideoWached:", "ContinueVideoWached", 1);

                gameManager.OnFullAdShowClick();
            }
            else
            {
                gameManager.Resignation();
            }
            // The ranking service reconnects after the ad, whatever its result.
            Singleton<RankingCloudAdapter>.Instance.p_rankingInstance.Disconnect();
            Singleton<RankingCloudAdapter>.Instance.p_rankingInstance.Login();

            adAdapter.UnityAdsWatched();
            CloseScreen();
        });

    }


    public void CloseButtonClicked()
    {
        gameManager.Resignation();
        CloseScreen();
    }

    void CloseScreen()
    {
        StopCoroutine("Timer");
    }

   

}
