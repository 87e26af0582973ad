/*
 * Runs a free-coin gift panel. Once the reboot timer finishes counting, it logs a display event,
 * unlocks its button and starts rotating its graphics. A click shows a Unity ad, and a fully
 * watched ad grants coinReward through FreeGiftButton and hides the panel. Disabling the panel
 * tells the timer to choose a new time, passing whether the gift was taken.
 */
using UnityEngine;
using UnityEngine.UI;

public class GiftForWachingAd : IsReadyAble
{
    [SerializeField]
    private int coinReward;

    [SerializeField]
    private AdAdapter adAdapter;

    [SerializeField]
    private ButtonOnceClickedTimeActivator playButton;

    private TimeFromReboot timeFromReboot;
    private Button button;
    private MyParticles myParticles;
    /// <summary>
    /// This flag is set once the gift has been offered and its button unlocked, not when coins are
    /// paid; it stops Update from logging again.
    /// </summary>
    private bool rewarded;
    private bool takenGift;
    private GraphicObjectsRotator graphicObjectsRotator;
    private RewardInfo rewardInfo;
    private RestartMenu restartMenu;

    private bool isFirstOnEnable = true;

    private void Awake()
    {
        graphicObjectsRotator = GetComponent<GraphicObjectsRotator>();
        timeFromReboot = GetComponent<TimeFromReboot>();
        myParticles = FindObjectOfType<MyParticles>();
        rewardInfo = FindObjectOfType<RewardInfo>();
        button = GetComponentInChildren<Button>();

        restartMenu = FindObjectOfType<RestartMenu>();
    }

    private void OnEnable()
    {
        takenGift = false;
        button.enabled = false;
        rewarded = false;
        // The first enable schedules the play button only when the gift is ready; every later
        // enable does so, after 1.3 seconds.
        if (!isFirstOnEnable || IsReady())
            playButton.InvokeButtonAfterTime(1.3f);
        isFirstOnEnable = false;
    }

    private void Update()
    {
        if (timeFromReboot.IsCountingDone && !rewarded)
        {
            Singleton<GoogleAnalytics>.Instance.p_googleAnalytics.LogEvent("FreeGiftDisplay:", "FreeGiftDisplay:", "FreeGiftDisplay", 1);
            
            button.enabled = true;
            rewarded = true;

            if(graphicObjectsRotator)
                graphicObjectsRotator.StartRotation();
        }
    }

    private void OnDisable()
    {
        if (graphicObjectsRotator)
        {
            graphicObjectsRotator.StopRotation();
            graphicObjectsRotator.Reset();
        }

        if (rewarded)
        {
            if (takenGift)
                timeFromReboot.ChooseNewTime(true);
            else
                timeFromReboot.ChooseNewTime(false);
        }
    }

    void reward()
    {
        Singleton<GoogleAnalytics>.Instance.p_googleAnalytics.LogEvent("FreeGiftWached:", "FreeGiftWached:", "FreeGiftWached", 1);
        FreeGiftButton.Instance.GivePrize(coinReward);
        button.enabled = false;
        // takenGift must be set before deactivating, because SetActive(false) runs OnDisable at
        // once, and OnDisable reads it.
        takenGift = true;
        gameObject.SetActive(false);
    }

    public void AdButtonClicked()
    {
        if (adAdapter.AreAdsReady())
            adAdapter.UnityAdWillShow();

        // The callback runs whether or not the ad was finished, so the ranking re-login and the
        // watched notice happen in both cases.
        Singleton<UnityAdsManager>.Instance.ShowUnityAd((isUserWatchedWholeAd) => 
        {
            if (isUserWatchedWholeAd)
            {
                reward();
            }

            Singleton<RankingCloudAdapter>.Instance.p_rankingInstance.Disconnect(); // form of refreshing data :/
            Singleton<RankingCloudAdapter>.Instance.p_rankingInstance.Login();

            adAdapter.UnityAdsWatched();
        });
    }

    public override bool IsReady()
    {
        return adAdapter.AreAdsReady() && timeFromReboot.IsReady();
    }

    public override bool CouldBeShow()
    {
        return false;
    }
}
