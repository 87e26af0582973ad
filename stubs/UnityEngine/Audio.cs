// Stand-in for the Unity engine: audio clips and sources (they keep their settings and play state; nothing sounds).
namespace UnityEngine
{
    public sealed class AudioClip : Object { }
    public sealed class AudioSource : Behaviour
    {
        [field: SerializeField] public AudioClip clip { get; set; }
        [field: SerializeField] public float volume { get; set; } = 1f;
        [field: SerializeField] public float pitch { get; set; } = 1f;
        [field: SerializeField] public bool loop { get; set; }
        [field: SerializeField] public bool playOnAwake { get; set; } = true;
        public float time { get; set; }
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() { isPlaying = false; time = 0; }
        public void Pause() => isPlaying = false;
        public void PlayOneShot(AudioClip clip, float volumeScale) { }
    }
}
namespace UnityEngine.Audio
{
    public class AudioMixer : Object { }
}
