/*
 * Offers static access to one scene instance that handles powerup collection and the credit
 * multiplier. Collecting a powerup plays a sound, counts pickups in a row for the pitch coroutine,
 * applies the effect and pulses the plane colour. SetCreditMultiplier raises the multiplier up to
 * 6 and restarts a countdown. The countdown's length comes from GetMultiplier, which scales a
 * definition's min–max range through the UpgradeToMultiplierAdapter. Awake must run before any
 * static call, and SetAdapter must run before GetMultiplier.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// Class handling powerups being collected and managing timers on 
/// powerups lifetime.
/// </summary>
public class PowerupManager : MonoBehaviour
{
    [SerializeField]
    private List<PowerUpMultiplierDefinition> powerupDefinitionList;

    private float creditMultiplier = 1f;
    private float sharpTurnMultiplier = 1f;
    private float upgradedDoubleCreditTime = 1f;
    /// <summary>
    /// Set to the full countdown length on each SetCreditMultiplier; actualTimerMultiplier holds
    /// the time that remains.
    /// </summary>
    public float maxTimerMultiplier = 0.1f;


    const float POWER_UP_TIMER = 5f;

    List<Pickup> pickUpList;

    UpgradeToMultiplierAdapter upgradeToMultiplierAdapter;
    private float doubleCreditBoostTimer;
    private bool doubleCreditTimerStarted;

    private PlanePulseOnPickup planePulseOnPickup;
    static public int collectedBonusesInRow;
    private float collectingTimer;
    public float actualTimerMultiplier;

    /// <summary>
    /// The last instance to run Awake wins, and the static methods use it without null checks.
    /// </summary>
    static PowerupManager instance = null;
    
    void Awake()
    {
        instance = this;
        planePulseOnPickup = GameObject.FindObjectOfType<PlanePulseOnPickup>();
        createPickupList();
    }

    void createPickupList()
    {
        pickUpList = new List<Pickup>();

        // Only definitions flagged IsPickup go into the list that GetPickUpList returns.
        foreach(PowerUpMultiplierDefinition definition in powerupDefinitionList)
        {
            if(definition.IsPickup == true)
            {
                pickUpList.Add(definition);
            }
        }
    }

    public static void SetAdapter(UpgradeToMultiplierAdapter adapter)
    {
        instance.upgradeToMultiplierAdapter = adapter;
    }

    /// <summary>
    /// Applies a powerup effect to the player.
    /// </summary>
    /// <param name="powerup">The collected powerup</param>
    public static void OnPowerupCollected(Powerup powerup)
    {
        instance.ApplyPowerup(powerup);
    }

    private void ApplyPowerup(Powerup powerup)
    {
        SoundManager.PlayPickupSfx(0);
        collectedBonusesInRow++;
        // Restarting the 2-second window keeps a run of quick pickups counting. Stopping the
        // coroutine by name before starting it keeps only one copy running.
        collectingTimer = 0;
        StopCoroutine("changePitch");
        StartCoroutine("changePitch");

        powerup.ApplyPowerup();

        planePulseOnPickup.PulseToColor(powerup.planePulseColor);
    }

    public static void ResetAll()
    {
        instance.creditMultiplier = 1f;
        instance.doubleCreditBoostTimer = 0f;
        instance.doubleCreditTimerStarted = false;
    }

    public static void SetCreditMultiplier()
    {
        // Each call adds 1, taking the multiplier 1→2→…→6, and the achievement unlocks on reaching
        // 6. Calls made at 6 only refresh the timer.
        if (instance.creditMultiplier < 6f)
        {
            instance.creditMultiplier++;
            if (instance.creditMultiplier == 6f)
                MultiplierAchievement();
        }

        // Example: an upgrade multiplier of 1.5 gives a countdown of 5 × 1.5 = 7.5 seconds.
        instance.doubleCreditBoostTimer = POWER_UP_TIMER * GetMultiplier(UpgradeEnum.Multiplier);
        instance.actualTimerMultiplier = instance.doubleCreditBoostTimer;
        instance.maxTimerMultiplier = instance.doubleCreditBoostTimer;


        instance.doubleCreditTimerStarted = true;

        instance.StopCoroutine("startCountingDownCreditMultiplier");
        instance.StartCoroutine("startCountingDownCreditMultiplier");
    }

    static private void MultiplierAchievement()
    {
        Singleton<RankingCloudAdapter>.Instance.p_rankingInstance.AchievementUnlock(Achievements.achievement_booster_frenzy);
    }

    public static float GetCreditMultiplier()
    {
        return instance.creditMultiplier;
    }

    public static float GetMultiplier(UpgradeEnum type)
    {
        // List.Find returns null when no definition has this type, so reading MinValue would then
        // throw.
        PowerUpMultiplierDefinition definition = instance.powerupDefinitionList.Find(x => x.Type == type);
        float minValue = definition.MinValue;
        float maxValue = definition.MaxValue;

        return instance.upgradeToMultiplierAdapter.GetValue(type, minValue, maxValue);
    }

    public static float GetSharpTurnMultiplier()
    {
        return instance.sharpTurnMultiplier;
    }

    public static List<Pickup> GetPickUpList()
    {
        return instance.pickUpList;
    }

    IEnumerator changePitch()
    {
        // Runs while a streak exists. More than 2 seconds with no new pickup ends the streak and
        // resets the pickup pitch.
        while (collectedBonusesInRow > 0)
        {
            collectingTimer += Time.deltaTime;
            if (collectingTimer > 2f)
            {
                collectingTimer = 0;
                collectedBonusesInRow = 0;
                SoundManager.ResetPickupAudioPitch();
            }

            // Resuming after the fixed update makes the timers advance once per physics step.
            yield return new WaitForFixedUpdate();
        }
    }

    IEnumerator startCountingDownCreditMultiplier()
    {
        while (instance.doubleCreditTimerStarted)
        {
            // Once the remaining time drops below 0, the multiplier returns to 1 and the loop
            // ends.
            instance.actualTimerMultiplier -= Time.deltaTime;

            if (instance.actualTimerMultiplier < 0)
            {
                instance.creditMultiplier = 1;
                instance.doubleCreditTimerStarted = false;
            }
            yield return new WaitForFixedUpdate();
        }
    }
}
