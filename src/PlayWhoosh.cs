/*
 * Vibrates on every trigger entry and, for obstacle colliders, plays its clip at the saved sound
 * volume unless effects are off.
 */
using UnityEngine;

public class PlayWhoosh : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        if(!SoundManager.sfxTurnedOff && other.tag == "ObstacleCollider")
        {
            audio.PlayOneShot(audio.clip, PlayerPrefs.GetFloat("SoundVolume", 1f));
        }

        VibrationManager.PlayWhoosh();
    }
}
