/*
 * Plays music, effects and pickup sounds through three AudioSources it adds to its own object,
 * reached statically through the soundMan instance. Volumes live in PlayerPrefs, are pushed to the
 * sources every frame and can be edited by optional sliders or toggled by the mute methods. While
 * the game is playing, it starts the selected world's track and advances a beat phase from that
 * track's tempo, which GetPhase exposes for timing. Music pitch follows the time scale unless a
 * falling effect has taken it over.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Audio;
using UnityEngine.UI;


public class SoundManager : MonoBehaviour {

    static public SoundManager soundMan = null;

    private float musicVolume
    {
        get
        {
            return PlayerPrefs.GetFloat("MusicVolume", 1f);
        }
        set
        {
            PlayerPrefs.SetFloat("MusicVolume", value);
        }
    }

    private float soundVolume
    {
        get
        {
            return PlayerPrefs.GetFloat("SoundVolume", 1f);
        }
        set
        {
            PlayerPrefs.SetFloat("SoundVolume", value);
        }
    }

    public enum SoundEffects {
        EXPLOSION,
        BUTTON_PRESSED,
        BUTTON_RELEASED,
        COUNT_PING,
        COUNT_PING_LAST,
        BOOSTERS_ON
    }

    [SerializeField]
    private Slider musicSlider;

    [SerializeField]
    private Slider soundSlider;

    /// <summary>
    /// Volume remembered by the mute toggle; it defaults to 0, so unmuting before ever muting
    /// leaves the volume at 0.
    /// </summary>
    private float lastMusicVolume
    {
        get
        {
            return PlayerPrefs.GetFloat("LastMusicVolume", 0f);
        }
        set
        {
            PlayerPrefs.SetFloat("LastMusicVolume", value);
        }
    }

    private float lastSoundVolume
    {
        get
        {
            return PlayerPrefs.GetFloat("LastSoundVolume", 0f);
        }
        set
        {
            PlayerPrefs.SetFloat("LastSoundVolume", value);
        }
    }

    private float beatsPerMinute;

    public AudioClip[] sounds;
    public AudioClip[] music;
    public AudioClip[] pickupSounds;

    private AudioSource sfxAudio;
    private AudioSource musicAudio;
    private AudioSource pickupAudio;
    public static bool sfxTurnedOff = false;
    private static bool musicTurnedOff = false;
    public static bool loweringPitchOn = false;


    private float pulsPerSecond; 
    private float pulsTime;
    private float phase;
    private float timeFromStart;
    private float startPhase;

    private void Awake ()
    {

        // Slider wiring happens before the duplicate check, so any extra manager still binds its
        // sliders to the saved volumes.
        if (soundSlider != null && musicSlider != null)
        {
            soundSlider.value = soundVolume;
            musicSlider.value = musicVolume;

            musicSlider.onValueChanged.AddListener((float a) => {  musicValueChanged(); });
            soundSlider.onValueChanged.AddListener((float a) => {  soundValueChanged(); });
        }

        // Only the first instance becomes soundMan and gets audio sources; later ones add no
        // sources.
        if(soundMan != null)
        {
            Debug.LogError("More than one SoundManager found in the scene");
            return;
        }

        // Setting the singleton
        soundMan = this;

        // Getting the audio sources
        soundMan.sfxAudio = soundMan.gameObject.AddComponent<AudioSource>();
        soundMan.musicAudio = soundMan.gameObject.AddComponent<AudioSource>();
        soundMan.pickupAudio = soundMan.gameObject.AddComponent<AudioSource>();

        soundMan.sfxAudio.playOnAwake = false;
        soundMan.musicAudio.playOnAwake = false;
        soundMan.musicAudio.loop = true;
	}

    private void SetPulsTime(int world)
    {
        // Worlds 0 to 2 set tempo and start phase; any other index keeps the previous values. For
        // example, 136 beats per minute gives 2.27 beats per second and a beat every 0.441
        // seconds.
        switch(world)
        {
            case 0: 
                beatsPerMinute = 136;
                startPhase = 0.7375f;
                break;
            case 1: 
                beatsPerMinute = 118;
                startPhase = 0.9f;
                break;
            case 2:
                beatsPerMinute = 114;
                startPhase = 0.7f;
                break;
        }

        pulsPerSecond = beatsPerMinute / 60f;
        pulsTime = 1f / pulsPerSecond;
    }

    void FixedUpdate()
    {
        
        if (!loweringPitchOn)
        {
            // Music pitch is 1.5 times the time scale capped at 1, so a time scale of 0.5 gives
            // 0.75 and anything from 2/3 up gives 1.
            soundMan.musicAudio.pitch = 1.5f * Time.timeScale;

            if (soundMan.musicAudio.pitch > 1)
            {
                soundMan.musicAudio.pitch = 1f;
            }
                
        }

        if (GameManager.CurrentState == GameManager.GameState.Playing)
        {
            timeFromStart += Time.deltaTime;

            // Music and the beat phase wait until 0.3 seconds of play have passed. A track that is
            // not playing is restarted using the world ID minus 1 as its index.
            if (timeFromStart > 0.3f)
            {
                if (!musicAudio.isPlaying)
                {

                    PlayMusic(GameManager.SelectedWorldID - 1);
                    SetPulsTime(GameManager.SelectedWorldID - 1);
                }


                // Phase advances by elapsed time over the beat length, scaled by pitch, and wraps
                // to 0..1. At 136 bpm, pitch 1 and a 0.02 second step, it grows by about 0.045 per
                // step.
                phase += (Time.deltaTime / pulsTime) * soundMan.musicAudio.pitch;

                phase = Mathf.Repeat(phase, 1f);
            }
        }
        else
        {
            // Outside play the phase is held at the world's start phase; the timer resets only on
            // death or splash, so other states keep it.
            phase = startPhase;

            if (GameManager.CurrentState == GameManager.GameState.Dead || GameManager.CurrentState == GameManager.GameState.Splash)
            {
                timeFromStart = 0;
            }
        }
    }

    public static float GetPhase()
    {
        return soundMan.phase;
    }

    void Update()
    {

        soundMan.musicAudio.volume = musicVolume;
        soundMan.sfxAudio.volume = soundVolume;
        soundMan.pickupAudio.volume = soundVolume;
    }

    public void PlayOnPressed(SoundEffects soundEffect)
    {
        PlaySfx(soundEffect);
    }

    /// <summary>
    /// Maps 1 to the pressed sound and 2 to the released one; other numbers play nothing.
    /// </summary>
    public void PlayOnPressed(int soundEffectNum)
    {
        switch (soundEffectNum)
        {
            case 1:
                PlayOnPressed(SoundEffects.BUTTON_PRESSED);
                break;
            case 2:
                PlayOnPressed(SoundEffects.BUTTON_RELEASED);
                break;
        }
    }

    /// <summary>
    /// Setting loweringPitchOn stops FixedUpdate from overwriting this pitch.
    /// </summary>
    public static void LowerPitchOnFalling(float pitch)
    {
        soundMan.musicAudio.pitch = pitch;
        loweringPitchOn = true;
    }

    public static float GetMusicPitch()
    {
        return soundMan.musicAudio.pitch;
    }

    public static void PlaySfx(SoundEffects soundEffect)
    {
        // The enum's ordinal indexes sounds, so the array must follow the enum's order.
        int numInArray = (int)soundEffect;

        // No manager check
        if (soundMan == null)
        {
            Debug.LogWarning("Attempt to play a sound with no SoundManager in the scene");
            return;
        }

        soundMan.PlaySound(soundMan.sounds[numInArray], soundMan.sfxAudio);
    }

    public static void PlayPickupSfx(int PickupSfxNumberInArray)
    {
        // Each pickup raises the pickup pitch by 0.05 while it is at most 1.8, so it tops out near
        // 1.85; ResetPickupAudioPitch returns it to 1.
        soundMan.PlaySound(soundMan.pickupSounds[PickupSfxNumberInArray], soundMan.pickupAudio);

        if (soundMan.pickupAudio.pitch <= 1.8f)
        {
            soundMan.pickupAudio.pitch += 0.05f;
        }

    }


    public static void PlaySfx(AudioClip clip)
    {
        soundMan.PlaySound(clip, soundMan.sfxAudio);
    }

    public static void PlayMusic(int trackNumberInArray)
    {
        soundMan.PlaySound(soundMan.music[trackNumberInArray], soundMan.musicAudio);

        if (soundMan == null)
        {
            Debug.LogWarning("Attempt to play a sound with no SoundManager in the scene");
            return;
        }

        // Restarts the track from time 0 at pitch 1.
        soundMan.musicAudio.time = 0;
        soundMan.musicAudio.pitch = 1;
    }

    /// <summary>
    /// PauseMusic
    /// </summary>
    public static void PauseMusic(float fadeTime)
    {
        soundMan.musicAudio.pitch = 0;
        soundMan.musicAudio.Pause();
    }

    /// <summary>
    /// UnpauseMusic
    /// </summary>
    public static void UnpauseMusic(float fadeTime)
    {
        soundMan.musicAudio.Play();
    }

    /// <summary>
    /// PlaySound
    /// </summary>
    private void PlaySound(int numberInPool, AudioClip[] pool, AudioSource audioOut)
    {
        PlaySound(pool[numberInPool], audioOut);
    }

    /// <summary>
    /// PlaySound
    /// </summary>
    private void PlaySound(AudioClip clip, AudioSource audioOut)
    {
        audioOut.clip = clip;
        audioOut.Play();
    }

    /// <summary>
    /// TurnFadeOnDeath
    /// </summary>
    private void TurnFadeOnDeath()
    {
        StartCoroutine(FadeMusicOut(0.5f));   
    }

    public static void FadeSoundOnDeath()
    {
        soundMan.TurnFadeOnDeath();
    }

    public static void ResetPickupAudioPitch()
    {
        soundMan.pickupAudio.pitch = 1;
        soundMan.musicAudio.pitch = 1;
    }

    /// <summary>
    /// Fades linearly from the current volume to 0 over the given seconds of real time, so a zero
    /// time scale does not stall it, then pauses the music.
    /// </summary>
    private IEnumerator FadeMusicOut(float time) {

        float startVol = musicAudio.volume;
        float startTime = Time.realtimeSinceStartup;

        while (true)
        {
            float t = (Time.realtimeSinceStartup - startTime) / time;
            if (t < 1)
            {
                musicAudio.volume = (1 - t) * (startVol);
                yield return null;
            }
            else
            {
                break;
            }
        }

        musicAudio.Pause();
    }

    public static void UnFadeMusicAfterAd()
    {
        soundMan.unfading();
    }

    private void unfading()
    {
        soundMan.StartCoroutine(UnfadeMusic(0.5f));
    }

    /// <summary>
    /// Adds the elapsed fraction of time to the starting volume each frame until that fraction
    /// reaches 2.2.
    /// </summary>
    private IEnumerator UnfadeMusic(float time)
    {
        float startVol = musicAudio.volume;
        float startTime = Time.realtimeSinceStartup;

        while (true)
        {
            float t = (Time.realtimeSinceStartup - startTime) / time;
            if (t < 2.2f)
            {
                musicAudio.volume = startVol + t;
                yield return null;
            }
            else
            {
                break;
            }
        }
    }

    public void Mute_UnmuteSound()
    {
        // Muting saves the current volume for restore and unmuting brings it back. The slider is
        // moved to match, and its listener writes the same value to PlayerPrefs.
        if (soundVolume != 0)
        {
            lastSoundVolume = soundVolume;
            soundVolume = 0;
        }
        else
        {
            soundVolume = lastSoundVolume;
        }

        soundSlider.value = soundVolume;
    }

    public void Mute_UnmuteMusic()
    {
        if (musicVolume != 0)
        {
            lastMusicVolume = musicVolume;
            musicVolume = 0;
        }
        else
        {
            musicVolume = lastMusicVolume;
        }

        musicSlider.value = musicVolume;
    }

    private void soundValueChanged()
    {
        // Slider changes are saved immediately and reach the sources on the next Update.
        PlayerPrefs.SetFloat("SoundVolume", soundSlider.value);
    }

    private void musicValueChanged()
    {
        PlayerPrefs.SetFloat("MusicVolume", musicSlider.value);
    }
}
