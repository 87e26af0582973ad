/*
 * Maps game events to haptic effects by passing an ID to PlayEffect. Some events also trigger a
 * camera shake through the CameraShake singleton. All members are static, so callers need no
 * instance of this component.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class VibrationManager : MonoBehaviour
{
    /// <summary>
    /// Usando la vibracion del sdk de unity.
    /// </summary>
    public static bool SDKVibrations = false;

    static void PlayEffect(int id)
    {
        if (PlayerPrefs.GetFloat("Vibrations", 0) != 0)
            TouchSense.instance.playBuiltinEffect(id);
    }

    public static void PlayExplosion()
    {
        // This needs a CameraShake singleton to exist; Singleton.Instance stays null until one has
        // woken.
        Singleton<CameraShake>.Instance.StartShake(2f);
    }

    public static void PlayCoinMultiplier()
    {
        PlayEffect(17);
    }
    public static void PlayCollectingEnergy()
    {
        PlayEffect(8);
    }
    public static void PlayCollectingCoin()
    {
        PlayEffect(8);
    }

    public static void PlayNewRecord()
    {
        PlayEffect(52);
    }

    public static void PlayButtonClick()
    {
        PlayEffect(1);
    }

    public static void PlayAwardReceived()
    {
        PlayEffect(89);
    }

    public static void PlayFallingBlock()
    {
        PlayEffect(51);
        Singleton<CameraShake>.Instance.StartShake(15f);
    }

    public static void PlayWhoosh()
    {
    }



    public static void PlayRobotStomp()
    {
    }

    public static void PlayPrizeMachineClick()
    {
        PlayEffect(25);
    }

    /// <summary>
    /// This must be run through StartCoroutine on some MonoBehaviour. The second effect and the
    /// shake come 0.45 seconds after the first effect.
    /// </summary>
    public static IEnumerator PlayChain()
    {
        PlayEffect(36);
        yield return new WaitForSeconds(0.45f);
        Singleton<CameraShake>.Instance.StartShake(10f);
        PlayEffect(42);
        yield break;
    }

    public static void PlayBoosters()
    {
        PlayEffect(111);
    }

    public static void StopBoosters()
    {
        TouchSense.instance.stopPlayingBuiltinEffect();
    }
}
