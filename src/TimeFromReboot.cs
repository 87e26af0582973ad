/*
 * Counts down to the next free gift from a target UTC time kept in PlayerPrefs, so the wait
 * survives restarts. ChooseNewTime stores a new random target. checkTime compares that target with
 * the clock and loads the remaining span, which Update then lowers each frame until less than a
 * second is left, setting IsCountingDone. IsReady and resuming the app resync from the stored time
 * and refresh the child Text as mm:ss or h:mm:ss.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class TimeFromReboot : MonoBehaviour
{
    #region Constants

    private const string TIME_FROOM_REBOOT = "TimeFromReboot";

    #endregion

    #region Inspector Variables

    /// <summary>
    /// Appended to both PlayerPrefs keys in Awake, so several instances keep separate saved times.
    /// </summary>
    [SerializeField]
    private string uniqeName;

    [Header("In Minutes")]
    [SerializeField]
    private float minTimeToCountWhenApply;
    [SerializeField]
    private float maxTimeToCountWhenApply;

    [SerializeField]
    private float minTimeToCountWhenSkip;
    [SerializeField]
    private float maxTimeToCountWhenSkip;

    #endregion

    #region Non-Inspector Variables

    private Text timeText;

    private bool counting;
    private TimeSpan timeSpan;

    private bool isInitialized;
    private bool paused;
    private bool isDone;

    private float minTime;
    private float maxTime;

    private string TIME_TO_WAIT = "TimeToWait";
    private string NEXT_FREE_GIFT_TIME = "NextFreeGiftTime";

    #endregion

    #region Properties

    private DateTime timeFromLastReboot
    {
        get
        {
            return DateTime.UtcNow;
        }
    }

    public bool IsCountingDone
    {
        get
        {
            return this.isDone;
        }
    }

    #region private

    /// <summary>
    /// On first read it saves now plus minTime minutes; the time is stored as DateTime text and
    /// parsed back on every read.
    /// </summary>
    private DateTime nextFreeGiftTime
    {
        get
        {
            if(!PlayerPrefs.HasKey(NEXT_FREE_GIFT_TIME))
            {
                PlayerPrefs.SetString(NEXT_FREE_GIFT_TIME, this.timeFromLastReboot.AddMinutes((this.minTime)).ToString());
            }
            return DateTime.Parse(PlayerPrefs.GetString(NEXT_FREE_GIFT_TIME, this.timeFromLastReboot.AddMinutes((this.minTime)).ToString()));
        }
        set
        {
            PlayerPrefs.SetString(NEXT_FREE_GIFT_TIME, value.ToString());
        }
    }

    private float timeToWait
    {
        get
        {
            if(!PlayerPrefs.HasKey(TIME_TO_WAIT))
            {
                PlayerPrefs.SetFloat(TIME_TO_WAIT, this.GetInMiliseconds(this.minTime));
            }
            return PlayerPrefs.GetFloat(TIME_TO_WAIT, this.GetInMiliseconds(this.minTime));
        }
        set
        {
            PlayerPrefs.SetFloat(TIME_TO_WAIT, value);
        }
    }

    #endregion

    #endregion

    #region Unity GameLoop

    private void Awake()
    {
        // This is the default delay for a first run before any time was chosen; for example, apply
        // 30 and skip 10 give 10 minutes.
        this.minTime = Mathf.Min(this.minTimeToCountWhenApply, this.minTimeToCountWhenSkip);
        this.maxTime = Mathf.Min(this.maxTimeToCountWhenApply, this.maxTimeToCountWhenSkip);

        // The keys must get their suffix here, before any property reads PlayerPrefs.
        this.NEXT_FREE_GIFT_TIME += this.uniqeName;
        this.TIME_TO_WAIT += this.uniqeName;
        this.timeText = GetComponentInChildren<Text>();
    }

    private void Start()
    {
        this.isInitialized = true;
    }

    private void Update()
    {
        if (this.counting)
        {
            this.counterTick();
            // Seconds are truncated, so counting ends once less than one second remains.
            if ((int)this.timeSpan.TotalSeconds == 0)
            {
                this.counting = false;
                this.isDone = true;
            }
        }
    }

    private void OnApplicationPause(bool pause)
    {
        // Frames stop while the app is paused, so on resume the remaining span is rebuilt from the
        // clock rather than from the per-frame countdown.
        if (!pause && this.paused)
        {
            this.checkTime();
            this.setTimeText(this.timeSpan.ToString());
        }

        this.paused = pause;
    }

    #endregion

    #region Methods

    public void ChooseNewTime(bool wasApplied)
    {
        var min = 0f;
        if(wasApplied)
        {
            min = UnityEngine.Random.Range(this.minTimeToCountWhenApply, this.maxTimeToCountWhenApply);
        }
        else
        {
            min = UnityEngine.Random.Range(this.minTimeToCountWhenSkip, this.maxTimeToCountWhenSkip);
        }

        // A zero draw, for example when both bounds are zero, leaves the saved time and the
        // counting state unchanged.
        if (!Mathf.Approximately(min, 0))
        {
            this.nextFreeGiftTime = this.timeFromLastReboot.AddMinutes(min);
            this.timeSpan = TimeSpan.FromMinutes(min);
            // Stored in milliseconds: 45 minutes gives 2,700,000.
            this.timeToWait = this.GetInMiliseconds(min);

            this.isDone = false;
            this.counting = true;
        }
    }

    public TimeSpan TimeToNextGift()
    {
        this.checkTime();
        return this.timeSpan;
    }

    private void checkTime()
    {
        this.isInitialized = true;
        // Once the target has passed, the display reads 00:00 and counting stops. Otherwise the
        // remaining span restarts the Update countdown, and the text is left to callers or the
        // next tick.
        if (this.timeFromLastReboot >= this.nextFreeGiftTime)
        {
            this.setTimeText(TimeSpan.FromMinutes(0).ToString());
            this.timeSpan = TimeSpan.FromMilliseconds(0);
            this.isDone = true;
            this.counting = false;
        }
        else
        {
            var time = this.nextFreeGiftTime.Subtract(this.timeFromLastReboot);
            this.timeSpan = time;
            this.counting = true;
            this.isDone = false;
        }
    }

    private void counterTick()
    {
        this.timeSpan = this.timeSpan.Subtract(TimeSpan.FromMilliseconds(Time.deltaTime * 1000));
        // Removes the millisecond component before formatting.
        var time = this.timeSpan - TimeSpan.FromMilliseconds(this.timeSpan.Milliseconds);
        this.setTimeText(time.ToString());
    }

	private float GetInMiliseconds(float inMinutes)
	{
		// Converts minutes to milliseconds; for example, 2 minutes gives 120000.
		return (inMinutes * 60) * 1000;
	}

    #endregion

    public bool IsReady()
    {
        this.checkTime();
        this.setTimeText(this.timeSpan.ToString());
        return this.isDone;
    }

    //"00:00:00.0000000"

    private void setTimeText( string time)
    {
        if (this.timeText)
        {
            this.timeText.text = time;

            // With TimeSpan text such as 00:12:34, the hour digits are checked: 01:12:34 shows
            // 1:12:34 and 10:12:34 shows 10:12:34, while 00:12:34 shows only 12:34.
            var shouldCut = time[0] > '0' || time[1] > '0';

            string cutedResult = null;
            if(shouldCut)
            {
                cutedResult = time.Substring(0, time.IndexOf(':') + 6).TrimStart('0');
            }
            else
            {
                cutedResult = time.Substring(3, 5);
            }
          
            this.timeText.text = cutedResult;
        }
    }
}
