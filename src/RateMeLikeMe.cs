/*
 * Decides when to show a rate prompt after a run, keeping the install time, the last show time and
 * a show count in PlayerPrefs, and asks GameManager to open the menu.
 */
using UnityEngine;
using System;

public class RateMeLikeMe : Singleton<RateMeLikeMe>
{
    public float m_minimumScores; //Do not show while the player has not reached minimum scores
    [HideInInspector]
    public bool m_showAlways = false;
    public bool IShowRateMe = false;
    PadController padController;

    void Awake()
    {
        base.Awake();
        padController = FindObjectOfType<PadController>();
        IShowRateMe = false;

        // Written only once, so the first launch's UTC tick count is kept.
        if (!PlayerPrefs.HasKey("_installTime"))
        {
            PlayerPrefs.SetString("_installTime", DateTime.UtcNow.Ticks.ToString());
        }

    }

    /// <summary>
    /// With m_showAlways off, all must hold: over 86,400 seconds since the last show, fewer than 3
    /// shows, distance above m_minimumScores, a new record and more than 30 sessions; for example
    /// distance 500 with m_minimumScores 400 on the 31st session passes.
    /// </summary>
    public bool IsRateMeTime(int distance, bool isNewRecord)
    {

        long currentTicks = DateTime.UtcNow.Ticks;
        long installTime = long.Parse(PlayerPrefs.GetString("_installTime", "0"));
        TimeSpan sinceInstall = new TimeSpan(currentTicks - installTime);
        long secondsPerHour = 3600;
        long secondsPerDay = secondsPerHour * 24;
        // A missing key gives 0 ticks, so a prompt never shown counts as shown long ago and passes
        // the one-day check.
        long lastTimeMeShowed = long.Parse(PlayerPrefs.GetString("_rateMeLastTime", "0"));
        TimeSpan sinceShowedRateMe = new TimeSpan(currentTicks - lastTimeMeShowed);
        long lastAdsTime = long.Parse(PlayerPrefs.GetString("_adsShownTime", "0"));
        TimeSpan sinceAdsTime = new TimeSpan(currentTicks - lastAdsTime);
        //do not show after game over if showed rate-me just moments ago, or that not the minimum scores
        return m_showAlways || 
            (sinceShowedRateMe.TotalSeconds > secondsPerDay
            && PlayerPrefs.GetInt("_ratedShowTimes", 0) < 3 
            && m_minimumScores < distance 
            && isNewRecord
            && PlayerPrefs.GetInt("TotalSessionTimes") > 30);
    }

    public void TryShowRateMePopup(int scores, bool isNewRecord)
    {
        if (IsRateMeTime(scores, isNewRecord))
        {
            PlayerPrefs.SetInt("_ratedShowTimes", PlayerPrefs.GetInt("_ratedShowTimes", 0) + 1);
            PlayerPrefs.SetString("_rateMeLastTime", DateTime.UtcNow.Ticks.ToString());
            IShowRateMe = true;
            GameObject.Find("/GameManager").GetComponent<GameManager>().OnShowRateMeMenu();
        }
        
    }


    #region GUI Button events

    public void OnRateMeButtonClicked()
    {
        // 9999 keeps the count at or above 3, so IsRateMeTime fails unless m_showAlways is set.
        PlayerPrefs.SetInt("_ratedShowTimes", 9999);
    }

    public void OnLikeMeClicked()
    {
        PlayerPrefs.SetInt("_likedShowTimes", 9999);
        Application.OpenURL("http://www.facebook.com/telrenex");
    }

    #endregion
}
